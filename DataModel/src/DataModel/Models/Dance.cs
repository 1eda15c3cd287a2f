/*
 * Describes one dance by full name, short name, a WDSF code of at most five characters and a
 * default position. DanceTemplate.GetDances rewrites DefaultOrder to the dance's 1-based position
 * in a template. The two collections link the dance to rounds and competitions.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DataModel.Models
{
    public class Dance
    {
        public Dance()
        {
            DanceInRound = new List<DanceInRound>();
            DancesCompetition = new List<DancesInCompetition>();
        }

        public int Id { get; set; }


        public string DanceName { get; set; }

        public string ShortName { get; set; }


        [MaxLength(5)]
        public string WdsfCode { get; set; }

        public int DefaultOrder { get; set; }



        #region navigation properties

        // navigation properties

        public virtual ICollection<DanceInRound> DanceInRound { get; set; }

        public virtual ICollection<DancesInCompetition> DancesCompetition { get; set; } 

        #endregion


    }
}
