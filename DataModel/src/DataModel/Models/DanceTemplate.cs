using System;
using System.Collections.Generic;
using System.Linq;

namespace DataModel.Models
{
    public class DanceTemplate
    {
        public int Id { get; set; }

     

        /// <summary>
        /// Dance temlate formatted in a simple string, 
        /// comma seperated, with a numerical id
        /// </summary>
        public string Dances { get; set; }

        #region navigation properties

        // navigation properties

        public virtual Section Section { get; set; }

        public virtual Class Class { get; set; }

        public virtual AgeGroup AgeGroup { get; set; } 

        #endregion

        /// <summary>
        /// Resolves the comma-separated ids in Dances against the context, in template order.
        /// Tokens that do not parse, and ids with no matching dance, are skipped without error.
        /// </summary>
        public IEnumerable<Dance> GetDances(ScrutinusContext context)
        {
            List<Dance> dances = new List<Dance>();

            string[] dd = Dances.Split(new[] { ',' });

            foreach (string s in dd)
            {
                int id;
                // TryParse allows surrounding whitespace, so "1, 2" works; empty tokens from
                // doubled or trailing commas are dropped.
                if (Int32.TryParse(s, out id))
                {
                    var d = context.Dances.SingleOrDefault(d1 => d1.Id == id);
                    if (d != null) dances.Add(d);
                }
            }

            // set the drefault order accordint to the order of
            // the template
            for (int i = 0; i < dances.Count; i++)
            {
                // Writes to the tracked entities, so a later SaveChanges stores the order. For
                // "3,1", dance 3 gets 1 and dance 1 gets 2. A repeated id keeps its last position:
                // "1,2,1" gives dance 1 the value 3.
                dances[i].DefaultOrder = i+1;
            }

            return dances;
        }
    }
}
