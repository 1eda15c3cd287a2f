/*
 * Assigns device names to devices that announce themselves by UDP broadcast. The constructor loads
 * a key=name file from the data folder and then starts a background listener on the local port. A
 * packet is accepted when its first field names a listed access point, or when the list contains
 * "*". The listener then looks up or assigns a name for the key in the second field, saves new
 * assignments, replies with the name and HTTP port, and calls the logon callback. _deviceList is
 * shared by the listener and the file writer under a lock on itself.
 */
namespace com.obvevo.XD_Server
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;

    internal class AutoConfigThread
    {
        private readonly Action<string> loggingAction;
        private readonly Thread _thread;
        private readonly string dataPath;
        /// <summary>
        /// Maps the device key from each packet to its assigned name, such as eJS130; it is loaded
        /// from and written back to the config file.
        /// </summary>
        private readonly Dictionary<string, string> _deviceList;
        private readonly Action<string, IPAddress> onLoginAction;
        /// <summary>
        /// Trimmed, lower-cased access point names; the entry "*" accepts packets from any access
        /// point.
        /// </summary>
        private readonly List<string> _accessPoints = new List<string>();
        private readonly int _firstDevice = 130;
        private int _currentDevice;
        private readonly int _localPort;
        private readonly int httpPort = 8100;
        private readonly string _autoconfigfile;

        public AutoConfigThread(int localPort, int httpPort, string configFile, int firstDevice, string accessPoints, string dataPath, Action<string, IPAddress> onLoginAction, Action<string> loggingAction)
        {
            _localPort = localPort;
            this.httpPort = httpPort;
            _autoconfigfile = configFile;
            _firstDevice = firstDevice;
            this.dataPath = dataPath;
            this.onLoginAction = onLoginAction;
            this.loggingAction = loggingAction;

            // Split always yields at least one entry, so an empty accessPoints string adds one
            // empty name.
            foreach (string ap in accessPoints.Split(','))
            {
                _accessPoints.Add(ap.Trim().ToLower());
            }

            _deviceList = new Dictionary<string, string>();
            _currentDevice = _firstDevice;
            _thread = new Thread(Run) { IsBackground = true };

            // Loading finishes before the thread starts, so the listener only sees the fully read
            // list.
            LoadDeviceList();
            _thread.Start();
        }

        /// <summary>
        /// Reads lines of the form key=name and skips lines that do not split into exactly two
        /// parts; a repeated key makes Add throw out of the constructor. For a name such as eJS140,
        /// the eJS prefix is stripped and _currentDevice is raised to 141 unless it is already
        /// higher.
        /// </summary>
        private void LoadDeviceList()
        {
            int device;

            if (!File.Exists(dataPath + "\\" + _autoconfigfile))
            {
                loggingAction("No devices.txt found for Auto Config Thread");
                return;
            }

            var sr = new StreamReader(dataPath + "\\" + _autoconfigfile);
            while (!sr.EndOfStream)
            {
                string line = sr.ReadLine();
                if (line != null)
                {
                    var parts = line.Split('=');
                    if (parts.Length == 2)
                    {
                        _deviceList.Add(parts[0], parts[1]);
                        if (Int32.TryParse(parts[1].StartsWith("eJS") ? parts[1].Substring(3) : parts[1], out device))
                        {
                            if (_currentDevice <= device)
                            {
                                _currentDevice = device + 1;
                            }
                        }
                    }
                }
            }
            sr.Close();
        }

        /// <summary>
        /// Rewrites the whole file from _deviceList. Monitor locks are re-entrant, so the call from
        /// Run, which already holds this lock, does not block.
        /// </summary>
        private void SaveDeviceList()
        {
            lock (_deviceList)
            {
                var sw = new StreamWriter(dataPath + "\\" + _autoconfigfile);
                foreach (var key in _deviceList.Keys)
                {
                    sw.WriteLine(key + "=" + _deviceList[key]);
                }
                sw.Close();
            }
        }

        /// <summary>
        /// Returns the lowest eJS name at or above _firstDevice that no key uses yet. With
        /// _firstDevice 130 and eJS130 and eJS131 taken, it returns eJS132. Run calls it while
        /// holding the lock on _deviceList.
        /// </summary>
        private string FindNextId()
        {
            var i = _firstDevice;
            string judge;
            do
            {
                judge = string.Format("eJS{0}", i);
                ++i;
            }
            while (_deviceList.ContainsValue(judge));
            return judge;
        }

        private void Run()
        {
            // Packets are decoded as UTF-16 (Encoding.Unicode) and split on ';': field 0 is the
            // access point and field 1 the device key.
            var udpClient = new UdpClient(_localPort, AddressFamily.InterNetwork);
            udpClient.EnableBroadcast = true;

            var remoteIPEndPoint = new IPEndPoint(IPAddress.Any, 0);
            while (true)
            {
                try
                {
                    // Receive blocks until a packet arrives and overwrites remoteIPEndPoint with
                    // the sender's address.
                    byte[] rcvBuffer = udpClient.Receive(ref remoteIPEndPoint);
                    string data = Encoding.Unicode.GetString(rcvBuffer, 0, rcvBuffer.Length);
                    loggingAction(string.Format("Packet von: {0}: {1}", remoteIPEndPoint, data));
                    var parts = data.Split(';');
                    // A packet from an accepted access point that has no ';' makes parts[1] throw;
                    // the catch below logs it and listening goes on.
                    if (_accessPoints.Contains(parts[0].ToLower()) ||
                        _accessPoints.Contains("*"))
                    {
                        if (_accessPoints.Contains("*"))
                        {
                            loggingAction("* => Accept any Access Points");
                        }
                        string device;
                        lock (_deviceList)
                        {
                            if (_deviceList.ContainsKey(parts[1]))
                            {
                                device = _deviceList[parts[1]];
                            }
                            else
                            {
                                device = FindNextId();
                                _deviceList.Add(parts[1], device);
                                SaveDeviceList();
                            }

                            // The reply and the callback both run while _deviceList is locked, and
                            // the callback gets the sender's IP address.
                            SendConfig(remoteIPEndPoint, device);
                            OnDeviceLogon(device, remoteIPEndPoint.Address);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Every exception, including a failed reply, is logged, and the loop keeps
                    // listening, so one bad packet does not end the thread.
                    loggingAction(ex.Message);
                    loggingAction("Error sending config" + ex.Message);
                }
            }
        }

        /// <summary>
        /// onLoginAction is optional; when it is null the notification is skipped.
        /// </summary>
        private void OnDeviceLogon(string deviceName, IPAddress ipAddress)
        {
            if (onLoginAction != null)
            {
                onLoginAction(deviceName, ipAddress);
            }
        }

        /// <summary>
        /// Sends "name;httpPort" as UTF-16 from a new client to the sender's address, but on port
        /// 9095. This changes the port of the endpoint Run reuses, which the next Receive
        /// overwrites anyway.
        /// </summary>
        private void SendConfig(IPEndPoint remoteIPEndPoint, string device)
        {
            using (var udpClient = new UdpClient())
            {
                var data = new UnicodeEncoding().GetBytes(string.Format("{0};{1}", device, httpPort));
                remoteIPEndPoint.Port = 9095;
                udpClient.Send(data, data.Length, remoteIPEndPoint);
            }

            loggingAction(string.Format("Paket gesendet an: {0}: {1}", remoteIPEndPoint, device));
        }
    }
}
