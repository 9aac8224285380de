using NorleVio.Core.Entity;

namespace NorleVio.Core.DataCmdResponseVOs
{
    /// <summary>
    /// What a command answers: status code and info, and whether the data is fresh, cached or obsolete.
    /// </summary>
    public class DataResponse
    {
        #region Constructors

        public DataResponse(int statusCode, string statusInfo) : this(statusCode, statusInfo, DataStatus.Fresh)
        {
        }

        public DataResponse(int statusCode, string statusInfo, DataStatus dataStatus)
        {
            StatusCode = statusCode;
            StatusInfo = statusInfo;
            DataStatus = dataStatus;
        }
        #endregion

        public int StatusCode { get; private set; }
        public string StatusInfo { get; private set; }
        public DataStatus DataStatus { get; private set; }
    }
}
