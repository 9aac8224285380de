/*
 * Wraps a points entity together with the status code and info passed to DataResponse. The
 * connector command uses the four-argument form, with Cached or Obsolete for cache reads and Fresh
 * for service results.
 */
using NorleVio.Core.DataCmdResponseVOs;

using NorleVio.Clubcard.Entity.Tactical;
using NorleVio.Core.Entity;

namespace NorleVio.Clubcard.DataCmdResponseVOs
{
    public class ClubcardPointsCmdResponse: DataResponse
    {

        ClubcardPointsEntity clubcardpoints;

        #region Constructors

        /// <summary>
        /// Leaves ClubcardPoints null, so readers must check it before use.
        /// </summary>
        public ClubcardPointsCmdResponse(int statusCode, string statusInfo):base(statusCode, statusInfo)
        {
        }

        public ClubcardPointsCmdResponse(int statusCode, string statusInfo, ClubcardPointsEntity clubcardpoints): base(statusCode, statusInfo)

        {
            this.clubcardpoints = clubcardpoints;
        }

        /// <summary>
        /// Only this overload forwards a data status to the base class.
        /// </summary>
        public ClubcardPointsCmdResponse(int statusCode, string statusInfo, ClubcardPointsEntity clubcardpoints, DataStatus dataStatus) : base(statusCode, statusInfo, dataStatus)

        {
            this.clubcardpoints = clubcardpoints;
        }
        #endregion

        public ClubcardPointsEntity ClubcardPoints
        {
            get
            {
                return clubcardpoints;
            }
        } 
    }
}
