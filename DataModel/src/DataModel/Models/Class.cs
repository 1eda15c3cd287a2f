namespace DataModel.Models
{
    public class Class
    {
        public int Id { get; set; }

        /// <summary>
        /// Short name shown in titles and start groups; "-" is left out of a competition's title.
        /// </summary>
        public string ClassShortName { get; set; }
    }
}
