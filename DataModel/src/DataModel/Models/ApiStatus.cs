/*
 * Status codes with explicit integer values from 0 to 8, so reordering members keeps each value;
 * Unknown is 0, the default.
 */
using System.ComponentModel.DataAnnotations;

namespace DataModel.Models
{
    public enum ApiStatus
    {
        Unknown = 0,
        CoupleNotFound = 1,
        ManNotFound = 2,
        WomanNotFound = 3,
        NotACouple = 4,
        WrongDevision = 5,
        WrongAgeGroup = 6,
        OK = 7,
        Registered = 8
    }
}
