/*
 * A dialog that edits a competition's mark settings through data binding, with the competition
 * itself as DataContext. Because edits land on the competition, the constructor first saves
 * MarksFrom, MarksTo and MarksStrict. OK sends the competition's configuration to the devices, and
 * Cancel writes the saved values back.
 */
using System.Windows;
using mobileControl.Model;
using mobileControl.XDServer;

namespace mobileControl
{
    /// <summary>
    /// Interaction logic for SettingsCompetition.xaml
    /// </summary>
    public partial class SettingsCompetition : Window
    {
        /// <summary>
        /// competition data
        /// </summary>
        private readonly Competition _competition;

        /// <summary>
        /// from 
        /// </summary>
        private readonly int oldFrom;

        /// <summary>
        /// strict
        /// </summary>
        private readonly bool oldStrict;

        /// <summary>
        /// until
        /// </summary>
        private readonly int oldUntil;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="competition">competition ref</param>
        public SettingsCompetition(Competition competition)
        {
            InitializeComponent();
            // These saved values are the only state Cancel can restore.
            oldFrom = competition.MarksFrom;
            oldUntil = competition.MarksTo;
            oldStrict = competition.MarksStrict;

            _competition = competition;
            DataContext = competition;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Sends whatever values the competition holds now and restores nothing.
            CommunicationHandler.SendConfig(_competition);
            Close();
        }

        private void bntCancel_Click(object sender, RoutedEventArgs e)
        {
            // Only these three properties are reset, so any other property changed through the
            // bindings keeps its new value.
            _competition.MarksFrom = oldFrom;
            _competition.MarksTo = oldUntil;
            _competition.MarksStrict = oldStrict;
            Close();
        }
    }
}
