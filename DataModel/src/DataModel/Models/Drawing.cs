/*
 * Assigns one participant to a heat number within a dance of a round.
 */
namespace DataModel.Models
{
    public class Drawing
    {
        public int Id { get; set; }
        public int Heat { get; set; }

        #region navigation properties

        public virtual DanceInRound DanceRound { get; set; } 

        public virtual Participant Participant { get; set; }

        public virtual Round Round { get; set; } 

        #endregion
    }
}
