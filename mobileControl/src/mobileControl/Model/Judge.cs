using GalaSoft.MvvmLight;

namespace mobileControl.Model
{
    /// <summary>
    /// A judge of a competition as the competition file gives it, with the device it marks on.
    /// </summary>
    public class Judge : ObservableObject
    {
        private string deviceId;
        private Device device;

        /// <summary>
        /// The PIN the judge logs on to a device with.
        /// </summary>
        public string Pin { get; set; }

        public string Sign { get; set; }

        public string Firstname { get; set; }

        public string Lastname { get; set; }

        public string Club { get; set; }

        /// <summary>
        /// The device's menu language, as in the competition data.
        /// </summary>
        public string Language { get; set; }

        public string Flags { get; set; }

        public string NiceName
        {
            get { return Firstname + " " + Lastname; }
        }

        public string DeviceId
        {
            get { return deviceId; }
            set { Set(ref deviceId, value); }
        }

        public Device Device
        {
            get { return device; }
            set { Set(ref device, value); }
        }
    }
}
