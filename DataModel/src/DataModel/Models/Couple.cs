/*
 * Holds one start entry as an Entity Framework entity that also notifies bound views of changes.
 * An entry can be a man and woman pair, a single dancer or a team. Every setter compares the new
 * value with the stored one and raises PropertyChanged only on a real change. Setters of the name
 * parts and of the team and single flags also announce NiceName, MansName or WomansName. Those
 * three are computed, have no setters and are not stored. Both navigation collections start empty,
 * so a new couple can take participants and start books before it is saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace DataModel.Models
{
    public class Couple : INotifyPropertyChanged
    {
        #region backing fields

        /// <summary>
        /// Backing fields for the properties below. Writing a field directly skips the change
        /// notice, so bound views would not refresh.
        /// </summary>
        private int id;
        private string firstMan;
        private string lastMan;
        private string firstWoman;
        private string lastWoman;
        private string minMan;
        private string minWoman;
        private string wdsfIdMan;
        private string wdsfIdWoman;
        private string country;
        private string country2;
        private string externalId;
        private string wdsfCoupleId;
        private string region;
        private bool isTeam;
        private bool isSingle;
        private string athlete_Id_Man;
        private string athlete_Id_Woman;
        private string team_Id;
        private string long_TV_Name_Man;
        private string long_TV_Name_Woman;
        private string short_TV_Name_Man;
        private string short_TV_Name_Woman;
        private string noC_Code_Man;
        private string noC_Code_Woman;
        private int? numberInEvent;
        private ApiStatus wdsfApiStatus;
        private bool isReadonly;
        private ICollection<Participant> participants;
        private ICollection<Startbuch> startbooks;
        #endregion
        /// <summary>
        /// Both collections start as empty lists, so code working with a new couple can add to them
        /// at once without a null check.
        /// </summary>
        public Couple()
        {
            Participants = new List<Participant>();
            Startbooks = new List<Startbuch>();

            // This goes through the setter, but the field already holds its default of false, so
            // no notice is raised.
            IsReadOnly = false;
        }




        #region properties

        public int Id
        {
            get { return id; }
            set
            {
                // Reassigning the same id raises nothing. Any different value, including 0, raises
                // "Id".
                if (id != value)
                {
                    id = value;
                    OnPropertyChanged("Id");
                }
            }
        }







        public string FirstMan
        {
            get { return firstMan; }
            set
            {
                // The comparison is ordinal, so "a" and "A" count as different, and null and ""
                // also count as different. Changing only the case of a name therefore still raises
                // notices.
                if (!string.Equals(firstMan, value, StringComparison.Ordinal))
                {
                    firstMan = value;
                    // MansName and, for pairs and singles, NiceName are built from this value.
                    // Without these extra notices bound views would keep showing the old name. The
                    // property's own name is announced last.
                    OnPropertyChanged("NiceName");
                    OnPropertyChanged("MansName");
                    OnPropertyChanged("FirstMan");
                }
            }
        }

        public string LastMan
        {
            get { return lastMan; }
            set
            {
                // The man's last name takes part in the same computed names as the first name, so
                // it raises the same three notices.
                if (!string.Equals(lastMan, value, StringComparison.Ordinal))
                {
                    lastMan = value;
                    OnPropertyChanged("NiceName");
                    OnPropertyChanged("MansName");
                    OnPropertyChanged("LastMan");
                }
            }
        }



        public string FirstWoman
        {
            get { return firstWoman; }
            set
            {
                // The woman's first name feeds WomansName and the pair form of NiceName. It does
                // not affect NiceName for singles or teams, but the notice is raised anyway.
                if (!string.Equals(firstWoman, value, StringComparison.Ordinal))
                {
                    firstWoman = value;
                    OnPropertyChanged("NiceName");
                    OnPropertyChanged("WomansName");
                    OnPropertyChanged("FirstWoman");
                }
            }
        }

        public string LastWoman
        {
            get { return lastWoman; }
            set
            {
                // Same three notices as FirstWoman, for the same reason.
                if (!string.Equals(lastWoman, value, StringComparison.Ordinal))
                {
                    lastWoman = value;
                    OnPropertyChanged("NiceName");
                    OnPropertyChanged("WomansName");
                    OnPropertyChanged("LastWoman");
                }
            }

        }

        public string MINMan
        {
            get { return minMan; }
            set
            {
                // From here on, the plain string properties announce only themselves. No computed
                // property in this class reads them.
                if (!string.Equals(minMan, value, StringComparison.Ordinal))
                {
                    minMan = value;
                    OnPropertyChanged("MINMan");
                }
            }
        }

        public string MINWoman
        {
            get { return minWoman; }
            set
            {
                if (!string.Equals(minWoman, value, StringComparison.Ordinal))
                {
                    minWoman = value;
                    OnPropertyChanged("MINWoman");
                }
            }
        }

        public string WdsfIdMan
        {
            get { return wdsfIdMan; }
            set
            {
                if (!string.Equals(wdsfIdMan, value, StringComparison.Ordinal))
                {
                    wdsfIdMan = value;
                    OnPropertyChanged("WdsfIdMan");
                }
            }
        }

        public string WdsfIdWoman
        {
            get { return wdsfIdWoman; }
            set
            {
                if (!string.Equals(wdsfIdWoman, value, StringComparison.Ordinal))
                {
                    wdsfIdWoman = value;
                    OnPropertyChanged("WdsfIdWoman");
                }
            }
        }

        public string Country
        {
            get { return country; }
            set
            {
                // Country and Country2 are separate strings. This class neither keeps them in step
                // nor checks them against the CountryCode table.
                if (!string.Equals(country, value, StringComparison.Ordinal))
                {
                    country = value;
                    OnPropertyChanged("Country");
                }
            }
        }

        public string Country2
        {
            get { return country2; }
            set
            {
                if (!string.Equals(country2, value, StringComparison.Ordinal))
                {
                    country2 = value;
                    OnPropertyChanged("Country2");
                }
            }
        }

        public string ExternalId
        {
            get { return externalId; }
            set
            {
                if (!string.Equals(externalId, value, StringComparison.Ordinal))
                {
                    externalId = value;
                    OnPropertyChanged("ExternalId");
                }
            }
        }

        public string WdsfCoupleId
        {
            get { return wdsfCoupleId; }
            set
            {
                if (!string.Equals(wdsfCoupleId, value, StringComparison.Ordinal))
                {
                    wdsfCoupleId = value;
                    OnPropertyChanged("WdsfCoupleId");
                }
            }
        }

        public string Region
        {
            get { return region; }
            set
            {
                if (!string.Equals(region, value, StringComparison.Ordinal))
                {
                    region = value;
                    OnPropertyChanged("Region");
                }
            }
        }


        public bool IsTeam
        {
            get { return isTeam; }
            set
            {
                // IsTeam only changes how NiceName is built: a team that is not also single shows
                // FirstMan alone.
                if (isTeam != value)
                {
                    isTeam = value;
                    OnPropertyChanged("NiceName");
                    OnPropertyChanged("IsTeam");
                }
            }
        }

        public bool IsSingle
        {
            get { return isSingle; }
            set
            {
                // IsSingle is tested before IsTeam in NiceName. When both flags are true, the
                // entry is shown as a single.
                if (isSingle != value)
                {
                    isSingle = value;
                    OnPropertyChanged("NiceName");
                    OnPropertyChanged("IsSingle");

                }
            }
        }

        public string Athlete_Id_Man
        {
            get { return athlete_Id_Man; }
            set
            {
                // The underscore-named strings (athlete ids, team id, TV names and NOC codes)
                // follow the same ordinal change check. Each raises only its own name.
                if (!string.Equals(athlete_Id_Man, value, StringComparison.Ordinal))
                {
                    athlete_Id_Man = value;
                    OnPropertyChanged("Athlete_Id_Man");
                }
            }
        }

        public string Athlete_Id_Woman
        {
            get { return athlete_Id_Woman; }
            set
            {
                if (!string.Equals(athlete_Id_Woman, value, StringComparison.Ordinal))
                {
                    athlete_Id_Woman = value;
                    OnPropertyChanged("Athlete_Id_Woman");
                }
            }
        }

        public string Team_Id
        {
            get { return team_Id; }
            set
            {
                if (!string.Equals(team_Id, value, StringComparison.Ordinal))
                {
                    team_Id = value;
                    OnPropertyChanged("Team_Id");
                }
            }
        }

        public string Long_TV_Name_Man
        {
            get { return long_TV_Name_Man; }
            set
            {
                if (!string.Equals(long_TV_Name_Man, value, StringComparison.Ordinal))
                {
                    long_TV_Name_Man = value;
                    OnPropertyChanged("Long_TV_Name_Man");
                }
            }
        }

        public string Long_TV_Name_Woman
        {
            get { return long_TV_Name_Woman; }
            set
            {
                if (!string.Equals(long_TV_Name_Woman, value, StringComparison.Ordinal))
                {
                    long_TV_Name_Woman = value;
                    OnPropertyChanged("Long_TV_Name_Woman");
                }
            }
        }

        public string Short_TV_Name_Man
        {
            get { return short_TV_Name_Man; }
            set
            {
                if (!string.Equals(short_TV_Name_Man, value, StringComparison.Ordinal))
                {
                    short_TV_Name_Man = value;
                    OnPropertyChanged("Short_TV_Name_Man");
                }
            }
        }

        public string Short_TV_Name_Woman
        {
            get { return short_TV_Name_Woman; }
            set
            {
                if (!string.Equals(short_TV_Name_Woman, value, StringComparison.Ordinal))
                {
                    short_TV_Name_Woman = value;
                    OnPropertyChanged("Short_TV_Name_Woman");
                }
            }
        }

        /// <summary>
        /// NOC code of men
        /// </summary>
        public string NOC_Code_Man
        {
            get { return noC_Code_Man; }
            set
            {
                if (!string.Equals(noC_Code_Man, value, StringComparison.Ordinal))
                {
                    noC_Code_Man = value;
                    OnPropertyChanged("NOC_Code_Man");
                }
            }
        }

        /// <summary>
        /// NOC code of woman
        /// </summary>
        public string NOC_Code_Woman
        {
            get { return noC_Code_Woman; }
            set
            {
                if (!string.Equals(noC_Code_Woman, value, StringComparison.Ordinal))
                {
                    noC_Code_Woman = value;
                    OnPropertyChanged("NOC_Code_Woman");
                }
            }
        }

        public int? NumberInEvent
        {
            get { return numberInEvent; }
            set
            {
                // This is a nullable comparison: null to null raises nothing, while null to 0 or 0
                // to null raises "NumberInEvent".
                if (numberInEvent != value)
                {
                    numberInEvent = value;
                    OnPropertyChanged("NumberInEvent");
                }
            }
        }


        public ApiStatus WdsfApiStatus
        {
            get { return wdsfApiStatus; }
            set
            {
                // Enum values are compared, so only a switch to a different status raises a
                // notice.
                if (wdsfApiStatus != value)
                {
                    wdsfApiStatus = value;
                    OnPropertyChanged("WdsfApiStatus");
                }
            }
        }

        public bool IsReadOnly
        {
            get { return isReadonly; }
            set
            {
                // The flag is only stored and announced here. No setter in this class checks it
                // before accepting a change.
                if (isReadonly != value)
                {
                    isReadonly = value;
                    OnPropertyChanged("IsReadOnly");
                }
            }
        }

        #endregion




        #region navigation properties

        /// <summary>
        /// The property is virtual so Entity Framework can substitute a lazy-loading proxy for the
        /// navigation property.
        /// </summary>
        public virtual ICollection<Participant> Participants
        {
            get { return participants; }
            set
            {
                // Equals on list types compares references. Assigning a new list with the same
                // items still raises "Participants", while changing items inside the current list
                // raises nothing.
                if (!Equals(participants, value))
                {
                    participants = value;
                    OnPropertyChanged("Participants");
                }
            }
        }

        public virtual ICollection<Startbuch> Startbooks
        {
            get { return startbooks; }
            set
            {
                // Same reference check as Participants. Adding a start book to the existing
                // collection does not raise "Startbooks".
                if (!object.Equals(startbooks, value))
                {
                    startbooks = value;
                    OnPropertyChanged("Startbooks");
                }
            }
        }

        #endregion


        /// <summary>
        /// NotMapped keeps this computed name out of the table. Null parts concatenate as empty
        /// strings, so a couple with no man's names gives a single space.
        /// </summary>
        [NotMapped]
        public string MansName
        {
            get { return FirstMan + " " + LastMan; }
            
        }

        /// <summary>
        /// Built like MansName. With both woman's names null, the result is a single space.
        /// </summary>
        [NotMapped]
        public string WomansName
        {
            get { return FirstWoman + " " + LastWoman; }

        }



        /// <summary>
        /// Worked example with FirstMan "A", LastMan "B", FirstWoman "C", LastWoman "D". A pair
        /// gives "A B / C D", a single gives "A B" and a team gives "A". The property is not
        /// stored.
        /// </summary>
        [NotMapped]
        public virtual string NiceName
        {
            get
            {
                if (!IsTeam && !IsSingle)
                {
                    return string.Format("{0} {1} / {2} {3}", FirstMan, LastMan, FirstWoman, LastWoman);
                }
                

                if (IsSingle)
                {
                    return FirstMan + " " + LastMan;
                }

                return FirstMan;
            }
        }

        #region INotifyPropertyChanged

        /// <summary>
        /// The attribute applies to the event's backing delegate field, so subscribers are not
        /// carried along when the object is binary-serialized.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying to a local avoids calling null if the last handler unsubscribes between the
            // check and the call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
