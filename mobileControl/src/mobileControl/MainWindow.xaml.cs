using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using com.obvevo.XD_Server;
using mobileControl.Model;
using mobileControl.Nancy;

namespace mobileControl
{
    /// <summary>
    ///     Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        private NancyHttpServer server;

        public MainWindow()
        {
            InitializeComponent();
            Context = new DataModel();
            ListDevices.ItemsSource = Context.Devices;
        }

        public static DataModel Context { get; private set; }

        /// <summary>
        /// Opens a window for each competition file "id.txt" in the data folder, then starts the
        /// device auto-configuration and the devices' HTTP server.
        /// </summary>
        private void MainWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            foreach (var file in Directory.GetFiles(mobileControlSettings.Default.DataPath, "*.txt"))
            {
                int id;
                if (int.TryParse(Path.GetFileNameWithoutExtension(file), out id))
                {
                    new CompetitionWindow(Competition.Load(file)).Show();
                }
            }

            new AutoConfigThread("*", OnDeviceLogon, Console.WriteLine);

            server = new NancyHttpServer(NancyHttpServer.GetUriList(mobileControlSettings.Default.NancyPort), Context,
                                         new JudgeUserManager(Context), CultureInfo.CurrentCulture);
            server.StartHost();
        }

        /// <summary>
        /// Called on the auto-configuration's thread: adds a new device and links it to the judges of
        /// the open competitions that name it, or updates the address of a known one.
        /// </summary>
        private void OnDeviceLogon(string deviceName, IPAddress address)
        {
            Dispatcher.Invoke(() =>
            {
                var device = Context.Devices.FirstOrDefault(d => d.Id == deviceName);
                if (device == null)
                {
                    device = new Device { Id = deviceName, Address = address.ToString() };
                    Context.Devices.Add(device);
                    foreach (var judge in Context.Windows.Values.SelectMany(w => w.Competition.Judges).Where(j => j.DeviceId == deviceName))
                    {
                        judge.Device = device;
                    }
                }
                else
                {
                    device.Address = address.ToString();
                }
            });
        }

        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
            new Settings { Owner = this }.ShowDialog();
        }

        private void btnEditJudges_Click(object sender, RoutedEventArgs e)
        {
            new EditJudgesDialog { Owner = this }.ShowDialog();
        }

        private void MainWindow_OnClosing(object sender, CancelEventArgs e)
        {
            if (server != null && server.IsRunning)
            {
                server.StopHost();
            }
        }
    }
}
