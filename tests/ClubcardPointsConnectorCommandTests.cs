using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using NorleVio.Clubcard.Commands.Tactical;
using NorleVio.Clubcard.DataCmdParamVOs.Tactical;
using NorleVio.Clubcard.DataCmdResponseVOs;
using NorleVio.Clubcard.Entity.Tactical;
using NorleVio.Core;
using NorleVio.Core.Commands;
using NorleVio.Core.Common.CoreContext;
using NorleVio.Core.Connector;
using NorleVio.Core.Connector.ConfigVOs;
using NorleVio.Core.DataCmdParamVOs;
using NorleVio.Core.DataCmdResponseVOs;
using NorleVio.Core.Entity;
using NorleVio.Stubs.PointsService;
using Xunit;

namespace NorleVio.Clubcard.Tests
{
    /// <summary>
    /// Points lookups against the points-service stand-in on a free loopback port, each test with its
    /// own cards file and cache database. Tests of one class don't run in parallel.
    /// </summary>
    public class ClubcardPointsConnectorCommandTests : IDisposable
    {
        const string Card = "6340040000000001";
        const string Postcode = "SW1A 1AA";

        readonly string folder = Directory.CreateTempSubdirectory().FullName;
        readonly HttpListener service;

        public ClubcardPointsConnectorCommandTests()
        {
            SetPoints(4);
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            service = Program.Start(url, Path.Combine(folder, "cards.csv"));
            // Set anew for each test, since every command reads this static config when it runs.
            CoreContextManager.ConnectorConfig = new ConnectorConfigVO { BaseUrl = url, DatabasePath = Path.Combine(folder, "cache.db"), CacheLifetime = TimeSpan.FromMinutes(5) };
        }

        public void Dispose()
        {
            service.Close();
            Directory.Delete(folder, true);
        }

        void SetPoints(int points)
        {
            File.WriteAllText(Path.Combine(folder, "cards.csv"), Card + "," + Postcode + "," + points + "\n");
        }

        static ClubcardPointsConnectorCommand Command(string business, DataCmdParamVO commandParamVO, bool forceApi = false)
        {
            DataCommand dataCommand = new DataCommand("CLUBCARDPOINTS", business, commandParamVO) { ForceApi = forceApi };
            return new ClubcardPointsConnectorCommand(new RestConnector(), dataCommand, new DependentCacheType[0]);
        }

        static Task<DataResponse> Lookup(string card = Card, string postcode = Postcode, string business = "UK", bool forceApi = false)
        {
            return Command(business, new ClubcardPointsCmdParamVO(card, postcode), forceApi).ExecuteAsync();
        }

        static void AssertRecord(DataResponse response, DataStatus dataStatus, string statusInfo, int points)
        {
            Assert.Equal(0, response.StatusCode);
            Assert.Equal(statusInfo, response.StatusInfo);
            Assert.Equal(dataStatus, response.DataStatus);
            ClubcardPointsEntity record = ((ClubcardPointsCmdResponse)response).ClubcardPoints;
            Assert.Equal(points, record.ClubcardPoints);
            Assert.Equal(points * 0.05f, record.Value, 4);
            Assert.Equal(50, record.Threshold);
        }

        [Fact]
        public void QueryStringEncodesValuesAndNeedsPointsParams()
        {
            // The card's & and space are percent-encoded, so 6340&04 1 becomes 6340%2604%201, and
            // the version is appended.
            Assert.Equal("?COMMAND=CLUBCARDPOINTS&clubcardnumber=6340%2604%201&postcode=SW1A%201AA&version=2.0",
                Command("UK", new ClubcardPointsCmdParamVO("6340&04 1", Postcode)).QueryString);
            // A param VO of another command yields a null query, which ExecuteAsync answers as
            // invalid parameters.
            Assert.Null(Command("UK", new OtherCmdParamVO()).QueryString);
        }

        [Fact]
        public async Task LookupIsFreshThenCachedPerCommandBusinessAndQuery()
        {
            AssertRecord(await Lookup(), DataStatus.Fresh, "ok", 4);
            SetPoints(9);
            // The file now says 9, yet the answer stays 4, as the record is under five minutes
            // old.
            AssertRecord(await Lookup(), DataStatus.Cached, Resources.DataFromCache, 4);
            // Another card, or the IE business, has no rule of its own yet, so each goes to the
            // service; IE sees the new 9.
            Assert.Equal(DataStatus.Fresh, (await Lookup(card: "6340040000000002")).DataStatus);
            AssertRecord(await Lookup(business: "IE"), DataStatus.Fresh, "ok", 9);
        }

        [Fact]
        public async Task ExpiredRecordIsObsoleteWhenServiceIsDown()
        {
            await Lookup();
            // A zero lifetime expires the stored record at once; with the service stopped, the
            // failure path serves it as obsolete.
            CoreContextManager.ConnectorConfig.CacheLifetime = TimeSpan.Zero;
            service.Stop();
            AssertRecord(await Lookup(), DataStatus.Obsolete, Resources.ObsoleteDataFromCache, 4);
            Assert.NotEqual(0, (await Lookup(business: "IE")).StatusCode);
        }

        [Fact]
        public async Task ForceApiReplacesFreshRecord()
        {
            await Lookup();
            SetPoints(9);
            // ForceApi bypasses the current record and stores the reply, so the next plain lookup
            // is served 9 from cache.
            AssertRecord(await Lookup(forceApi: true), DataStatus.Fresh, "ok", 9);
            AssertRecord(await Lookup(), DataStatus.Cached, Resources.DataFromCache, 9);
        }

        [Fact]
        public async Task EmptyPostcodeIsRefusedBeforeRequest()
        {
            DataResponse response = await Lookup(postcode: "");
            Assert.NotEqual(0, response.StatusCode);
            Assert.Equal(Resources.InvalidParameters, response.StatusInfo);
        }

        [Fact]
        public async Task UnknownCardPassesServiceStatusAndKeepsCache()
        {
            await Lookup();
            DataResponse response = await Lookup(card: "6340040000000009", forceApi: true);
            Assert.Equal(1, response.StatusCode);
            Assert.Equal("no card with that number and postcode", response.StatusInfo);
            AssertRecord(await Lookup(), DataStatus.Cached, Resources.DataFromCache, 4);
        }

        [Fact]
        public async Task QuotedBusinessIsStoredAndFound()
        {
            // The apostrophe must get through the rule's SQL filter for the second lookup to hit
            // the cache.
            await Lookup(business: "O'Neil");
            AssertRecord(await Lookup(business: "O'Neil"), DataStatus.Cached, Resources.DataFromCache, 4);
        }
    }
}
