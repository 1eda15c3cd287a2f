/*
 * Pairs an Id with a long name and an IocCode string.
 */
namespace DataModel.Models
{
  public class CountryCode
  {
    public int Id { get; set; }
    public string LongName { get; set; }
    public string IocCode { get; set; }
  }
}
