using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
namespace MelreNor
{
	public static class GetIp
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetLocalIPAddress()
		{
			// Resolves this machine's own host name, so a DNS failure throws from here.
			IPHostEntry hostEntry = Dns.GetHostEntry(Dns.GetHostName());
			foreach (IPAddress ipaddress in hostEntry.AddressList)
			{
				// Only IPv4 entries are taken; the first one found is returned.
				if (ipaddress.AddressFamily == AddressFamily.InterNetwork)
				{
					return ipaddress.ToString();
				}
			}
			// Returns an empty string when the host has no IPv4 address.
			return "";
		}
	}
}
