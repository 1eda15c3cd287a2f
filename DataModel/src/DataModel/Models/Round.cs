namespace DataModel.Models
{
    #region Usings

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Linq;

    using Scrutinus.Localization;

    #endregion

    /// <summary>
    /// A round of a competition. Name, ShortName, WdsfName and EjudgeName are derived, so each
    /// setter they read from also raises their names.
    /// </summary>
    public class Round : INotifyPropertyChanged
    {
        private int? marksFrom;
        private string name;
        private int id;
        private MarkNumberType marksNumberType;
        private int number;
        private int? marksTo;
        private int? drawingType;
        private int? couplesPerHeat;
        private CompetitionState state;
        private MarkingTypes marksInputType;
        private bool isRedanceRound;
        private int placeOffset;
        private double minimumPointsJs2;
        private double maximumPointsJs2;
        private double js3CutOffValue;
        private double intervall;
        private bool ejudgeEnabled;
        private ICollection<EjudgeData> ejudgeData;
        private Competition competition;
        private ICollection<DanceInRound> dancesInRound;
        private ICollection<Marking> markings;
        private ICollection<Qualified> qualifieds;
        private ICollection<Drawing> drawings;
        private RoundType roundType;

        /// <summary>
        ///     Initializes a new instance of the <see cref="Round" /> class.
        /// </summary>
        public Round()
        {
            // EjudgeData and Drawings are not created here and stay null until assigned.
            DancesInRound = new List<DanceInRound>();
            Markings = new List<Marking>();
            Qualifieds = new List<Qualified>();
            PlaceOffset = 0;
            // The JS2 minimum, maximum and interval start at 0.50, 10.0 and 0.50.
            MinimumPointsJs2 = 0.50;
            MaximumPointsJs2 = 10.0;
            Intervall = 0.50;
        }

        /// <summary>
        ///     Gets or sets the id.
        /// </summary>
        /// <value>
        ///     The id.
        /// </value>
        public int Id
        {
            get
            {
                return id;
            }

            set
            {
                if (id == value) return;
                id = value;
                // EjudgeName embeds Id, so it must be raised whenever Id changes.
                OnPropertyChanged("EjudgeName");
                OnPropertyChanged("Id");
            }
        }

        /// <summary>
        ///     Gets or sets the type of the marks number.
        /// </summary>
        /// <value>
        ///     The type of the marks times.
        /// </value>
        public MarkNumberType MarksNumberType
        {
            get
            {
                return marksNumberType;
            }

            set
            {
                if (marksNumberType == value) return;
                marksNumberType = value;
                OnPropertyChanged("MarksNumberType");
            }
        }

        /// <summary>
        ///     Rundennumer
        /// </summary>
        /// <value>
        ///     The number.
        /// </value>
        public int Number
        {
            get
            {
                return number;
            }

            set
            {
                if (number == value) return;
                number = value;
                // Every round name depends on Number. EjudgeName does not, so it is not raised.
                OnPropertyChanged("Name");
                OnPropertyChanged("ShortName");
                OnPropertyChanged("WdsfName");
                OnPropertyChanged("Number");
            }
        }

        /// <summary>
        ///     Gets or sets the marks from.
        /// </summary>
        /// <value>
        ///     The marks from.
        /// </value>
        public int? MarksFrom
        {
            get
            {
                return marksFrom;
            }

            set
            {
                if (Nullable.Equals(marksFrom, value)) return;
                marksFrom = value;
                OnPropertyChanged("MarksFrom");
                // Assigning MarksFrom always overwrites MarksTo. When the two should differ, set
                // MarksFrom first and MarksTo after it. The assignment goes through the property
                // so MarksTo raises its own event.
                MarksTo = value; //  since we currently use the same values for to and from (from is only relevant at the start) just update to as well
            }
        }

        /// <summary>
        ///     Gets or sets the marks to.
        /// </summary>
        /// <value>
        ///     The marks to.
        /// </value>
        public int? MarksTo
        {
            get
            {
                return marksTo;
            }

            set
            {
                if (Nullable.Equals(marksTo, value)) return;
                marksTo = value;
                OnPropertyChanged("MarksTo");
            }
        }

        /// <summary>
        ///     Gets or sets the type of the drawing.
        /// </summary>
        /// <value>
        ///     The type of the drawing.
        /// </value>
        public int? DrawingType
        {
            get
            {
                return drawingType;
            }

            set
            {
                if (Nullable.Equals(drawingType, value)) return;
                drawingType = value;
                OnPropertyChanged("DrawingType");
            }
        }

        /// <summary>
        ///     Gets or sets the couples per heat.
        /// </summary>
        /// <value>
        ///     The couples per heat.
        /// </value>
        public int? CouplesPerHeat
        {
            get
            {
                return couplesPerHeat;
            }

            set
            {
                if (Nullable.Equals(couplesPerHeat, value)) return;
                couplesPerHeat = value;
                OnPropertyChanged("CouplesPerHeat");
            }
        }

        /// <summary>
        ///     Gets or sets the state.
        /// </summary>
        /// <value>
        ///     The state.
        /// </value>
        public CompetitionState State
        {
            get
            {
                return state;
            }

            set
            {
                if (state == value) return;
                state = value;
                OnPropertyChanged("State");
            }
        }

        /// <summary>
        ///     Gets or sets the type of the marks input.
        /// </summary>
        /// <value>
        ///     The type of the marks input.
        /// </value>
        public MarkingTypes MarksInputType
        {
            get
            {
                return marksInputType;
            }

            set
            {
                if (marksInputType == value) return;
                marksInputType = value;
                OnPropertyChanged("MarksInputType");
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether this instance is redance round.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is redance round; otherwise, <c>false</c>.
        /// </value>
        public bool IsRedanceRound
        {
            get
            {
                return isRedanceRound;
            }

            set
            {
                if (isRedanceRound == value) return;
                isRedanceRound = value;
                // Only WdsfName reads IsRedanceRound. Name and ShortName do not depend on it.
                OnPropertyChanged("WdsfName");
                OnPropertyChanged("IsRedanceRound");
            }
        }

        /// <summary>
        ///     Gets or sets the place offset.
        /// </summary>
        /// <value>
        ///     The place offset.
        /// </value>
        public int PlaceOffset
        {
            get
            {
                return placeOffset;
            }

            set
            {
                if (placeOffset == value) return;
                placeOffset = value;
                OnPropertyChanged("PlaceOffset");
            }
        }

        /// <summary>
        ///     Gets or sets the minimum points js2.
        /// </summary>
        /// <value>
        ///     The minimum points js2.
        /// </value>
        public double MinimumPointsJs2
        {
            get
            {
                return minimumPointsJs2;
            }

            set
            {
                if (minimumPointsJs2 == value) return;
                minimumPointsJs2 = value;
                OnPropertyChanged("MinimumPointsJs2");
            }
        }

        /// <summary>
        ///     Gets or sets the maximum points js2.
        /// </summary>
        /// <value>
        ///     The maximum points js2.
        /// </value>
        public double MaximumPointsJs2
        {
            get
            {
                return maximumPointsJs2;
            }

            set
            {
                if (maximumPointsJs2 == value) return;
                maximumPointsJs2 = value;
                OnPropertyChanged("MaximumPointsJs2");
            }
        }

        /// <summary>
        ///     Gets or sets the js3 cut off value.
        /// </summary>
        /// <value>
        ///     The js3 cut off value.
        /// </value>
        public double Js3CutOffValue
        {
            get
            {
                return js3CutOffValue;
            }

            set
            {
                if (js3CutOffValue == value) return;
                js3CutOffValue = value;
                OnPropertyChanged("Js3CutOffValue");
            }
        }

        /// <summary>
        ///     Gets or sets the intervall.
        /// </summary>
        /// <value>
        ///     The intervall.
        /// </value>
        public double Intervall
        {
            get
            {
                return intervall;
            }

            set
            {
                if (intervall == value) return;
                intervall = value;
                OnPropertyChanged("Intervall");
            }
        }

        /// <summary>
        ///     Gets or sets the ejudge enabled.
        /// </summary>
        /// <value>
        ///     The ejudge enabled.
        /// </value>
        public bool EjudgeEnabled
        {
            get
            {
                return ejudgeEnabled;
            }

            set
            {
                if (ejudgeEnabled == value) return;
                ejudgeEnabled = value;
                OnPropertyChanged("EjudgeEnabled");
            }
        }

        /// <summary>
        ///     Gets or sets the ejudge data.
        /// </summary>
        /// <value>
        ///     The ejudge data.
        /// </value>
        public virtual ICollection<EjudgeData> EjudgeData
        {
            get
            {
                return ejudgeData;
            }

            set
            {
                if (Equals(ejudgeData, value)) return;
                ejudgeData = value;
                OnPropertyChanged("EjudgeData");
            }
        }

        /// <summary>
        ///     Gets or sets the competition.
        /// </summary>
        /// <value>
        ///     The competition.
        /// </value>
        public virtual Competition Competition
        {
            get
            {
                return competition;
            }

            set
            {
                if (Equals(competition, value)) return;
                competition = value;
                // The names read the competition's other rounds, and EjudgeName reads its Id, so
                // all of them are raised.
                OnPropertyChanged("Name");
                OnPropertyChanged("ShortName");
                OnPropertyChanged("WdsfName");
                OnPropertyChanged("EjudgeName");
                OnPropertyChanged("Competition");
            }
        }

        /// <summary>
        ///     Gets or sets the dances in round.
        /// </summary>
        /// <value>
        ///     The dances in round.
        /// </value>
        public virtual ICollection<DanceInRound> DancesInRound
        {
            get
            {
                return dancesInRound;
            }

            set
            {
                if (Equals(dancesInRound, value)) return;
                dancesInRound = value;
                OnPropertyChanged("DancesInRound");
            }
        }

        /// <summary>
        ///     Gets or sets the markings.
        /// </summary>
        /// <value>
        ///     The markings.
        /// </value>
        public virtual ICollection<Marking> Markings
        {
            get
            {
                return markings;
            }

            set
            {
                if (Equals(markings, value)) return;
                markings = value;
                OnPropertyChanged("Markings");
            }
        }

        /// <summary>
        ///     Gets or sets the qualification.
        /// </summary>
        /// <value>
        ///     The qualification.
        /// </value>
        public virtual ICollection<Qualified> Qualifieds
        {
            get
            {
                return qualifieds;
            }

            set
            {
                if (Equals(qualifieds, value)) return;
                qualifieds = value;
                OnPropertyChanged("Qualifieds");
            }
        }

        /// <summary>
        ///     Gets or sets the Drawings.
        /// </summary>
        /// <value>
        ///     The Drawings.
        /// </value>
        public virtual ICollection<Drawing> Drawings
        {
            get
            {
                return drawings;
            }

            set
            {
                if (Equals(drawings, value)) return;
                drawings = value;
                OnPropertyChanged("Drawings");
            }
        }

        /// <summary>
        /// Round type.
        /// </summary>
        /// <value>
        /// The round type.
        /// </value>
        public virtual RoundType RoundType
        {
            get
            {
                return roundType;
            }
            set
            {
                if (Equals(roundType, value)) return;
                roundType = value;
                // The names branch on RoundType, but EjudgeName does not, so it is left out.
                OnPropertyChanged("Name");
                OnPropertyChanged("ShortName");
                OnPropertyChanged("WdsfName");
                OnPropertyChanged("RoundType");
            }
        }

        /// <summary>
        /// Name der Runde
        /// </summary>
        [NotMapped]
        public string Name
        {
            get
            {
                // An explicitly set name always wins. Setting it back to null or empty brings back
                // the computed name.
                if (!string.IsNullOrEmpty(name)) return name;

                // Competition is checked before RoundType, so a round with no competition shows "
                // - " even when its type is unknown.
                if (Competition == null) return " - ";
                
                if (RoundType == null) return "";
                // Both name builders read RoundType and Competition without null checks and rely
                // on the guards above.
                if (LocalizationService.ApplicationLanguage.TwoLetterISOLanguageName.ToLower() == "de") return GetGermanRoundName();
                return GetEnglishRoundName();
            }

            set
            {
                if (string.Equals(name, value, StringComparison.Ordinal)) return;
                name = value;
                // ShortName is derived from Name, so it is raised as well.
                OnPropertyChanged("ShortName");
                OnPropertyChanged("Name");
            }
        }

        [NotMapped]
        public string ShortName
        {
            get
            {
                // The replacements are case-sensitive and also apply to an explicitly set name.
                // "2. Zwischenrunde" becomes "2. ZR", "1. Vorrunde" becomes "1. VR" and "3. Round"
                // becomes "3. Rnd". "Final" and "Redance" stay unchanged.
                return Name.Replace("Zwischenrunde", "ZR")
                    .Replace("Vorrunde", "VR")
                    .Replace("Round", "Rnd");
            }
        }

        /// <summary>
        /// Name of the round -- ie: 1, 2, F (final), R (redance)
        /// </summary>
        /// <value>
        /// The name of the wdsf.
        /// </value>
        [NotMapped]
        public string WdsfName
        {
            get
            {
                // Order matters: a redance round is "R" even if its type is final. Competition and
                // its Rounds must be set; rounds without a type are skipped, as in the long names.
                if (IsRedanceRound) return "R";
                if (RoundType != null && RoundType.IsFinal) return "F";
                // Final is decided by IsFinal here, while the long names test RoundType Id 4.
                var hasRedance = Competition.Rounds.Any(r => r.RoundType != null && r.RoundType.Id == 2);
                // If any round of the competition has type Id 2, every round after the first
                // shifts down by one. Number 3 then gives "2", and Number 1 stays "1".
                if (Number > 1 & hasRedance) return $"{Number - 1}";

                return $"{Number}";
            }
        }

        /// <summary>
        ///     Gets the name of the ejudge.
        /// </summary>
        /// <value>
        ///     The name of the ejudge.
        /// </value>
        [NotMapped]
        public string EjudgeName
        {
            get
            {
                // Competition Id 12 and round Id 40 give "12_##_40".
                return Competition != null ? $"{Competition.Id}_##_{Id}" : "unknown";
            }
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// A round of type Id 4 is always "Final". Rounds of type Id 2 count as a redance and
        /// rounds of type Id 3, or a competition FirstRoundType of 3, count as a first round.
        /// Either one shifts later round numbers down by one.
        /// </summary>
        private string GetEnglishRoundName()
        {
            if (RoundType != null && Number == 1)
            {
                return RoundType.Id == 4 ? "Final" : "1. Round";
            }

            if (RoundType != null && RoundType.Id == 4) return "Final";

            var hasRedance = Competition.Rounds.Any(r => r.RoundType != null && r.RoundType.Id == 2);
            var hasFirstRound = Competition.Rounds.Any(r => r.RoundType != null && r.RoundType.Id == 3) || Competition.FirstRoundType == 3;

            if (Number == 2)
            {
                // Number 2 is named "Redance" whenever any round of the competition has type Id 2,
                // whatever this round's own type is.
                if (hasRedance) return "Redance";
                if (hasFirstRound) return "2. First Round";
                return "2. Round";
            }

            // Number 4 gives "3. Round" when a redance or first round exists and "4. Round"
            // otherwise.
            if (hasRedance | hasFirstRound) return $"{Number - 1}. Round";

            return $"{Number}. Round";
        }

        /// <summary>
        /// Number 1 is the first Vorrunde and rounds after that are Zwischenrunden. A redance or
        /// first round takes up Number 2 and shifts the count by one more.
        /// </summary>
        private string GetGermanRoundName()
        {
            if (Number == 1)
            {
                return RoundType.Id == 4 ? "Finale" : "1. Vorrunde";
            }

            if (RoundType.Id == 4) return "Finale";

            // Competition.Rounds must not be null. Rounds without a type are skipped.
            var hasRedance = Competition.Rounds.Any(r => r.RoundType != null && r.RoundType.Id == 2);
            var hasFirstRound = Competition.Rounds.Any(r => r.RoundType != null && r.RoundType.Id == 3) || Competition.FirstRoundType == 3;

            if (Number == 2)
            {
                if (hasRedance) return "Redance";
                if (hasFirstRound) return "2. Vorrunde";
                if (RoundType.Id == 4) return "Finale";

                return "1. Zwischenrunde";
            }

            // Number 4 gives "2. Zwischenrunde" when a redance or first round exists and "3.
            // Zwischenrunde" otherwise.
            if (hasRedance | hasFirstRound) return $"{Number - 2}. Zwischenrunde";
            return $"{Number - 1}. Zwischenrunde";
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        ///     Called when [property changed].
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
