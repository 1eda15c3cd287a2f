/*
 * Edits one judge of a competition. The window binds to the judge and offers a pool of devices
 * that no judge of the competition holds yet. Assigning or removing a device moves devices between
 * the judge and that pool. The other buttons send clear, data-and-start or move-judge requests for
 * the judge's device.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using mobileControl.Model;
using mobileControl.XDServer;

namespace mobileControl
{
    /// <summary>
    ///     Interaktionslogik für ChangeJudgeData.xaml
    /// </summary>
    public partial class ChangeJudgeData
    {
        private readonly Competition competition;
        private readonly ObservableCollection<Device> devices;
        private readonly Judge judge;

        public ChangeJudgeData(Judge judge, Competition competition)
        {
            InitializeComponent();
            try
            {
                this.judge = judge;
                this.competition = competition;
                DataContext = judge;

                // The pool starts as every known device, minus those already assigned to any judge
                // of this competition, this judge included.
                devices = new ObservableCollection<Device>();
                foreach (Device d in MainWindow.Context.Devices)
                {
                    devices.Add(d);
                }
                foreach (Judge j in competition.Judges)
                {
                    if (j.Device != null)
                    {
                        devices.Remove(j.Device);
                    }
                }
                ListDevices.ItemsSource = devices;
            }
            catch (Exception ex)
            {
                // A failure while building the pool is only shown in a message box; the window
                // still opens.
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void btnAssignNew_Click(object sender, RoutedEventArgs e)
        {
            if (ListDevices.SelectedItem == null)
                return;
            // The judge's previous device goes back to the pool before the new one is taken out,
            // so switching devices loses none.
            if (judge.Device != null)
                devices.Add(judge.Device);
            judge.Device = (Device) ListDevices.SelectedItem;
            judge.DeviceId = judge.Device.Id;
            devices.Remove(judge.Device);
        }

        private void btnClearDevice_Click(object sender, RoutedEventArgs e)
        {
            CommunicationHandler.ClearDevice(judge.DeviceId, competition.Id);
        }

        private void btnSendData_Click(object sender, RoutedEventArgs e)
        {
            // The data is sent before the start command for the judge's device.
            CommunicationHandler.SendData(competition, judge, false);
            CommunicationHandler.SendStart(judge.DeviceId, competition.Id);
        }

        private void bntMoveJudge_Click(object sender, RoutedEventArgs e)
        {
            var moveWindow = new MoveJudge(competition, judge);
            moveWindow.ShowDialog();
        }


        private void bntClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }


        private void BtnDeleteAssign_OnClick(object sender, RoutedEventArgs e)
        {
            if (judge.Device != null) 
                devices.Add(judge.Device);
            // Clears both the id and the object, so the judge is left without any device.
            judge.DeviceId = null;
            judge.Device = null;
        }
    }
}
