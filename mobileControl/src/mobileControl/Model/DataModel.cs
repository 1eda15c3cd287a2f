using System.Collections.Concurrent;
using System.Collections.ObjectModel;

namespace mobileControl.Model
{
    /// <summary>
    /// What the program holds while it runs: the devices that logged on and the open competitions.
    /// </summary>
    public class DataModel
    {
        public ObservableCollection<Device> Devices { get; } = new ObservableCollection<Device>();

        /// <summary>
        /// The open competition windows by competition id; the HTTP server reads them on its own
        /// threads.
        /// </summary>
        public ConcurrentDictionary<int, CompetitionWindow> Windows { get; } = new ConcurrentDictionary<int, CompetitionWindow>();
    }
}
