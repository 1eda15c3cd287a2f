/*
 * A dialog for choosing which devices belong to a competition. The constructor takes the view
 * model from the XAML DataContext and hands it the competition's SelectedDevices. It then lists as
 * available every device in MainWindow.Context that is not already selected. The two selection
 * handlers mirror their lists' current selections into SelectionListAdd and SelectionListRemove.
 */
using System.Windows;
using System.Windows.Controls;
using mobileControl.Model;
using mobileControl.ViewModels;

namespace mobileControl
{
    /// <summary>
    /// Interaction logic for SelectDevices.xaml
    /// </summary>
    public partial class SelectDevices : Window
    {
        private readonly SelectDevicesViewModel viewModel;

        /// <summary>
        /// constructor
        /// </summary>
        public SelectDevices(Competition competition)
        {
            InitializeComponent();
            // The XAML must set a SelectDevicesViewModel as DataContext, otherwise this cast
            // throws.
            viewModel = (SelectDevicesViewModel) DataContext;
            viewModel.SelectedDevices = competition.SelectedDevices;
            // Clearing first means the available list holds only devices not yet selected, rebuilt
            // each time the dialog opens.
            viewModel.Devices.Clear();
            foreach (Device dev in MainWindow.Context.Devices)
            {
                if (!viewModel.SelectedDevices.Contains(dev))
                {
                    viewModel.Devices.Add(dev);
                }
            }
        }

        /// <summary>
        /// Newly selected Device items join SelectionListAdd and deselected ones leave it. The as
        /// cast skips anything that is not a Device.
        /// </summary>
        private void Selector_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            foreach (object newItems in e.AddedItems)
            {
                Device device = newItems as Device;
                if (device != null)
                {
                    viewModel.SelectionListAdd.Add(device);
                }
            }

            foreach (object oldItems in e.RemovedItems)
            {
                Device device = oldItems as Device;
                if (device != null)
                {
                    viewModel.SelectionListAdd.Remove(device);
                }
            }
        }

        /// <summary>
        /// Mirrors the other list's selection into SelectionListRemove in the same way.
        /// </summary>
        private void SelectdDevices_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            foreach (object newItems in e.AddedItems)
            {
                Device device = newItems as Device;
                if (device != null)
                {
                    viewModel.SelectionListRemove.Add(device);
                }
            }

            foreach (object oldItems in e.RemovedItems)
            {
                Device device = oldItems as Device;
                if (device != null)
                {
                    viewModel.SelectionListRemove.Remove(device);
                }
            }
        }

        private void CloseOnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
