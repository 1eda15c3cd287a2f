/*
 * Stores an Id together with two X and two Y values as doubles.
 */
namespace DataModel.Models
{
  public class Coordinate
  {
    public int Id { get; set; }
    public double X1 { get; set; }
    public double X2 { get; set; }
    public double Y1 { get; set; }
    public double Y2 { get; set; }
  }
}
