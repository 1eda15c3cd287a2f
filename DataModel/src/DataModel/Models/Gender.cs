/*
 * Two-value gender enum; Male is 0, so the default is Male.
 */
namespace DataModel.Models
{
    public enum Gender { Male, Female}
}
