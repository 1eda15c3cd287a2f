/*
 * Stores an official's identity, club, Ltv value and licences as plain strings. Licenses stays one
 * unsplit string.
 */
namespace DataModel.Models
{
    public class DtvOfficial
    {
        public int Id { get; set; }

        public string DtvId { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Club { get; set; }

        public string Ltv { get; set; }

        public string Licenses { get; set; }

    }
}
