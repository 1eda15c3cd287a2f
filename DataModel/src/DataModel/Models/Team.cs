/*
 * Entity holding only an Id; XmlLoader can create it by name.
 */
namespace DataModel.Models
{
    public class Team
    {
        public int Id { get; set; }
    }
}
