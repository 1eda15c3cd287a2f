namespace DataModel.Models
{
    /// <summary>
    /// Names one kind of drawing by id and display name.
    /// </summary>
    public class DrawingType
    {
        public int Id { get; set; }

        public string DrawingName { get; set; }
    }
}
