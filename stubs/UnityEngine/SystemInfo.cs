// Stand-in for UnityEngine.SystemInfo: the device's identity, read from this machine.
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class SystemInfo
	{
		/// <summary>A stable hash of this machine's name, as Unity hashes a device id on desktops.</summary>
		public static string deviceUniqueIdentifier =>
			Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();

		public static string deviceModel => Environment.MachineName;
		public static string operatingSystem => RuntimeInformation.OSDescription;
		public static string processorType => RuntimeInformation.ProcessArchitecture + " (" + Environment.ProcessorCount + " cores)";
	}
}
