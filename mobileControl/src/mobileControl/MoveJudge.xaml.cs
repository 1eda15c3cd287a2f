/*
 * A dialog that sends a move command to a dance the user picks, either for one judge or, when no
 * judge is given, for all judges of the competition. The constructor fills the dance list so that
 * each entry's selected value is the dance's SortOrder. The OK handler casts that value to int and
 * passes it to CommunicationHandler, always with 1 as the last argument. Cancel closes without
 * sending anything.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using mobileControl.Helper;
using mobileControl.Model;
using mobileControl.XDServer;

namespace mobileControl
{
    /// <summary>
    /// Interaktionslogik für MoveJudge.xaml
    /// </summary>
    public partial class MoveJudge : Window
    {
        private readonly Competition _competition;
        private readonly Judge _judge;

        public MoveJudge(Competition competition, Judge judge)
        {
            int nHeats = 0;
            InitializeComponent();
            _judge = judge;
            _competition = competition;
            ListDance.ItemsSource = competition.Dances;
            ListDance.DisplayMemberPath = "Name";
            // SelectedValue therefore yields the dance's SortOrder, which btnOk_Click casts to
            // int.
            ListDance.SelectedValuePath = "SortOrder";
            // A null judge stands for all judges, and the title then keeps its XAML value.
            if (judge != null)
            {
                Title = "Move Judge " + judge.NiceName;
            }

            if (competition.HeatStrings.Count > 0)
            {
                // One less than the number of parts from the first heat string, so four parts give
                // 3 heats. With no heat strings it stays 0.
                nHeats = TpsHelper.TPSSplitter(competition.HeatStrings[0]).Count() - 1;
            }

            if (nHeats > 0)
            {
                List<string> list = new List<string>();
                for (int index = 1; index <= nHeats; ++index)
                {
                    list.Add($"{index}. Heat");
                }
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // An index of -1 means no dance is selected, so SelectedValue would be null and the
            // int cast would throw. Returning here keeps the dialog open.
            if (ListDance.SelectedIndex == -1)
            {
                MessageBox.Show("Please select a dance!", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            if (_judge == null)
            {
                CommunicationHandler.MoveJudges(_competition, (int)ListDance.SelectedValue, 1);
            }
            else
            {
                CommunicationHandler.MoveJudge(_judge.DeviceId, _competition.Id, (int)ListDance.SelectedValue, 1);
            }

            Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
