using System.Linq;
using System.Windows;
using mobileControl.Model;
using mobileControl.XDServer;

namespace mobileControl
{
    /// <summary>
    ///     Interaction logic for CompetitionWindow.xaml: one competition's judges and the dialogs
    ///     that command their devices.
    /// </summary>
    public partial class CompetitionWindow
    {
        public CompetitionWindow(Competition competition)
        {
            InitializeComponent();
            Competition = competition;
            DataContext = competition;
            MainWindow.Context.Windows[competition.Id] = this;
            Closed += (sender, e) =>
            {
                CompetitionWindow window;
                MainWindow.Context.Windows.TryRemove(competition.Id, out window);
            };
        }

        public Competition Competition { get; }

        public int CompetitionId
        {
            get { return Competition.Id; }
        }

        /// <summary>
        /// Gives the judge with the PIN the device and returns the judge's data, or null for an
        /// unknown PIN. Called on the HTTP server's threads.
        /// </summary>
        public string GetDataForJudgePin(string pin, string device)
        {
            return Dispatcher.Invoke(() =>
            {
                var judge = Competition.Judges.FirstOrDefault(j => j.Pin == pin);
                if (judge == null)
                {
                    return null;
                }

                judge.DeviceId = device;
                judge.Device = MainWindow.Context.Devices.FirstOrDefault(d => d.Id == device);
                return CommunicationHandler.GetDataForJudge(Competition, judge);
            });
        }

        /// <summary>
        /// Blank marks for every couple of the competition, as the program holds no marks. Called on
        /// the HTTP server's threads.
        /// </summary>
        public string GetMarkingsForJudge(string pin)
        {
            return Dispatcher.Invoke(() => CommunicationHandler.GetMarksForJudge(Competition));
        }

        private void btnAddCouple_Click(object sender, RoutedEventArgs e)
        {
            new AddMoveCouple(Competition, true) { Owner = this }.ShowDialog();
        }

        private void btnMoveCouple_Click(object sender, RoutedEventArgs e)
        {
            new AddMoveCouple(Competition, false) { Owner = this }.ShowDialog();
        }

        private void btnRemoveCouple_Click(object sender, RoutedEventArgs e)
        {
            new RemoveCouple(Competition) { Owner = this }.ShowDialog();
        }

        private void btnMoveJudges_Click(object sender, RoutedEventArgs e)
        {
            new MoveJudge(Competition, null) { Owner = this }.ShowDialog();
        }

        private void btnJudgeData_Click(object sender, RoutedEventArgs e)
        {
            var judge = ListJudges.SelectedItem as Judge;
            if (judge != null)
            {
                new ChangeJudgeData(judge, Competition) { Owner = this }.ShowDialog();
            }
        }

        private void btnAssignDevices_Click(object sender, RoutedEventArgs e)
        {
            new DeviceAssigning(Competition.Judges) { Owner = this }.ShowDialog();
        }

        private void btnSelectDevices_Click(object sender, RoutedEventArgs e)
        {
            new SelectDevices(Competition) { Owner = this }.ShowDialog();
        }

        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
            new SettingsCompetition(Competition) { Owner = this }.ShowDialog();
        }
    }
}
