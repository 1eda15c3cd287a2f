/*
 * Links one official to one competition in one role; Role, Competition and Official are required
 * references, ExternalId is unrestricted text, and WdsfId is limited to 50 characters.
 */
namespace DataModel.Models
{
    using System.ComponentModel.DataAnnotations;

    public class OfficialInCompetition
    {
        public int Id { get; set; }

        public string ExternalId { get; set; }

        [MaxLength(50)]
        public string WdsfId { get; set; }

        [Required]
        public virtual Role Role { get; set; }

        [Required]
        public virtual Competition Competition { get; set; }

        [Required]
        public virtual Official Official { get; set; }
    }
}
