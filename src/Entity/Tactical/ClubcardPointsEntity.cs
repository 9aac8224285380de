/*
 * Points data stored in the SQLite cache and handed back to callers; the parameterless constructor
 * lets SQLite.Net build rows when it reads them.
 */
using SQLite.Net.Attributes;


namespace NorleVio.Clubcard.Entity.Tactical
{
	public class ClubcardPointsEntity
	{

        #region Constructors
        public ClubcardPointsEntity()
        {
        }

		public ClubcardPointsEntity(int threshold, int clubcardPoints, float value)
        {

			Threshold = threshold;
			ClubcardPoints = clubcardPoints;
			Value = value;
        }
        #endregion


        /// <summary>
        /// SQLite assigns Id on insert, so the three-argument constructor leaves it at zero.
        /// </summary>
        [PrimaryKey, AutoIncrement] // Needed for SQLite CRUD.

        public int Id { get; set; }
        public int Threshold { get; set; }
        public int ClubcardPoints { get; set; }
        public float Value { get; set; }
    }
}
