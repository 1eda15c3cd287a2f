namespace mobileControl.Model
{
    public class Dance
    {
        public string Name { get; set; }

        public string ShortName { get; set; }

        /// <summary>
        /// Position of the dance in the round, from 1.
        /// </summary>
        public int SortOrder { get; set; }
    }
}
