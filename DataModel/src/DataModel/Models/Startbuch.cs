namespace DataModel.Models
{
    /// <summary>
    /// A couple's start book; a couple holds one for each section it dances.
    /// </summary>
    public class Startbuch
    {
        public int Id { get; set; }

        #region navigation properties

        public virtual Section Section { get; set; }

        #endregion
    }
}
