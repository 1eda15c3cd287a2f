namespace DataModel.Models
{
    /// <summary>
    /// How the number of marks of a round is given; None is zero, the default when nothing is set.
    /// </summary>
    public enum MarkNumberType { None }
}
