/*
 * Places one dance in one round at a SortOrder position, with a solo flag, and holds the drawings
 * made for it. The drawings list starts empty.
 */
using System.Collections.Generic;

namespace DataModel.Models
{
    public class DanceInRound
    {
        public DanceInRound()
        {
            Drawings = new List<Drawing>();
        }

        public int Id { get; set; }
        public int SortOrder { get; set; }

        public bool IsSolo { get; set; }

        #region navigation properties

        public virtual Dance Dance { get; set; }

        public virtual Round Round { get; set; }

        public virtual ICollection<Drawing> Drawings { get; set; } 

        #endregion
    }
}
