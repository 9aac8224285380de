namespace NorleVio.Core.Connector.RestResults
{
    /// <summary>
    /// Status fields that every JSON reply of a service carries.
    /// </summary>
    public class RestResult
    {
        public int StatusCode { get; set; }
        public string StatusInfo { get; set; }
    }
}
