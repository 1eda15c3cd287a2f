namespace DataModel.Models
{
    /// <summary>
    /// How printed reports are collected; None is zero, the default when nothing is set.
    /// </summary>
    public enum PrintCollectionType { None }
}
