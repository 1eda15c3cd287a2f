/*
 * Wraps a Nancy self-host. The constructor stores the data model and the culture in static
 * properties that modules such as the API read, then builds the host with the application
 * bootstrapper. Start and stop toggle a running flag. A static helper builds the listen addresses
 * from the host name, each IPv4 address and localhost.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Windows;
using General;
using mobileControl.Model;
using Nancy.Hosting.Self;
using NancyServer;

namespace mobileControl.Nancy
{
    public class NancyHttpServer
    {
        private readonly NancyHost host;
        /// <summary>
        /// Static, so each new server replaces the model seen by every module.
        /// </summary>
        internal static DataModel Context { get; set; }
        internal static CultureInfo CurrentCultureInfo {get; set;}
        public bool IsRunning => isRunning;
        private bool isRunning;

        public NancyHttpServer(Uri[] uris, DataModel context, INancyUserManager userManager, CultureInfo culture)
        {
            HostConfiguration hostConfigs = new HostConfiguration();
            CurrentCultureInfo = culture;
            // The host creates the URL reservations itself; the start error message suggests
            // running as administrator for this.
            hostConfigs.UrlReservations.CreateAutomatically = true;
            hostConfigs.RewriteLocalhost = true;
            hostConfigs.AllowChunkedEncoding = false;
            Context = context;
            host = new NancyHost(new ApplicationBootstrapper(userManager), hostConfigs, uris);
        }

        public void StartHost()
        {
            try
            {
                host.Start();
                isRunning = true;
            }
            catch (Exception e)
            {
                MessageBox.Show("HTTP Server could not started, try to run the application as Administrator! " + e.Message);
                return;
            }
        }

        public void StopHost()
        {
            host.Stop();
            isRunning = false;
        }

        public static Uri[] GetUriList(int port)
        {
            var hostNameUri = new List<Uri>();
            var hostname = Dns.GetHostName();
            var tempUri = string.Format("http://{0}:{1}", Dns.GetHostName(), port);
            hostNameUri.Add(new Uri(tempUri));

            foreach (var ipHostInfo in Dns.GetHostEntry(hostname).AddressList)
            {
                // Only IPv4 addresses are listed; each becomes its four bytes joined by dots,
                // followed by the port.
                if (ipHostInfo.AddressFamily == AddressFamily.InterNetwork)
                {
                    var ipBytes = ipHostInfo.GetAddressBytes();

                    tempUri = string.Format("http://{0}.{1}.{2}.{3}:{4}", ipBytes[0], ipBytes[1], ipBytes[2],
                        ipBytes[3], port);
                    hostNameUri.Add(new Uri(tempUri));
                }
            }

            // Add localhost to the list of hosts to liste to
            hostNameUri.Add(new Uri(string.Format("http://localhost:{0}", port)));

            return hostNameUri.ToArray();
        }
    }
}
