namespace DataModel.Models
{
    /// <summary>
    /// How marks are given: as symbols (crosses and help marks) or as place numbers.
    /// </summary>
    public enum MarkingTypes { Symbols, Places }
}
