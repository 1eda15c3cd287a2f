namespace DataModel.Models
{
    public class Section
    {
        public int Id { get; set; }

        /// <summary>
        /// Name shown in a competition's title.
        /// </summary>
        public string SectionName { get; set; }

        public string ShortName { get; set; }
    }
}
