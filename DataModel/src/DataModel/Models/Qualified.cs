namespace DataModel.Models
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// One couple's result in one round. Setters raise PropertyChanged only when the value really
    /// changes, so bound views are not refreshed by repeated assignments of the same value.
    /// </summary>
    public class Qualified : INotifyPropertyChanged
    {
        private int id;
        private int sum;
        private double points;
        private int? placeFrom;
        private int? placeTo;
        private bool qualifiedNextRound;
        private Participant participant;
        private Round round;
        private Dictionary<int, double> pointsPerDance;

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
                OnPropertyChanged("Id");
            }
        }

        /// <summary>
        ///     Gets or sets the sum.
        /// </summary>
        /// <value>
        ///     The sum.
        /// </value>
        public int Sum
        {
            get
            {
                return sum;
            }

            set
            {
                if (sum == value) return;
                sum = value;
                OnPropertyChanged("Sum");
            }
        }

        /// <summary>
        ///     Gets or sets the points.
        /// </summary>
        /// <value>
        ///     The points.
        /// </value>
        public double Points
        {
            get
            {
                return points;
            }

            set
            {
                if (points == value) return;
                points = value;
                OnPropertyChanged("Points");
            }
        }

        /// <summary>
        ///     Gets or sets the place from.
        /// </summary>
        /// <value>
        ///     The place from.
        /// </value>
        public int? PlaceFrom
        {
            get
            {
                return placeFrom;
            }

            set
            {
                if (Nullable.Equals(placeFrom, value)) return;
                placeFrom = value;
                // Place is built from PlaceFrom and PlaceTo and has no setter of its own, so a
                // change here must also be raised as "Place" or bound place text goes stale.
                OnPropertyChanged("Place");
                OnPropertyChanged("PlaceFrom");
            }
        }

        /// <summary>
        ///     Gets or sets the place to.
        /// </summary>
        /// <value>
        ///     The place to.
        /// </value>
        public int? PlaceTo
        {
            get
            {
                return placeTo;
            }

            set
            {
                if (Nullable.Equals(placeTo, value)) return;
                placeTo = value;
                // Raises "Place" for the same reason as PlaceFrom, because Place reads both ends
                // of the range.
                OnPropertyChanged("Place");
                OnPropertyChanged("PlaceTo");
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether [qualified next round].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [qualified next round]; otherwise, <c>false</c>.
        /// </value>
        public bool QualifiedNextRound
        {
            get
            {
                return qualifiedNextRound;
            }

            set
            {
                if (qualifiedNextRound == value) return;
                qualifiedNextRound = value;
                OnPropertyChanged("QualifiedNextRound");
            }
        }

        /// <summary>
        ///     Gets or sets the participant.
        /// </summary>
        /// <value>
        ///     The participant.
        /// </value>
        public virtual Participant Participant
        {
            get
            {
                return participant;
            }

            set
            {
                if (Equals(participant, value)) return;
                participant = value;
                OnPropertyChanged("Participant");
            }
        }

        /// <summary>
        ///     Gets or sets the round.
        /// </summary>
        /// <value>
        ///     The round.
        /// </value>
        public virtual Round Round
        {
            get
            {
                return round;
            }

            set
            {
                if (Equals(round, value)) return;
                round = value;
                OnPropertyChanged("Round");
            }
        }


        /// <summary>
        /// Computed for display only; Entity Framework does not store it.
        /// </summary>
        [NotMapped]
        public string Place
        {
            get
            {
                // PlaceFrom 3 and PlaceTo 3 give "3.", 3 and 5 give "3. - 5.". Two nulls compare
                // equal and give ".", and a single null leaves one side empty, as in "4. - .".
                return PlaceFrom == PlaceTo ? $"{PlaceFrom}." : $"{PlaceFrom}. - {PlaceTo}.";
            }
        }

        /// <summary>
        /// Not stored by Entity Framework, so it holds only what was set in memory.
        /// </summary>
        [NotMapped]
        public Dictionary<int, double> PointsPerDance
        {
            get
            {
                return pointsPerDance;
            }
            set
            {
                // Dictionary uses reference equality here, so assigning the same instance after
                // changing its entries raises nothing. Changes made inside the dictionary are
                // never reported.
                if (Equals(pointsPerDance, value)) return;
                pointsPerDance = value;
                OnPropertyChanged("PointsPerDance");
            }
        }

        #region INotifyPropertyChanged

        /// <summary>
        ///     Occurs when a property value changes.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///     Called when [property changed].
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null and nothing is raised.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion


    }
}
