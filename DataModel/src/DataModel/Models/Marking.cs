/*
 * Holds a mark that links a participant, round, dance and official, with an integer mark, a lift
 * flag, a Mark20 score, five further values MarkA to MarkE, a help code and a marking component
 * number. Each setter returns early when the value is unchanged and otherwise raises
 * PropertyChanged with the property's name. ScoreWithComponent is computed from Mark20 and
 * MarkingComponent, so those two setters also announce it, letting bound views refresh the
 * combined text. HasError and ScoreWithComponent are not mapped to the database.
 */
using System;
using System.ComponentModel;

namespace DataModel.Models
{
    public class Marking : INotifyPropertyChanged
    {
        private int id;
        private int mark;
        private bool lift;
        private double mark20;
        private int helpCode;
        private int markingComponent;
        private double markA;
        private double markB;
        private double markC;
        private double markD;
        private double markE;
        private DateTime? created;
        private Participant participant;
        private Round round;
        private Dance dance;
        private Official judge;
        private bool hasError;

        public Marking()
        {
        }

        /// <summary>
        /// Sets the four links through their setters, so each would raise PropertyChanged, though
        /// nothing can be subscribed yet; Lift is already false by default, so that assignment
        /// returns early without an event.
        /// </summary>
        public Marking(Participant participant, Round round, Dance dance, Official judge)
        {
            Participant = participant;
            Round = round;
            Dance = dance;
            Judge = judge;
            Lift = false;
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
                OnPropertyChanged("Id");
            }
        }

        public int Mark
        {
            get { return mark; }
            set
            {
                if (mark == value)
                {
                    return;
                }
                mark = value;
                OnPropertyChanged("Mark");
            }
        }

        public bool Lift
        {
            get { return lift; }
            set
            {
                if (lift == value)
                {
                    return;
                }
                lift = value;
                OnPropertyChanged("Lift");
            }
        }

        /// <summary>
        /// Exact double comparison: assigning 7.5 over 7.5 is ignored, but NaN never equals itself,
        /// so assigning NaN again raises both events every time.
        /// </summary>
        public double Mark20
        {
            get { return mark20; }
            set
            {
                if (mark20 == value)
                {
                    return;
                }
                mark20 = value;
                // ScoreWithComponent has no setter or field, so this is how its listeners learn
                // its text changed; the MarkingComponent setter does the same.
                OnPropertyChanged("ScoreWithComponent");
                OnPropertyChanged("Mark20");
            }
        }

        public int HelpCode
        {
            get { return helpCode; }
            set
            {
                if (helpCode == value)
                {
                    return;
                }
                helpCode = value;
                OnPropertyChanged("HelpCode");
            }
        }

        public int MarkingComponent
        {
            get { return markingComponent; }
            set
            {
                if (markingComponent == value)
                {
                    return;
                }
                markingComponent = value;
                OnPropertyChanged("ScoreWithComponent");
                OnPropertyChanged("MarkingComponent");
            }
        }

        public double MarkA
        {
            get { return markA; }
            set
            {
                if (markA == value)
                {
                    return;
                }
                markA = value;
                OnPropertyChanged("MarkA");
            }
        }

        public double MarkB
        {
            get { return markB; }
            set
            {
                if (markB == value)
                {
                    return;
                }
                markB = value;
                OnPropertyChanged("MarkB");
            }
        }

        public double MarkC
        {
            get { return markC; }
            set
            {
                if (markC == value)
                {
                    return;
                }
                markC = value;
                OnPropertyChanged("MarkC");
            }
        }

        public double MarkD
        {
            get { return markD; }
            set
            {
                if (markD == value)
                {
                    return;
                }
                markD = value;
                OnPropertyChanged("MarkD");
            }
        }

        public double MarkE
        {
            get { return markE; }
            set
            {
                if (markE == value)
                {
                    return;
                }
                markE = value;
                OnPropertyChanged("MarkE");
            }
        }


        public DateTime? Created
        {
            get { return created; }
            set
            {
                // Equals on the boxed nullable values treats null against null as no change and
                // null against a date as a change.
                if (Equals(created, value))
                {
                    return;
                }
                created = value;
                OnPropertyChanged("Created");
            }
        }

        public virtual Participant Participant
        {
            get { return participant; }
            set
            {
                if (Equals(participant, value))
                {
                    return;
                }
                participant = value;
                OnPropertyChanged("Participant");
            }
        }

        public virtual Round Round
        {
            get { return round; }
            set
            {
                if (Equals(round, value))
                {
                    return;
                }
                round = value;
                OnPropertyChanged("Round");
            }
        }

        public virtual Dance Dance
        {
            get { return dance; }
            set
            {
                if (Equals(dance, value))
                {
                    return;
                }
                dance = value;
                OnPropertyChanged("Dance");
            }
        }

        public virtual Official Judge
        {
            get { return judge; }
            set
            {
                if (Equals(judge, value))
                {
                    return;
                }
                judge = value;
                OnPropertyChanged("Judge");
            }
        }

        /// <summary>
        /// NotMapped keeps this flag in memory only; Marking does not derive from ModelBaseClass,
        /// so this is unrelated to its HasErrors.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool HasError
        {
            get { return hasError; }
            set
            {
                if (hasError == value)
                {
                    return;
                }
                hasError = value;
                OnPropertyChanged("HasError");
            }
        }

        /// <summary>
        /// Formats Mark20 with one decimal and at least one integer digit, then the label for
        /// MarkingComponent in brackets. Codes 1 to 4 each pick a two-letter label, and any other
        /// value leaves the brackets empty. Example: Mark20 0.5 with component 1 gives "0.5 (TQ)",
        /// and component 0 gives "0.5 ()". The decimal separator follows the current culture.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string ScoreWithComponent
        {
            get
            {
                var s = "";
                switch (MarkingComponent)
                {
                    case 1:
                        s = "TQ";
                        break;
                    case 2:
                        s = "MM";
                        break;
                    case 3:
                        s = "PS";
                        break;
                    case 4:
                        s = "CP";
                        break;
                }
                return string.Format("{0:#0.0} ({1})", Mark20, s);
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual, so a subclass can change how notifications go out; the local copy guards
        /// against a concurrent unsubscribe between check and call.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
