using GalaSoft.MvvmLight;

namespace mobileControl.Model
{
    /// <summary>
    /// A judge's device that logged on through the auto-configuration.
    /// </summary>
    public class Device : ObservableObject
    {
        private string id;
        private string address;

        /// <summary>
        /// The eJS name the auto-configuration gave the device, as in eJS130.
        /// </summary>
        public string Id
        {
            get { return id; }
            set { Set(ref id, value); }
        }

        /// <summary>
        /// The address the device last logged on from.
        /// </summary>
        public string Address
        {
            get { return address; }
            set { Set(ref address, value); }
        }

        public override string ToString()
        {
            return Id;
        }
    }
}
