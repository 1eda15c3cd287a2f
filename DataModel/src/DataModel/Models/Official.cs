/*
 * Describes an official with names, club, region, nationality, PIN code, device settings, external
 * and WDSF identifiers, licenses, gender, a language number, an API status, competitions and
 * roles. It inherits change notification from ModelBaseClass and raises it through lambdas, so
 * property names come from the expression rather than string literals. Setters return early on
 * equal values, and string properties compare ordinally. NiceName, RolesAsString and ApiStatusText
 * have no storage, so the setters of the values they read also announce them. The two collections
 * are excluded from binary serialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Threading;

namespace DataModel.Models
{
    [Serializable]
    public class Official : ModelBaseClass
    {
        private int id;
        private string sign;
        private string firstname;
        private string lastname;
        private string club;
        private string region;
        /// <summary>
        /// Together with roles below, this is kept out of binary serialization, so a serialized
        /// official carries no competition links or roles.
        /// </summary>
        [NonSerialized]
        private ICollection<OfficialInCompetition> officialCompetition;
        /// <summary>
        ///     ISO3 (alpha3) code, see here for details: https://en.wikipedia.org/wiki/ISO_3166-1_alpha-3#Officially_assigned_code_elements
        /// </summary>
        private CountryCode nationality;
        private string pinCode;
        private int? min;
        private string deviceName;
        [NonSerialized]

        private ICollection<Role> roles;
        private string externalId;
        private string wdsfId;
        private string licenses;
        private int defaultLanguage;
        private ApiStatus wdsfApiStatus;
        private string gender;

        /// <summary>
        /// Both collections start as empty lists, so RolesAsString can run on a newly built object.
        /// </summary>
        public Official()
        {
            OfficialCompetition = new List<OfficialInCompetition>();
            Roles = new List<Role>();
            // Picks 0 when the constructing thread's culture language is German ("de") and 1 for
            // any other; the value follows the thread that creates the object, not the one that
            // later reads it.
            DefaultLanguage = Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName.ToLower() == "de" ? 0 : 1;
        }

        public int Id
        {
            get { return id; }
            set
            {
                if (id == value)
                {
                    return;
                }
                id = value;
                RaisePropertyChanged(() => Id);
            }
        }

        public string Sign
        {
            get { return sign; }
            set
            {
                if (String.Equals(sign, value, StringComparison.Ordinal))
                {
                    return;
                }
                sign = value;
                RaisePropertyChanged(() => Sign);
            }
        }

        public string Firstname
        {
            get { return firstname; }
            set
            {
                if (String.Equals(firstname, value, StringComparison.Ordinal))
                {
                    return;
                }
                firstname = value;
                // NiceName is built from Firstname and Lastname and has no setter, so it is
                // announced here before the name itself.
                RaisePropertyChanged(() => NiceName);
                RaisePropertyChanged(() => Firstname);
            }
        }

        public string Lastname
        {
            get { return lastname; }
            set
            {
                if (String.Equals(lastname, value, StringComparison.Ordinal))
                {
                    return;
                }
                lastname = value;
                RaisePropertyChanged(() => NiceName);
                RaisePropertyChanged(() => Lastname);
            }
        }

        public string Club
        {
            get { return club; }
            set
            {
                if (String.Equals(club, value, StringComparison.Ordinal))
                {
                    return;
                }
                club = value;
                RaisePropertyChanged(() => Club);
            }
        }

        public string Region
        {
            get { return region; }
            set
            {
                if (String.Equals(region, value, StringComparison.Ordinal))
                {
                    return;
                }
                region = value;
                RaisePropertyChanged(() => Region);
            }
        }

        public virtual CountryCode Nationality
        {
            get { return nationality; }
            set
            {
                // Uses Equals, so what counts as a change depends on CountryCode's own equality.
                if (Equals(nationality, value))
                {
                    return;
                }
                nationality = value;
                RaisePropertyChanged(() => Nationality);
            }
        }

        public string PinCode
        {
            get { return pinCode; }
            set
            {
                if (String.Equals(pinCode, value, StringComparison.Ordinal))
                {
                    return;
                }
                pinCode = value;
                RaisePropertyChanged(() => PinCode);
            }
        }

        /// <summary>
        ///     Marking Interval Number of the device
        /// </summary>
        public int? MIN
        {
            get { return min; }
            set
            {
                // Nullable comparison through Equals: null to null is no change, null to 5 is a
                // change.
                if (Equals(min, value))
                {
                    return;
                }
                min = value;
                RaisePropertyChanged(() => MIN);
            }
        }

        public string DeviceName
        {
            get { return deviceName; }
            set
            {
                if (String.Equals(deviceName, value, StringComparison.Ordinal))
                {
                    return;
                }
                deviceName = value;
                RaisePropertyChanged(() => DeviceName);
            }
        }

        /// <summary>
        /// MaxLength is a DataAnnotations validation attribute limiting the value to 50 characters.
        /// </summary>
        [MaxLength(50)]
        public string ExternalId
        {
            get { return externalId; }
            set
            {
                if (String.Equals(externalId, value, StringComparison.Ordinal))
                {
                    return;
                }
                externalId = value;
                RaisePropertyChanged(() => ExternalId);
            }
        }

        [MaxLength(50)]
        public string WdsfId
        {
            get { return wdsfId; }
            set
            {
                if (String.Equals(wdsfId, value, StringComparison.Ordinal))
                {
                    return;
                }
                wdsfId = value;
                RaisePropertyChanged(() => WdsfId);
            }
        }

        public string Licenses
        {
            get { return licenses; }
            set
            {
                if (String.Equals(licenses, value, StringComparison.Ordinal))
                {
                    return;
                }
                licenses = value;
                RaisePropertyChanged(() => Licenses);
            }
        }

        public int DefaultLanguage
        {
            get { return defaultLanguage; }
            set
            {
                if (defaultLanguage == value)
                {
                    return;
                }
                defaultLanguage = value;
                RaisePropertyChanged(() => DefaultLanguage);
            }
        }

        public ApiStatus WdsfApiStatus
        {
            get { return wdsfApiStatus; }
            set
            {
                if (wdsfApiStatus == value)
                {
                    return;
                }
                wdsfApiStatus = value;
                // ApiStatusText is computed from WdsfApiStatus, so it is announced before the
                // status itself.
                RaisePropertyChanged(() => ApiStatusText);
                RaisePropertyChanged(() => WdsfApiStatus);
            }
        }

        /// <summary>
        /// Limits Gender to 10 characters with the same kind of validation attribute.
        /// </summary>
        [MaxLength(10)]
        public string Gender
        {
            get { return gender; }
            set
            {
                if (String.Equals(gender, value, StringComparison.Ordinal))
                {
                    return;
                }
                gender = value;
                RaisePropertyChanged(() => Gender);
            }
        }

        public virtual ICollection<OfficialInCompetition> OfficialCompetition
        {
            get { return officialCompetition; }
            set
            {
                if (Equals(officialCompetition, value))
                {
                    return;
                }
                officialCompetition = value;
                RaisePropertyChanged(() => OfficialCompetition);
                RaisePropertyChanged(() => OfficialCompetition);
            }
        }    
        
        
        public virtual ICollection<Role> Roles
        {
            get { return roles; }
            set
            {
                if (Equals(roles, value))
                {
                    return;
                }
                roles = value;
                // RolesAsString depends on the collection, but only replacing the whole collection
                // is seen here; adding a role to the existing list raises nothing.
                RaisePropertyChanged(() => RolesAsString);
                RaisePropertyChanged(() => Roles);
                RaisePropertyChanged(() => Roles);
            }
        }

        [NotMapped]
        public string NiceName
        {
            // String.Format writes null as empty, so a missing first name yields a leading space,
            // e.g. null and "B" give " B".
            get { return String.Format("{0} {1}", Firstname, Lastname); }
        }

        [NotMapped]
        public string RolesAsString
        {
            get
            {
                // Sorts by RoleShort, prefixes each with ", " and strips the first prefix: roles
                // "B" and "A" give ", A, B" then "A, B"; no roles give an empty string.
                string result = Roles.OrderBy(r => r.RoleShort).Aggregate("", (current, role) => current + (", " + role.RoleShort));
                return result.StartsWith(", ") ? result.Substring(2) : result;
            }
        }

        [NotMapped]
        public string ApiStatusText
        {
            get
            {
                // Maps the four named statuses to display text; any other enum value, such as an
                // integer cast outside them, falls to "Unknown Status".
                switch (WdsfApiStatus)
                {
                    case ApiStatus.CoupleNotFound:
                        return "Not Found";
                    case ApiStatus.OK:
                        return "OK";
                    case ApiStatus.Registered:
                        return "Registered";
                    case ApiStatus.Unknown:
                        return "Unknown";
                    default:
                        return "Unknown Status";
                }
            }
        }

    }
}
