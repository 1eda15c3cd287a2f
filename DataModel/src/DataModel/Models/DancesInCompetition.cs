/*
 * Links a dance to a competition, with its position in DanceOrder and whether it is danced solo.
 */
namespace DataModel.Models
{
    public class DancesInCompetition
    {

        public int Id { get; set; }
        public int DanceOrder { get; set; }

        public bool IsSolo { get; set; }


        #region navigation properties

        public virtual Competition Competition { get; set; }

        public virtual Dance Dance { get; set; } 

        #endregion

    }
}
