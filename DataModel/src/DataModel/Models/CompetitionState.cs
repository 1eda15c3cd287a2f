namespace DataModel.Models
{
    /// <summary>
    /// State of a competition or round; None is zero, the default when nothing is set.
    /// </summary>
    public enum CompetitionState { None }
}
