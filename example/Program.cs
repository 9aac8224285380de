/*
 * Points the connector at a local service and a cache file, runs one lookup for the card and
 * postcode given as arguments, and prints the status, with the points when the response carries
 * them.
 */
using System;
using System.Threading.Tasks;
using NorleVio.Clubcard.Commands.Tactical;
using NorleVio.Clubcard.DataCmdParamVOs.Tactical;
using NorleVio.Clubcard.DataCmdResponseVOs;
using NorleVio.Clubcard.Entity.Tactical;
using NorleVio.Core.Commands;
using NorleVio.Core.Common.CoreContext;
using NorleVio.Core.Connector;
using NorleVio.Core.Connector.ConfigVOs;
using NorleVio.Core.DataCmdResponseVOs;
using NorleVio.Core.Entity;

namespace NorleVio.Example
{
    /// <summary>
    /// Looks up the points of the card and postcode given as arguments and prints the answer.
    /// </summary>
    public static class Program
    {
        static async Task Main(string[] args)
        {
            // Must be set before ExecuteAsync, which reads the base URL, database path and
            // lifetime from here; a record stored under five minutes ago comes from clubcard.db.
            CoreContextManager.ConnectorConfig = new ConnectorConfigVO
            {
                BaseUrl = "http://127.0.0.1:5080/",
                DatabasePath = "clubcard.db",
                CacheLifetime = TimeSpan.FromMinutes(5)
            };
            // A missing argument becomes an empty string, which parameter validation can refuse
            // before any request.
            DataCommand dataCommand = new DataCommand("CLUBCARDPOINTS", "UK",
                new ClubcardPointsCmdParamVO(args.Length > 0 ? args[0] : "", args.Length > 1 ? args[1] : ""));
            ClubcardPointsConnectorCommand command = new ClubcardPointsConnectorCommand(new RestConnector(), dataCommand, new DependentCacheType[0]);

            DataResponse response = await command.ExecuteAsync();
            // The answers for invalid parameters or an unreachable service are plain
            // DataResponses, so the cast gives null and only the status prints.
            ClubcardPointsEntity points = (response as ClubcardPointsCmdResponse)?.ClubcardPoints;
            Console.WriteLine(points == null ? "StatusCode {0}, {1}, {2}" : "StatusCode {0}, {1}, {2}: {3} points, value {4}, threshold {5}",
                response.StatusCode, response.StatusInfo, response.DataStatus, points?.ClubcardPoints, points?.Value, points?.Threshold);
        }
    }
}
