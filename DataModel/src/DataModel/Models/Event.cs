/*
 * An event with a title, grouping competitions; kept in ScrutinusContext.Events.
 */
using System.Collections.Generic;

namespace DataModel.Models
{
    public class Event
    {
        public int Id { get; set; }

        public string Title { get; set; }

        #region navigation properties

        /// <summary>
        /// Virtual so EF6 can load it lazily.
        /// </summary>
        public virtual ICollection<Competition> Competitions { get; set; }

        #endregion
    }
}
