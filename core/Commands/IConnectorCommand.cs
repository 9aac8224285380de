using System.Net.Http;
using System.Threading.Tasks;

namespace NorleVio.Core.Commands
{
    /// <summary>
    /// The connector that a command hands its request to; answers the reply's body.
    /// </summary>
    public interface IConnectorCommand
    {
        Task<string> SendAsync(HttpMethod method, string queryString);
    }
}
