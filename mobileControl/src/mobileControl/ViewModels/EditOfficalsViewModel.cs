using GalaSoft.MvvmLight;

namespace mobileControl.ViewModels
{
    public class EditOfficalsViewModel : ViewModelBase
    {
        private bool dataChanged;

        /// <summary>
        /// Whether the judges were edited since the dialog opened.
        /// </summary>
        public bool DataChanged
        {
            get { return dataChanged; }
            set { Set(ref dataChanged, value); }
        }
    }
}
