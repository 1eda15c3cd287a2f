/*
 * Entity holding only an Id; XmlLoader can create it by name.
 */
namespace DataModel.Models
{
    public class JudgingSheetData
    {
        public int Id { get; set; }
    }
}
