namespace DataModel.Models
{
    /// <summary>
    /// State of a couple's entry; Dancing is zero, the state of a new entry.
    /// </summary>
    public enum CoupleState { Dancing, Missing, Excused, DroppedOut, Disqualified }
}
