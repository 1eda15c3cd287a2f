/*
 * Three climb-up kinds; None comes first, so it is the default value.
 */
namespace DataModel.Models
{
    public enum ClimbupType { None, Regular, Decision }
}
