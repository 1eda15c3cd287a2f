/*
 * Registration kinds; NotUsed is 0, so unset values read as NotUsed.
 */
namespace DataModel.Models
{
    public enum RegistrationFlag { NotUsed, Normal, Late, Winner, ClimbUp }

}
