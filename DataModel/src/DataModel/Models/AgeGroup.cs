namespace DataModel.Models
{
    public class AgeGroup
    {
        public int Id { get; set; }

        /// <summary>
        /// Name shown in a competition's title.
        /// </summary>
        public string AgeGroupName { get; set; }

        public string ShortName { get; set; }
    }
}
