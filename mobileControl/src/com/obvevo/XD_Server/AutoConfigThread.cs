/*
 * Runs a background UDP listener that gives devices announcing themselves on the local network an
 * identifier of the form eJS plus a number. The constructor parses the accepted access-point names
 * and loads the persisted key=value device map from the config file. Only then does it start the
 * thread, so Run sees the stored assignments. For each packet from an accepted access point, Run
 * looks up or allocates an identifier under a lock on the device map and saves new ones. It then
 * replies to the sender with the identifier and HTTP port and reports the logon through the
 * callback. A failure while handling a packet is logged and the loop keeps listening.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using mobileControl;

namespace com.obvevo.XD_Server
{
    // Autoconfig Thread
    internal class AutoConfigThread
    {
        /// <summary>
        /// Holds lowercased access-point names; a "*" entry accepts packets from any access point.
        /// </summary>
        private readonly List<string> _accessPoints = new List<string>();
        private readonly string _autoconfigfile;
        /// <summary>
        /// Maps the device key sent in a packet to its identifier. LoadDeviceList fills it before
        /// the thread starts; after that, Run changes it only while holding a lock on this
        /// dictionary.
        /// </summary>
        private readonly Dictionary<string, string> _deviceList;
        private readonly int _firstDevice = 130;
        private readonly int _localPort;
        private readonly Action<string> loggingAction;
        private readonly Action<string, IPAddress> onLoginAction;
        private readonly Thread _thread;
        private int _currentDevice;

        /// <summary>
        /// Takes the port, device file and data path from application settings and numbers devices
        /// from 130.
        /// </summary>
        public AutoConfigThread(string accessPoints, Action<string, IPAddress> onLoginAction, Action<string> loggingAction)
            : this(
                mobileControlSettings.Default.XdServerConfigPort,
                mobileControlSettings.Default.XdServerDevicesFile, 130, accessPoints,
                mobileControlSettings.Default.DataPath, onLoginAction, loggingAction) { }

        public AutoConfigThread(
            int localPort,
            string configFile,
            int firstDevice,
            string accessPoints,
            string dataPath,
            Action<string, IPAddress> onLoginAction,
            Action<string> loggingAction)
        {
            _localPort = localPort;
            _autoconfigfile = configFile;
            _firstDevice = firstDevice;
            this.onLoginAction = onLoginAction;
            this.loggingAction = loggingAction;

            // Example: " AP1, ap2" becomes "ap1" and "ap2". Run lowercases the incoming name too,
            // so matching ignores case and surrounding spaces.
            foreach (var ap in accessPoints.Split(new[] {','}))
            {
                _accessPoints.Add(ap.Trim().ToLower());
            }

            _deviceList = new Dictionary<string, string>();
            _currentDevice = _firstDevice;

            // Marked as background so it does not keep the process alive on exit.
            _thread = new Thread(Run) {IsBackground = true};

            // Loaded before Start so the listener never works on a partly filled map.
            LoadDeviceList();
            _thread.Start();
        }

        private void LoadDeviceList()
        {
            if (!File.Exists(_autoconfigfile))
            {
                loggingAction.Invoke("No devices.txt found for Auto Config Thread");
                return;
            }

            var file = new StreamReader(_autoconfigfile);
            while (!file.EndOfStream)
            {
                var l = file.ReadLine();
                if (l != null)
                {
                    // Lines without exactly one '=' are skipped. A key repeated in the file makes
                    // Dictionary.Add throw out of the constructor.
                    var dat = l.Split(new[] {'='});
                    if (dat.Length == 2)
                    {
                        _deviceList.Add(dat[0], dat[1]);
                        int i;
                        // Example: the value eJS135 has its prefix stripped and parses as 135.
                        // This raises _currentDevice to 136 if it was at most 135.
                        if (int.TryParse(dat[1].StartsWith("eJS") ? dat[1].Substring(3) : dat[1], out i))
                            if (_currentDevice <= i)
                                _currentDevice = i + 1;
                    }
                }
            }
            file.Close();
        }

        private void SaveDeviceList()
        {
            lock (_deviceList)
            {
                // Rewrites the whole file with one key=value line per entry, the format
                // LoadDeviceList reads back.
                var file = new StreamWriter(_autoconfigfile);
                foreach (var k in _deviceList.Keys)
                {
                    file.WriteLine(k + "=" + _deviceList[k]);
                }
                file.Close();
            }
        }

        /// <summary>
        /// Returns the lowest eJS identifier not yet used, counting up from _firstDevice, so gaps
        /// are reused: with eJS130 and eJS132 taken, it returns eJS131.
        /// </summary>
        private string FindNextId()
        {
            var i = _firstDevice;
            while (true)
            {
                var d = string.Format("eJS{0}", i);
                if (!_deviceList.ContainsValue(d))
                {
                    return d;
                }
                i++;
            }
        }

        private void Run()
        {
            // Listens on IPv4 with broadcast enabled. Each Receive overwrites the endpoint with
            // the sender's address and port.
            var udpClient = new UdpClient(_localPort, AddressFamily.InterNetwork) {EnableBroadcast = true};
            var remoteIPEndPoint = new IPEndPoint(0, 0);

            while (true)
            {
                try
                {
                    var receiveBytes = udpClient.Receive(ref remoteIPEndPoint);
                    // Packets are UTF-16 text in the form accessPoint;deviceKey. A packet without
                    // ';' makes split[1] throw, and the catch below logs it.
                    var returnData = Encoding.Unicode.GetString(receiveBytes, 0, receiveBytes.Length);
                    loggingAction.Invoke(string.Format("Packet von: {0}: {1}", remoteIPEndPoint, returnData));
                    var split = returnData.Split(new[] {';'});
                    if (_accessPoints.Contains(split[0].ToLower()) || _accessPoints.Contains("*"))
                    {
                        if (_accessPoints.Contains("*"))
                        {
                            loggingAction.Invoke("* => Accept any Access Points");
                        }

                        // Lookup, allocation and saving happen under one lock. SaveDeviceList
                        // takes the same lock again, which Monitor allows on the same thread.
                        lock (_deviceList)
                        {
                            string dev_uid;
                            if (_deviceList.ContainsKey(split[1]))
                            {
                                dev_uid = _deviceList[split[1]];
                            }
                            else
                            {
                                dev_uid = FindNextId();
                                _deviceList.Add(split[1], dev_uid);
                                SaveDeviceList();
                            }

                            SendConfig(remoteIPEndPoint, dev_uid, mobileControlSettings.Default.NancyPort);

                            OnDeviceLogon(dev_uid, remoteIPEndPoint.Address);
                        }
                    }
                }
                catch (Exception ex)
                {
                    loggingAction.Invoke(ex.Message);
                    loggingAction.Invoke("Error sending config" + ex.Message);
                }
            }
        }

        private void OnDeviceLogon(string deviceName, IPAddress ipAddress)
        {
            if (onLoginAction != null)
            {
                onLoginAction.Invoke(deviceName, ipAddress);
            }
        }

        /// <summary>
        /// Replies with UTF-16 text device;httpPort; for example, eJS130 and port 80 give
        /// "eJS130;80". It is sent to the sender's address on port 9095, whatever port the packet
        /// came from, so the log line shows 9095; the next Receive overwrites that port.
        /// </summary>
        private void SendConfig(IPEndPoint remoteIPEndPoint, string device, int httpPort)
        {
            using (var client = new UdpClient())
            {
                byte[] sendbuf = new UnicodeEncoding().GetBytes(string.Format("{0};{1}", device, httpPort));
                remoteIPEndPoint.Port = 9095;
                client.Send(sendbuf, sendbuf.Length, remoteIPEndPoint);
            }

            loggingAction.Invoke(string.Format("Paket gesendet an: {0}: {1}", remoteIPEndPoint, device));
        }
    }
}
