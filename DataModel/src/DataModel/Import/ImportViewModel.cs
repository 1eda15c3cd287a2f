using DataModel.Models;

namespace DataModel.Import
{
    /// <summary>
    /// One row read by an IFileImporter.
    /// </summary>
    public class ImportViewModel
    {
        /// <summary>
        /// The competition the row names, or the importer's default competition when it names none.
        /// </summary>
        public Competition Competition { get; set; }
    }
}
