/*
 * Dialog for editing officials whose closing asks for confirmation when its view model reports
 * changed data.
 */
using System.ComponentModel;
using System.Windows;
using mobileControl.ViewModels;

namespace mobileControl
{
    /// <summary>
    ///     Interaction logic for EditJudgesDialog.xaml
    /// </summary>
    public partial class EditJudgesDialog
    {
        private readonly EditOfficalsViewModel viewModel;

        public EditJudgesDialog()
        {
            InitializeComponent();
            // The view model is the DataContext, which is read only after InitializeComponent has
            // run.
            viewModel = (EditOfficalsViewModel) DataContext;
        }

        private void EditJudgesDialog_OnClosing(object sender, CancelEventArgs e)
        {
            // Closing proceeds unless the data changed and the user answers No; that answer
            // cancels the close.
            if (!viewModel.DataChanged ||
                MessageBox.Show("Data has changed, close anyway?", "Data Changed", MessageBoxButton.YesNo,
                                MessageBoxImage.Question) != MessageBoxResult.No)
                return;
            e.Cancel = true;
        }
    }
}
