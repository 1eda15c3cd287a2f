/*
 * Moves devices between an available list and a selected list. The add command shifts whatever is
 * in the add-selection list from Devices into SelectedDevices, and the remove command does the
 * reverse. Each command empties its selection list afterwards.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using mobileControl.Model;

namespace mobileControl.ViewModels
{
    public class SelectDevicesViewModel : ViewModelBase
    {
        public SelectDevicesViewModel()
        {
            AddSelectedCommand = new RelayCommand(AddSelected);
            RemoveSelectedCommand = new RelayCommand(RemoveSelected);
            Devices = new ObservableCollection<Device>();
            SelectedDevices = new ObservableCollection<Device>();
            SelectionListAdd = new ObservableCollection<Device>();
            SelectionListRemove = new ObservableCollection<Device>();
        }

        public ObservableCollection<Device> Devices { get; set; }
        private ObservableCollection<Device> selectedDevices;
        public ObservableCollection<Device> SelectedDevices {
            get { return selectedDevices; }
            set {
                selectedDevices = value;
                // Only this collection property raises a change notification when it is replaced;
                // the others don't.
                RaisePropertyChanged(() => SelectedDevices);
            }
        }
        public ObservableCollection<Device> SelectionListAdd { get; set; }
        public ObservableCollection<Device> SelectionListRemove { get; set; }

        public ICommand AddSelectedCommand {get; set;}
        public ICommand RemoveSelectedCommand {get; set;}

        private void AddSelected()
        {
            // Loops over a copy, so the selection list may change during the move without breaking
            // enumeration. There is no duplicate check: a device already selected is added again,
            // and removing one that is absent from Devices is ignored.
            foreach (var d in SelectionListAdd.ToList())
            {
                SelectedDevices.Add(d);
                Devices.Remove(d);
            }
            SelectionListAdd.Clear();
        }

        private void RemoveSelected()
        {
            foreach (var d in SelectionListRemove.ToList())
            {
                SelectedDevices.Remove(d);
                Devices.Add(d);
            }
            SelectionListRemove.Clear();
        }

    }
}
