using System.Net.Http;
using System.Threading.Tasks;
using NorleVio.Core.Commands;
using NorleVio.Core.Common.CoreContext;

namespace NorleVio.Core.Connector
{
    /// <summary>
    /// Sends a command's request to ConnectorConfig.BaseUrl + query string; throws HttpRequestException
    /// when the service can't be reached or doesn't answer with success.
    /// </summary>
    public class RestConnector : IConnectorCommand
    {
        static readonly HttpClient client = new HttpClient();

        public async Task<string> SendAsync(HttpMethod method, string queryString)
        {
            using (HttpRequestMessage request = new HttpRequestMessage(method, CoreContextManager.ConnectorConfig.BaseUrl + queryString))
            using (HttpResponseMessage response = await client.SendAsync(request))
            {
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsStringAsync();
            }
        }
    }
}
