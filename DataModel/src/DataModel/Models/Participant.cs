/*
 * Holds one couple's entry in one competition: its start number and state, placings, star and
 * registration markers, WdsfApiStatus, and point and class bookkeeping. It also links the entry to
 * its competition, couple, age group, class and rounds. Every settable property returns early when
 * the value is unchanged; otherwise it stores the value and raises PropertyChanged for itself and
 * for the computed display properties that depend on it, so bound views refresh those texts too.
 * Computed properties are NotMapped and rebuild their text on every read, localizing the state and
 * star labels through LocalizationService.
 */
namespace DataModel.Models
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Linq;

    using Scrutinus.Localization;

    using Text = DataModel.Localization.Text;

    public class Participant : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the properties below; in this class only the matching setter writes
        /// each one, so every change passes the equality guard and raises its notifications.
        /// </summary>
        private int id;
        private CoupleState state;
        private int number;
        private int? placeFrom;
        private int? placeTo;
        private int? placeFromOwnCompetition;
        private int? placeToOwnCompetition;
        private int star;
        private double points;
        private bool isWinnerCouple;
        private RegistrationFlag registrationFlag;
        private int? rankingPoints;
        private string externalId;
        private string wdsfId;
        private ApiStatus wdsfApiStatus;
        private DtvDisqualificationFlag disqualificationFlag;
        private bool climbUp;
        private Competition competition;
        private Couple couple;
        private AgeGroup ageGroup;
        private Class @class;
        private ICollection<Marking> markings;
        private Round qualifiedRound;
        private ICollection<Qualified> qualifieds;
        private int? originalPoints;
        private int? originalPlacings;
        private int? newPoints;
        private int? newPlacings;
        private int? targetPoints;
        private int? minimumPoints;
        private int? placingsUpto;
        private bool sylabusWarning;
        private DateTime? timeStampLastPointUpdate;
        private Class targetClass;
        private int? targetPlacings;
        private Class newClass;

        /// <summary>
        /// The attribute targets the compiler-generated delegate field, so attached handlers are
        /// left out when the object is serialized by a formatter that honours NonSerialized.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Starts both collections as empty lists so callers can add markings and qualifications at
        /// once, and sets both flags through their setters; no handler can be attached yet, so
        /// these assignments notify nobody.
        /// </summary>
        public Participant()
        {
            this.Markings = new List<Marking>();
            this.Qualifieds = new List<Qualified>();
            this.DisqualificationFlag = DtvDisqualificationFlag.None;
            this.RegistrationFlag = RegistrationFlag.Normal;
        }

        public int Id
        {
            get => this.id;
            set
            {
                // The pattern used by every setter below: return early on an unchanged value so
                // listeners see no change that did not happen, otherwise store the value and
                // notify.
                if (this.id == value)
                {
                    return;
                }

                this.id = value;
                this.OnPropertyChanged("Id");
            }
        }

        public CoupleState State
        {
            get => this.state;
            set
            {
                if (this.state == value)
                {
                    return;
                }

                this.state = value;
                // Place and PlaceOwnCompetition show the state text when no positive place is
                // stored, and PlaceNumberAndName embeds Place, so all of them are raised alongside
                // StateString.
                this.OnPropertyChanged("StateString");
                this.OnPropertyChanged("Place");
                this.OnPropertyChanged("PlaceNumberAndName");
                this.OnPropertyChanged("PlaceOwnCompetition");
                this.OnPropertyChanged("State");
            }
        }

        public int Number
        {
            get => this.number;
            set
            {
                if (this.number == value)
                {
                    return;
                }

                this.number = value;
                // Both composed labels begin with the start number, so they are raised again.
                this.OnPropertyChanged("NiceNameWithNumber");
                this.OnPropertyChanged("PlaceNumberAndName");
                this.OnPropertyChanged("Number");
            }
        }

        public int? PlaceFrom
        {
            get => this.placeFrom;
            set
            {
                if (this.placeFrom == value)
                {
                    return;
                }

                this.placeFrom = value;
                // Place, and through it PlaceNumberAndName, format PlaceFrom; PlaceOwnCompetition
                // is not raised because it reads only the own-competition places.
                this.OnPropertyChanged("Place");
                this.OnPropertyChanged("PlaceNumberAndName");
                this.OnPropertyChanged("PlaceFrom");
            }
        }

        public int? PlaceTo
        {
            get => this.placeTo;
            set
            {
                if (this.placeTo == value)
                {
                    return;
                }

                this.placeTo = value;
                // Same dependents as PlaceFrom, since Place compares both ends of the range.
                this.OnPropertyChanged("Place");
                this.OnPropertyChanged("PlaceNumberAndName");
                this.OnPropertyChanged("PlaceTo");
            }
        }

        public int? PlaceFromOwnCompetition
        {
            get => this.placeFromOwnCompetition;
            set
            {
                if (this.placeFromOwnCompetition == value)
                {
                    return;
                }

                this.placeFromOwnCompetition = value;
                // Only PlaceOwnCompetition reads the own-competition places; Place and
                // PlaceNumberAndName are left alone.
                this.OnPropertyChanged("PlaceOwnCompetition");
                this.OnPropertyChanged("PlaceFromOwnCompetition");
            }
        }

        public int? PlaceToOwnCompetition
        {
            get => this.placeToOwnCompetition;
            set
            {
                if (this.placeToOwnCompetition == value)
                {
                    return;
                }

                this.placeToOwnCompetition = value;
                this.OnPropertyChanged("PlaceOwnCompetition");
                this.OnPropertyChanged("PlaceToOwnCompetition");
            }
        }

        public int Star
        {
            get => this.star;
            set
            {
                if (this.star == value)
                {
                    return;
                }

                this.star = value;
                // StarString checks Star first, so a change here can switch between the star marks
                // and the flag-based text.
                this.OnPropertyChanged("StarString");
                this.OnPropertyChanged("Star");
            }
        }

        public double Points
        {
            get => this.points;
            set
            {
                // Exact double comparison: any difference, however small, stores the value and
                // raises the event.
                if (this.points == value)
                {
                    return;
                }

                this.points = value;
                this.OnPropertyChanged("Points");
            }
        }

        public bool IsWinnerCouple
        {
            get => this.isWinnerCouple;
            set
            {
                if (this.isWinnerCouple == value)
                {
                    return;
                }

                this.isWinnerCouple = value;
                this.OnPropertyChanged("IsWinnerCouple");
            }
        }

        public RegistrationFlag RegistrationFlag
        {
            get => this.registrationFlag;
            set
            {
                if (this.registrationFlag == value)
                {
                    return;
                }

                this.registrationFlag = value;
                // StarString reads RegistrationFlag only when Star is neither 1 nor 2, but it is
                // raised on every flag change and the getter decides which branch applies when it
                // is read.
                this.OnPropertyChanged("StarString");
                this.OnPropertyChanged("RegistrationFlag");
            }
        }

        public int? RankingPoints
        {
            get => this.rankingPoints;
            set
            {
                if (this.rankingPoints == value)
                {
                    return;
                }

                this.rankingPoints = value;
                this.OnPropertyChanged("RankingPoints");
            }
        }

        public string ExternalId
        {
            get => this.externalId;
            set
            {
                // Ordinal comparison is case-sensitive, so changing only the letter case counts as
                // a change; two nulls compare equal and raise nothing.
                if (string.Equals(this.externalId, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.externalId = value;
                this.OnPropertyChanged("ExternalId");
            }
        }

        public string WdsfId
        {
            get => this.wdsfId;
            set
            {
                if (string.Equals(this.wdsfId, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.wdsfId = value;
                this.OnPropertyChanged("WdsfId");
            }
        }

        public ApiStatus WdsfApiStatus
        {
            get => this.wdsfApiStatus;
            set
            {
                if (this.wdsfApiStatus == value)
                {
                    return;
                }

                this.wdsfApiStatus = value;
                // Besides ApiStatusString, which reads this status, the setter also raises Couple,
                // both composed name labels and Startbuch, although none of those getters read
                // this field.
                this.OnPropertyChanged("Couple");
                this.OnPropertyChanged("ApiStatusString");
                this.OnPropertyChanged("NiceNameWithNumber");
                this.OnPropertyChanged("PlaceNumberAndName");
                this.OnPropertyChanged("Startbuch");
                this.OnPropertyChanged("WdsfApiStatus");
            }
        }

        public DtvDisqualificationFlag DisqualificationFlag
        {
            get => this.disqualificationFlag;
            set
            {
                if (this.disqualificationFlag == value)
                {
                    return;
                }

                this.disqualificationFlag = value;
                // No computed property reads this flag, so only its own name is raised.
                this.OnPropertyChanged("DisqualificationFlag");
            }
        }

        public bool ClimbUp
        {
            get => this.climbUp;
            set
            {
                if (this.climbUp == value)
                {
                    return;
                }

                this.climbUp = value;
                // ClimbUpString is derived only from this flag.
                this.OnPropertyChanged("ClimbUpString");
                this.OnPropertyChanged("ClimbUp");
            }
        }

        public virtual Competition Competition
        {
            get => this.competition;
            set
            {
                // Static object.Equals treats two nulls as equal and otherwise defers to the
                // instance's Equals, so reassigning the same entity raises nothing.
                if (Equals(this.competition, value))
                {
                    return;
                }

                this.competition = value;
                // Startbuch is looked up through this competition's section, so it is raised
                // again.
                this.OnPropertyChanged("Startbuch");
                this.OnPropertyChanged("Competition");
            }
        }

        public virtual Couple Couple
        {
            get => this.couple;
            set
            {
                if (Equals(this.couple, value))
                {
                    return;
                }

                this.couple = value;
                // Raises every computed value that dereferences Couple: the API status text, both
                // name labels and the startbook lookup.
                this.OnPropertyChanged("ApiStatusString");
                this.OnPropertyChanged("NiceNameWithNumber");
                this.OnPropertyChanged("PlaceNumberAndName");
                this.OnPropertyChanged("Startbuch");
                this.OnPropertyChanged("Couple");
            }
        }

        public virtual AgeGroup AgeGroup
        {
            get => this.ageGroup;
            set
            {
                if (Equals(this.ageGroup, value))
                {
                    return;
                }

                this.ageGroup = value;
                this.OnPropertyChanged("AgeGroup");
            }
        }

        public virtual Class Class
        {
            get => this.@class;
            set
            {
                if (Equals(this.@class, value))
                {
                    return;
                }

                this.@class = value;
                this.OnPropertyChanged("Class");
            }
        }

        public virtual ICollection<Marking> Markings
        {
            get => this.markings;
            set
            {
                // For the List instances created in the constructor, Equals is reference equality,
                // so assigning a different collection that holds the same items still counts as a
                // change.
                if (Equals(this.markings, value))
                {
                    return;
                }

                this.markings = value;
                this.OnPropertyChanged("Markings");
            }
        }

        public virtual Round QualifiedRound
        {
            get => this.qualifiedRound;
            set
            {
                if (Equals(this.qualifiedRound, value))
                {
                    return;
                }

                this.qualifiedRound = value;
                this.OnPropertyChanged("QualifiedRound");
            }
        }

        public virtual ICollection<Qualified> Qualifieds
        {
            get => this.qualifieds;
            set
            {
                if (Equals(this.qualifieds, value))
                {
                    return;
                }

                this.qualifieds = value;
                this.OnPropertyChanged("Qualifieds");
            }
        }

        public int? OriginalPoints
        {
            get => this.originalPoints;
            set
            {
                if (this.originalPoints == value)
                {
                    return;
                }

                this.originalPoints = value;
                this.OnPropertyChanged("OriginalPoints");
            }
        }

        public int? OriginalPlacings
        {
            get => this.originalPlacings;
            set
            {
                if (this.originalPlacings == value)
                {
                    return;
                }

                this.originalPlacings = value;
                this.OnPropertyChanged("OriginalPlacings");
            }
        }

        public int? NewPoints
        {
            get => this.newPoints;
            set
            {
                if (this.newPoints == value)
                {
                    return;
                }

                this.newPoints = value;
                this.OnPropertyChanged("NewPoints");
            }
        }

        public int? NewPlacings
        {
            get => this.newPlacings;
            set
            {
                if (this.newPlacings == value)
                {
                    return;
                }

                this.newPlacings = value;
                this.OnPropertyChanged("NewPlacings");
            }
        }

        public int? TargetPoints
        {
            get => this.targetPoints;
            set
            {
                if (this.targetPoints == value)
                {
                    return;
                }

                this.targetPoints = value;
                this.OnPropertyChanged("TargetPoints");
            }
        }

        public int? MinimumPoints
        {
            get => this.minimumPoints;
            set
            {
                if (this.minimumPoints == value)
                {
                    return;
                }

                this.minimumPoints = value;
                this.OnPropertyChanged("MinimumPoints");
            }
        }

        public int? PlacingsUpto
        {
            get => this.placingsUpto;
            set
            {
                if (this.placingsUpto == value)
                {
                    return;
                }

                this.placingsUpto = value;
                this.OnPropertyChanged("PlacingsUpto");
            }
        }

        public bool SylabusWarning
        {
            get => this.sylabusWarning;
            set
            {
                if (this.sylabusWarning == value)
                {
                    return;
                }

                this.sylabusWarning = value;
                this.OnPropertyChanged("SylabusWarning");
            }
        }

        public DateTime? TimeStampLastPointUpdate
        {
            get => this.timeStampLastPointUpdate;
            set
            {
                // Nullable DateTime equality: null equals only null, and two values must match to
                // the tick for the assignment to be skipped.
                if (this.timeStampLastPointUpdate == value)
                {
                    return;
                }

                this.timeStampLastPointUpdate = value;
                this.OnPropertyChanged("TimeStampLastPointUpdate");
            }
        }

        public virtual Class TargetClass
        {
            get => this.targetClass;
            set
            {
                if (Equals(this.targetClass, value))
                {
                    return;
                }

                this.targetClass = value;
                this.OnPropertyChanged("TargetClass");
            }
        }

        public int? TargetPlacings
        {
            get => this.targetPlacings;
            set
            {
                if (this.targetPlacings == value)
                {
                    return;
                }

                this.targetPlacings = value;
                this.OnPropertyChanged("TargetPlacings");
            }
        }

        public virtual Class NewClass
        {
            get => this.newClass;
            set
            {
                if (Equals(this.newClass, value))
                {
                    return;
                }

                this.newClass = value;
                this.OnPropertyChanged("NewClass");
            }
        }

        /// <summary>
        /// The lifted comparison PlaceFrom &gt; 0 is false for null, so an unset or zero place
        /// falls back to StateString. PlaceFrom 3 with PlaceTo 3 gives "3.", and PlaceFrom 3 with
        /// PlaceTo 5 gives "3.-5.".
        /// </summary>
        [NotMapped]
        public string Place => this.PlaceFrom > 0
                                   ? (this.PlaceFrom == this.PlaceTo
                                          ? $"{this.PlaceFrom}."
                                          : $"{this.PlaceFrom}.-{this.PlaceTo}.")
                                   : this.StateString;

        /// <summary>
        /// Same rule applied to the own-competition places: PlaceFromOwnCompetition 2 with
        /// PlaceToOwnCompetition 4 gives "2.-4.", while null or 0 shows StateString.
        /// </summary>
        [NotMapped]
        public string PlaceOwnCompetition => this.PlaceFromOwnCompetition > 0
                                   ? (this.PlaceFromOwnCompetition == this.PlaceToOwnCompetition
                                          ? $"{this.PlaceFromOwnCompetition}."
                                          : $"{this.PlaceFromOwnCompetition}.-{this.PlaceToOwnCompetition}.")
                                   : this.StateString;

        /// <summary>
        /// Resolved through LocalizationService on each read, so the text is whatever that service
        /// returns at that moment. DroppedOut shows the placed label, and any state not listed,
        /// including values outside the enum, shows the unknown-state text.
        /// </summary>
        [NotMapped]
        public string StateString
        {
            get
            {
                switch (this.State)
                {
                    case CoupleState.Dancing:
                        return LocalizationService.Resolve(() => Text.Dancing);
                    case CoupleState.Missing:
                        return LocalizationService.Resolve(() => Text.Missing);
                    case CoupleState.Excused:
                        return LocalizationService.Resolve(() => Text.Excused);
                    case CoupleState.DroppedOut:
                        return LocalizationService.Resolve(() => Text.Placed);
                    case CoupleState.Disqualified:
                        return LocalizationService.Resolve(() => Text.Disqualified);
                    default:
                        return LocalizationService.Resolve(() => Text.UnknowState);
                }
            }
        }

        /// <summary>
        /// Star 1 or 2 takes precedence. For any other star count Winner is checked before ClimbUp,
        /// so Star 0 with Winner gives the localized winner mark, while Star 2 with Winner still
        /// gives "**". All other cases give an empty string.
        /// </summary>
        [NotMapped]
        public string StarString
        {
            get
            {
                switch (this.Star)
                {
                    case 1:
                        return "*";
                    case 2:
                        return "**";
                    default:
                        if (this.RegistrationFlag == RegistrationFlag.Winner)
                        {
                            return LocalizationService.Resolve(() => Text.WinnerStarString);
                        }

                        if (this.RegistrationFlag == RegistrationFlag.ClimbUp)
                        {
                            return LocalizationService.Resolve(() => Text.ClimbUpStarString);
                        }

                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Returns empty when there is no couple. When this entry's status is Unknown but the
        /// couple's is not, the couple's status is returned as its raw enum name instead of the
        /// readable text below. For example, own Unknown with couple OK gives "OK", while own
        /// Unknown with couple Unknown falls through to "Unknown".
        /// </summary>
        [NotMapped]
        public string ApiStatusString
        {
            get
            {
                if (this.Couple == null)
                {
                    return string.Empty;
                }

                if (this.WdsfApiStatus == ApiStatus.Unknown && this.Couple.WdsfApiStatus != ApiStatus.Unknown)
                {
                    return this.Couple.WdsfApiStatus.ToString();
                }

                switch (this.WdsfApiStatus)
                {
                    case ApiStatus.CoupleNotFound:
                        return "Not Found";
                    case ApiStatus.OK:
                        return "OK";
                    case ApiStatus.ManNotFound:
                        return "Man not found";
                    case ApiStatus.WomanNotFound:
                        return "Woman not found";
                    case ApiStatus.NotACouple:
                        return "Not a couple";
                    case ApiStatus.Registered:
                        return "Registered";
                    case ApiStatus.Unknown:
                        return "Unknown";
                    // Reached only by values with no case above.
                    default:
                        return "Unknown Status";
                }
            }
        }

        /// <summary>
        /// Requires Couple to be set; Number 112 gives "112 - " followed by the couple's NiceName.
        /// </summary>
        [NotMapped]
        public string NiceNameWithNumber => $"{this.Number} - {this.Couple.NiceName}";

        /// <summary>
        /// Embeds Place, so with PlaceFrom 3, PlaceTo 3 and Number 112 the text starts "3.) 112 -
        /// "; Couple must be set here as well.
        /// </summary>
        [NotMapped]
        public string PlaceNumberAndName => $"{this.Place}) {this.Number} - {this.Couple.NiceName}";

        /// <summary>
        /// Fixed text that does not pass through LocalizationService, shown only while ClimbUp is
        /// true.
        /// </summary>
        [NotMapped]
        public string ClimbUpString => this.ClimbUp ? "Aufstieg!" : string.Empty;

        /// <summary>
        /// Backs a NotMapped property, so the message lives only in memory and is not stored with
        /// the entity or restored when it is reloaded.
        /// </summary>
        private string apiErrorMessage;

        [NotMapped]
        public string ApiErrorMessage
        {
            get => this.apiErrorMessage;
            set
            {
                if (string.Equals(this.apiErrorMessage, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.apiErrorMessage = value;
                this.OnPropertyChanged("ApiErrorMessage");
            }
        }

        /// <summary>
        /// Null unless both Competition and its Section are set. Otherwise it returns the couple's
        /// first startbook whose section Id matches the competition's section Id, or null if none
        /// matches. Couple and each startbook's Section are dereferenced unchecked, so they must
        /// not be null.
        /// </summary>
        [NotMapped]
        public Startbuch Startbuch
        {
            get
            {
                if (this.Competition != null && this.Competition.Section != null)
                {
                    return
                        this.Couple.Startbooks.FirstOrDefault(s => s.Section.Id == this.Competition.Section.Id);
                }

                return null;
            }
        }

        /// <summary>
        /// Every setter funnels through this virtual method, so an override can intercept all
        /// notifications. The null-conditional call makes raising with no subscribers do nothing,
        /// and each call builds a new event-args object.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
