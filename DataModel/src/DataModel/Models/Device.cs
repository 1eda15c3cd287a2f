/*
 * Tracks one connected device as a bindable entity: its state, battery, connectivity, timestamp
 * and current position in a round. Setters raise PropertyChanged only when the value really
 * changes. DeviceState, Heat, Dance and Marks also announce DeviceStateString, a localized status
 * line built from those four. Round and Dance live in memory only and are not stored with the
 * device row.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using mobileControl.Model;
using Scrutinus.Localization;

namespace DataModel.Models
{
    public class Device: INotifyPropertyChanged
    {
        #region fields

        /// <summary>
        /// Backing fields for the properties below. The competitionLoadedString field is exposed as
        /// CompetitionLoaded.
        /// </summary>
        private int id;
        private string deviceId;
        private  DeviceStates deviceState;
        private int competitionState;
        private string competitionId;
        private Round round;
        private int batteryLevel;
        private bool isCharging;
        private bool isOnline;
        private string competitionLoadedString;
        private DateTime timestamp;
        private int heat;
        private Dance dance;
        private int marks;

        #endregion

        public int Id
        {
            get { return id; }
            set
            {
                if (id != value)
                {
                    id = value;
                    OnPropertyChanged("Id");
                }
            }
        }





        public string DeviceId
        {
            get { return deviceId; }
            set
            {
                if (!string.Equals(deviceId, value, StringComparison.Ordinal))
                {
                    deviceId = value;
                    OnPropertyChanged("DeviceId");
                }
            }
        }



        public DeviceStates DeviceState
        {
            get { return deviceState; }
            set
            {
                // The state decides which branch DeviceStateString takes, so a state change also
                // announces that string.
                if (deviceState != value)
                {
                    deviceState = value;
                    OnPropertyChanged("DeviceStateString");
                    OnPropertyChanged("DeviceState");
                }
            }
        }

        public int CompetitionState
        {
            get { return competitionState; }
            set
            {
                // CompetitionState is a plain int. It does not feed DeviceStateString, so it
                // announces only itself.
                if (competitionState != value)
                {
                    competitionState = value;
                    OnPropertyChanged("CompetitionState");
                }
            }
        }




        public string CompetitionId
        {
            get { return competitionId; }
            set
            {
                if (!string.Equals(competitionId, value, StringComparison.Ordinal))
                {
                    competitionId = value;
                    OnPropertyChanged("CompetitionId");
                }
            }
        }



        /// <summary>
        /// NotMapped, so an instance loaded from the database starts with Round null until code
        /// sets it.
        /// </summary>
        [NotMapped]
        public Round Round
        {
            get { return round; }
            set
            {
                // The static object.Equals is used, so whether two rounds count as equal depends
                // on how Round defines equality.
                if (!Equals(round, value))
                {
                    round = value;
                    OnPropertyChanged("Round");
                }
            }
        }


        public int BatteryLevel
        {
            get { return batteryLevel; }
            set
            {
                // No range is checked: any int is stored and announced.
                if (batteryLevel != value)
                {
                    batteryLevel = value;
                    OnPropertyChanged("BatteryLevel");
                }
            }
        }

        public bool IsCharging
        {
            get { return isCharging; }
            set
            {
                if (isCharging != value)
                {
                    isCharging = value;
                    OnPropertyChanged("IsCharging");
                }
            }
        }

        public bool IsOnline
        {
            get { return isOnline; }
            set
            {
                if (isOnline != value)
                {
                    isOnline = value;
                    OnPropertyChanged("IsOnline");
                }
            }
        }



        public string CompetitionLoaded
        {
            get { return competitionLoadedString; }
            set
            {
                if (!string.Equals(competitionLoadedString, value, StringComparison.Ordinal))
                {
                    competitionLoadedString = value;
                    OnPropertyChanged("CompetitionLoaded");
                }
            }
        }

        public DateTime TimeStamp
        {
            get { return timestamp; }
            set
            {
                // DateTime.Equals compares ticks only. The same instant with a different Kind
                // counts as unchanged.
                if (!timestamp.Equals(value))
                {
                    timestamp = value;
                    OnPropertyChanged("TimeStamp");
                }
            }
        }


        public int Heat
        {
            get { return heat; }
            set
            {
                // Heat, Dance and Marks are all arguments of the marking status text, so each also
                // announces DeviceStateString.
                if (heat != value)
                {
                    heat = value;
                    OnPropertyChanged("DeviceStateString");
                    OnPropertyChanged("Heat");
                }
            }
        }







        /// <summary>
        /// NotMapped like Round, so the current dance is never stored and is null after loading.
        /// </summary>
        [NotMapped]
        public Dance Dance
        {
            get { return dance; }
            set
            {
                if (!Equals(dance, value))
                {
                    dance = value;
                    OnPropertyChanged("DeviceStateString");
                    OnPropertyChanged("Dance");
                }
            }
        }

        public int Marks
        {
            get { return marks; }
            set
            {
                if (marks != value)
                {
                    marks = value;
                    OnPropertyChanged("DeviceStateString");
                    OnPropertyChanged("Marks");
                }
            }
        }


        [NotMapped]
        public string DeviceStateString
        {
            get
            {
                // Only the two marking states use the formatted template. Its arguments are the
                // dance name (or " - " when no dance is set) at {0}, Heat at {1} and Marks at {2}.
                // For example, Heat 3 and Marks 12 with no dance passes " - ", 3, 12.
                if (DeviceState == DeviceStates.MarkingQualification ||
                    DeviceState == DeviceStates.MarkingFinal)
                {
                    return string.Format( LocalizationService.Resolve<string>(() => DataModel.Localization.Text.DeviceStateString),( Dance != null ? Dance.DanceName : " - " ), Heat,Marks );
                }

                // Every other state resolves a key built from the enum member name: a state named
                // X looks up "DataModel:Text:DeviceStates_X". Renaming an enum member therefore
                // changes which text is found.
                return LocalizationService.Resolve("DataModel:Text:DeviceStates_" + DeviceState.ToString());
            }
        }
    
        #region INotifyPropertyChanged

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
