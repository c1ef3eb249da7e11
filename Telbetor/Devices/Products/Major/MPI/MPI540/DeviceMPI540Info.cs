/*
 * Answers questions about MPI meter firmware and model names: whether a version string is new
 * enough for the EVSE protocol, whether a name or serial marks the PV variant, and which parameter
 * holds the software version for a session type. Device-name checks and lookups strip hyphens
 * before matching.
 */
using Telbetor.Enums;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Telbetor.Devices.Products.Major.MPI.MPI540
{
	public class DeviceMPI540Info
	{
		public static bool IsCommunicationProtocolEVSEVersion(string softVersion)
		{
			// Keeps the first four characters and drops dots, so "1.41.3" becomes "141"; a string
			// shorter than four characters makes Substring throw before parsing.
			softVersion = softVersion.Substring(0, 4).Replace(".", string.Empty);

			if (int.TryParse(softVersion, out int version))
			{
				// The threshold is inclusive: "1.41" gives 141 and passes, while "1.40" gives 140
				// and fails.
				return version >= 141;
			}
			else
			{
				throw new InvalidCastException("Software version of meter: " + softVersion);
			}
		}

		public static bool IsDevicePVVersion(DeviceDiscoveryResult discoveryResult)
		{
			return CheckDeviceIsPV(discoveryResult.DeviceName);
		}

		public static bool IsDevicePVVersion(string deviceName)
		{
			return CheckDeviceIsPV(deviceName);
		}

		/// <summary>
		/// Returns True if serialNumber is PV version, return False - otherwise
		/// </summary>
		/// <param name="serialNumber">Example KO-xxx</param>
		public static bool IsDevicePVVersionFromPrefix(string serialNumber)
		{
			// Matches "KO" anywhere in the string, case-sensitively, not only at the start.
			return serialNumber.Contains("KO");
		}

		public static Dictionary<string, string> SoftwareVersionParameterNameDict(SessionTypes sessionType)
		{
			// Each call builds a fresh dictionary keyed by hyphen-free model name, and any session
			// type other than the three handled throws.
			switch (sessionType)
			{
				case SessionTypes.Smu:
					return new Dictionary<string, string>
				{
					{ "MPI535", "SoftwareVersion" },
					{ "MPI536", "SoftwareVersion" },
					{ "MPI540", "SoftwareVersion" },
					{ "MPI540PV", "SoftwareVersion_MPI540PV" },
				};

				case SessionTypes.Pqs:
					return new Dictionary<string, string>
				{
					{ "MPI535", "CH_DCASVC_SoftwareVersion" },
					{ "MPI536", "CH_DCASVC_SoftwareVersion" },
					{ "MPI540", "CH_DCASVC_SoftwareVersion" },
					{ "MPI540 ", "CH_SoftwareVersion_MPI540PQ" },
					{ "MPI540PV", "CH_SoftwareVersion_MPI540PV" },
					{ "MPI540P", "CH_SoftwareVersion_MPI540PQ" },
				};

				case SessionTypes.PqsDca:
					return new Dictionary<string, string>
				{
					{ "MPI535", "CH_DCASVC_SoftwareVersion" },
					{ "MPI536", "CH_DCASVC_SoftwareVersion" },
					{ "MPI540", "CH_DCASVC_SoftwareVersion" },
					{ "MPI540PV", "CH_SoftwareVersion_MPI540PV" },
					{ "MPI540P", "CH_SoftwareVersion_MPI540PQ" },
				};

				default:
					throw new ArgumentOutOfRangeException(MethodBase.GetCurrentMethod().Name + ": invalid session type " + sessionType);
			}
		}

		public static string SoftwareVersionParameterName(string deviceName, SessionTypes sessionType)
		{
			string paramName = string.Empty;

			Dictionary<string, string> dict = SoftwareVersionParameterNameDict(sessionType);

			// A missing key or a null deviceName both end in the catch and surface as a plain
			// Exception naming the device; for example "MPI-540PV" under Smu becomes "MPI540PV"
			// and maps to SoftwareVersion_MPI540PV.
			try
			{
				paramName = dict[deviceName.Replace("-", string.Empty)];
			}
			catch
			{
				throw new Exception("Brak nazwy parametru oprogramownia dla urządzenia: " + deviceName);
			}

			return paramName;
		}

		private static bool CheckDeviceIsPV(string deviceName)
		{
			// Hyphens are removed first, so "MPI-540-PV" and "MPI540PV-X" both count as PV.
			if (deviceName.Replace("-", string.Empty).Contains("MPI540PV"))
			{
				return true;
			}
			return false;
		}
	}
}
