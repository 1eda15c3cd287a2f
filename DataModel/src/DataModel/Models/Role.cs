/*
 * Holds a role's id, long and short names, and the officials linked to it.
 */
namespace DataModel.Models
{
    using System.Collections.Generic;

    public class Role
    {
        public Role()
        {
            // Starts as an empty list, not null, so officials can be added at once.
            Officials = new List<Official>();
        }

        public int Id { get; set; }
        public string RoleLong { get; set; }
        public string RoleShort { get; set; }

        public virtual ICollection<Official> Officials { get; set; }
    }
}
