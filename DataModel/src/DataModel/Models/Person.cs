/*
 * A plain record of one person: identifiers, gender, title and name parts, a WdsfMin string,
 * nationality, a Dancing flag and an optional team link, with no validation or change
 * notification.
 */
namespace DataModel.Models
{
    public class Person
    {
        public int Id { get; set; }

        public string ExternalId { get; set; }

        public Gender Gender { get; set; }

        public string Title { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string WdsfMin { get; set; }

        public string Nationality { get; set; }

        public bool Dancing { get; set; }

        public virtual Team Team { get; set; }
    }
}
