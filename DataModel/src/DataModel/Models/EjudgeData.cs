/*
 * Links an official (Judge) with a device identifier and a round, together with signature points,
 * an integer of flags and a language string. Every setter compares the new value with the stored
 * one and returns early when they are equal. As a result, PropertyChanged fires only on a real
 * change and carries the property's name as a string literal. Device is kept out of database
 * mapping while the other properties map normally. SignatureCoordinates starts as an empty list so
 * callers can add points without a null check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace DataModel.Models
{
    public class EjudgeData : INotifyPropertyChanged
    {
        private int id;
        private Official judge;
        private string deviceId;
        private Round round;
        private ICollection<Coordinate> signatureCoordinates;
        private Device device;
        private int flags;
        private string defaultLanguage;

        public EjudgeData()
        {
            // Starting with an empty list means SignatureCoordinates is non-null for any object
            // built here; the assignment runs the setter, but no handler can be attached yet, so
            // no one is notified.
            SignatureCoordinates = new List<Coordinate>();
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

        /// <summary>
        /// Virtual so a derived proxy class can override it; Equals on Official, as shown, is
        /// reference equality, so assigning a different instance holding the same data still raises
        /// Judge.
        /// </summary>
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

        public string DeviceId
        {
            get { return deviceId; }
            set
            {
                // Ordinal comparison means values differing only by case count as a change, e.g.
                // "abc" to "ABC" raises DeviceId.
                if (string.Equals(deviceId, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                deviceId = value;
                OnPropertyChanged("DeviceId");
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

        public virtual ICollection<Coordinate> SignatureCoordinates
        {
            get { return signatureCoordinates; }
            set
            {
                // Only replacing the collection instance is detected; adding or removing points on
                // the existing collection raises nothing here.
                if (Equals(signatureCoordinates, value))
                {
                    return;
                }
                signatureCoordinates = value;
                OnPropertyChanged("SignatureCoordinates");
            }
        }

        /// <summary>
        /// NotMapped keeps the Device object in memory only, beside the mapped DeviceId string.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public Device Device
        {
            get { return device; }
            set
            {
                if (Equals(device, value))
                {
                    return;
                }
                device = value;
                OnPropertyChanged("Device");
            }
        }

        public int Flags
        {
            get { return flags; }
            set
            {
                if (flags == value)
                {
                    return;
                }
                flags = value;
                OnPropertyChanged("Flags");
            }
        }


        public string DefaultLanguage
        {
            get { return defaultLanguage; }
            set
            {
                if (string.Equals(defaultLanguage, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                defaultLanguage = value;
                OnPropertyChanged("DefaultLanguage");
            }
        }

        /// <summary>
        /// The attribute targets the event's backing field so subscribers are not pulled into
        /// serialization with the object.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying to a local first means a handler removed on another thread between the null
            // check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
