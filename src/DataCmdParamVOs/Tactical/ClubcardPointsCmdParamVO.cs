/*
 * Carries the clubcard number and postcode for one points lookup. Both are set only by the
 * constructor and read by the connector command, which escapes them into its query string.
 */
using NorleVio.Core.DataCmdParamVOs;

namespace NorleVio.Clubcard.DataCmdParamVOs.Tactical
{
    public class ClubcardPointsCmdParamVO: DataCmdParamVO
    {
        #region Constructors

        public ClubcardPointsCmdParamVO(string clubcardNumber, string postcode)
        {
            this.clubcardNumber = clubcardNumber;
			this.postcode = postcode;

        }

        #endregion

        #region Fields

        string clubcardNumber;
		string postcode;

        public string ClubcardNumber
        {
            get {
                return clubcardNumber;
            }
        }
		public string Postcode
		{
			get
			{
				return postcode;
			}
		}

		#endregion

        #region Validation

        /* Validate the command parameters to ensure that the command has a chance of working. */

		public override bool Validate(bool forceApi)
        {
            
			// forceApi is not consulted. A null or empty clubcard number or postcode fails
			// validation, so a number of "123" with a postcode of "" returns false.
			if (string.IsNullOrEmpty (clubcardNumber) || string.IsNullOrEmpty(postcode))
            {
                return false;
            }

            return true;
        }
			
        #endregion

    }
}
