/*
 * Deserialisation target for the points service reply. The connector copies Threshold,
 * ClubcardPoints and Value into an entity; StatusCode and StatusInfo come from RestResult.
 */
using NorleVio.Core.Entity;
using NorleVio.Core.Connector.RestResults;


namespace NorleVio.Clubcard.RestResults.Tactical
{
    public class ClubcardPointsResult : RestResult
    {

        /* Json response:
        {
            "Threshold": 50,
            "ClubcardPoints": 4,
            "Value": 0.2,
            "StatusCode": 0,
            "StatusInfo": "ok"
        } */
        #region Constructors

        public ClubcardPointsResult() { }
        #endregion



        public int Threshold { get; set; }
        public int ClubcardPoints { get; set; }
        /// <summary>
        /// A fractional reply such as 0.2 is held as a float, matching the entity.
        /// </summary>
        public float Value { get; set; }
    }
}
