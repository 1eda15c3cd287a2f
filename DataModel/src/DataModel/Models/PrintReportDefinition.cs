/*
 * Describes how one named report is printed: its report type string, collection type, target
 * printer, number of copies and colour flag.
 */
namespace DataModel.Models
{
    public class PrintReportDefinition
    {
        public int Id { get; set; }

        public string ReportName { get; set; }

        public string PrintReportType { get; set; }

        public PrintCollectionType PrintCollectionType { get; set; }

        public virtual Printer Printer { get; set; }

        public int Copies { get; set; }

        public bool PrintColor { get; set; }

        /// <summary>
        /// Two definitions are equal when their ReportName strings match ordinally, whatever their
        /// other fields hold; GetHashCode agrees with this but needs a non-null ReportName.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is PrintReportDefinition other)
            {
                return this.ReportName == other.ReportName;
            }

            return false;
        }

        public override int GetHashCode()
        {
            return this.ReportName.GetHashCode();
        }
    }
}
