/*
 * Assigns devices to a set of judges and keeps a pool of devices that none of them holds. One
 * click handler serves several buttons and the device grid and tells them apart by control name.
 * The actions are: assign a run of devices from the selected one, unassign all, assign the
 * selected device to the selected judge, or unassign the selected judge. Each action returns freed
 * devices to the pool and removes the ones taken.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using mobileControl.Model;

namespace mobileControl
{
    /// <summary>
    ///     Interaktionslogik für DeviceAssigning.xaml
    /// </summary>
    public partial class DeviceAssigning
    {
        private readonly ObservableCollection<Judge> _judges;
        private readonly ObservableCollection<Device> devices;

        public DeviceAssigning(ObservableCollection<Judge> judges)
        {
            InitializeComponent();
            _judges = judges;
            ListJudges.ItemsSource = judges;
            devices = new ObservableCollection<Device>();
            foreach (Device d in MainWindow.Context.Devices)
            {
                devices.Add(d);
            }
            foreach (Judge j in judges)
            {
                if (j.Device != null)
                {
                    devices.Remove(j.Device);
                }
            }
            ListDevices.ItemsSource = devices;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var type = "";
            if (sender is Button)
            {
                type = ((Button) sender).Name;
            }
            else if (sender is DataGrid)
            {
                type = ((DataGrid) sender).Name;
            }
            if (type == "ListDevices" || type == "btnAssignFrom")
            {
                if (ListDevices.SelectedItem != null)
                {
                    // Judges, in list order, receive consecutive pool devices starting at the
                    // selected device's position. Example: pool D1, D2, D3 with D2 selected and
                    // judges J1 to J3. J1 gets D2, J2 gets D3, the end of the pool stops the loop,
                    // and J3 keeps its old device.
                    int i = devices.IndexOf((Device) ListDevices.SelectedItem);
                    var removeDevices = new List<Device>();
                    var freedDevices = new List<Device>();
                    foreach (Judge j in _judges)
                    {
                        if (j.Device != null)
                        {
                            freedDevices.Add(j.Device);
                        }
                        // The pool is not changed inside the loop before the break, so the index i
                        // stays valid.
                        j.DeviceId = devices[i].Id;
                        j.Device = devices[i];
                        removeDevices.Add(devices[i]);
                        i++;
                        // Reaching the end of the pool removes the taken devices and stops; the
                        // removal loop below then finds them already gone.
                        if (i == devices.Count)
                        {
                            foreach (Device rd in removeDevices)
                            {
                                devices.Remove(rd);
                            }
                            break;
                        }
                    }
                    foreach (Device rd in removeDevices)
                    {
                        devices.Remove(rd);
                    }
                    // Devices the reassigned judges held before return to the pool only after the
                    // taken ones are removed.
                    foreach (Device fd in freedDevices)
                    {
                        devices.Add(fd);
                    }
                }
            }
            else if (type == "btnUnassignAll")
            {
                // Every judge's device returns to the pool and both device fields are cleared.
                foreach (Judge j in _judges)
                {
                    if (j.Device != null)
                    {
                        devices.Add(j.Device);
                    }
                    j.DeviceId = null;
                    j.Device = null;
                }
            }
            else if (type == "btnAssign")
            {
                if (ListDevices.SelectedItem != null && ListJudges.SelectedItem != null)
                {
                    var judge = (Judge) ListJudges.SelectedItem;
                    var device = (Device) ListDevices.SelectedItem;
                    if (judge.Device != null)
                    {
                        devices.Add(judge.Device);
                    }
                    judge.DeviceId = device.Id;
                    judge.Device = device;
                    devices.Remove(device);
                }
            }
            else if (type == "btnUnsassign")
            {
                if (ListJudges.SelectedItem != null)
                {
                    var judge = (Judge) ListJudges.SelectedItem;
                    if (judge.Device != null)
                    {
                        devices.Add(judge.Device);
                    }
                    judge.DeviceId = null;
                    judge.Device = null;
                }
            }
        }
    }
}
