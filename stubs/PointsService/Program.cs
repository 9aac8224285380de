// Stand-in for the points web service, which can't be had here: answers a points query with the
// JSON that ClubcardPointsConnectorCommand documents, worked out from a CSV of cards
// (card number, postcode, points), read anew for each request.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace NorleVio.Stubs.PointsService
{
    public static class Program
    {
        static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
            Start(prefix, args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "cards.csv"));
            Console.WriteLine("Points service stand-in on {0}; Ctrl+C stops it.", prefix);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Serves csvPath on prefix until the returned listener is stopped.
        /// </summary>
        public static HttpListener Start(string prefix, string csvPath)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context = await listener.GetContextAsync();
                    string card = context.Request.QueryString["clubcardnumber"];
                    string postcode = context.Request.QueryString["postcode"];
                    string[] row = File.ReadLines(csvPath).Select(line => line.Split(','))
                        .FirstOrDefault(fields => fields[0] == card && fields[1] == postcode);
                    int points = row == null ? 0 : int.Parse(row[2]);
                    byte[] body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new
                    {
                        Threshold = 50,
                        ClubcardPoints = points,
                        Value = points * 0.05m,
                        StatusCode = row == null ? 1 : 0,
                        StatusInfo = row == null ? "no card with that number and postcode" : "ok"
                    }));
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            return listener;
        }
    }
}
