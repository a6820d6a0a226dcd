/*
 * Collects this machine's IPv4 address, upper-case host name and a URL's port into a dictionary
 * keyed "ip", "name" and "port". A static lookup separately finds the IPv4 address of a wired or
 * wireless adapter with a non-zero gateway.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Net.NetworkInformation;
using System.Linq;
using System.Collections.Generic;

namespace ManagerPC
{
	public class Information
	{
		public Information()
		{

		}
		public Dictionary<string, string> data(string url) {
			Dictionary<string, string> Idata = new Dictionary<string, string>();

			GetPhysicalIPAdress();
			Idata.Add("ip", ip());
			Idata.Add("name", equipo());
			Idata.Add("port", puerto(url));
			return Idata;
		}
		public string ip(){
			string hostName = Dns.GetHostName();
			string Ip = "";
			// When several IPv4 addresses are listed, the last one wins; if there are none, the
			// empty string is returned.
			foreach (var host in Dns.GetHostEntry(hostName).AddressList) {
				if (host.AddressFamily.ToString () == "InterNetwork") {
					Ip = host.ToString ();
				}
			}
			return Ip;
		}
		public string puerto(string CurrentURL){
			Regex RxPort = new Regex(@"^(?<proto>\w+)://[^/]+?(?<port>:\d+)?/", RegexOptions.None);
			if (RxPort.Match(CurrentURL).Success){
				Console.WriteLine(RxPort.Match(CurrentURL).Result("${port}"));
			}
			// A URL without an explicit port uses its scheme's default port.
			string port = RxPort.Match(CurrentURL).Result("${port}");
			return port.Length > 0 ? port.Split(':')[1] : new Uri(CurrentURL).Port.ToString();
		}
		public string equipo(){
			return Dns.GetHostName ().ToUpper ();
		}
		public static string GetPhysicalIPAdress ()
		{
			foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces()) {
				// Only the first gateway of each adapter is checked, and the first qualifying
				// adapter's first IPv4 address is returned.
				var gateway = networkInterface.GetIPProperties ().GatewayAddresses.FirstOrDefault ();
				if (gateway != null) {
					if (!gateway.Address.ToString ().Equals ("0.0.0.0")) {
						if (networkInterface.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 ||
							networkInterface.NetworkInterfaceType == NetworkInterfaceType.Ethernet) {
							foreach (var ip in networkInterface.GetIPProperties().UnicastAddresses) {
								if (ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) {
									return ip.Address.ToString ();
								}
							}

						}
					}
				}
			}
			return string.Empty;
		}

	}
}
