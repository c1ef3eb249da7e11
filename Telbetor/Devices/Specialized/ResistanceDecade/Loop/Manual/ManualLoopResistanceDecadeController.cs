/*
 * Drives a hand-set loop decade by showing the operator a message asking for the resistance
 * instead of commanding hardware. It remembers the last value so the same setting isn't requested
 * twice in a row.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Specialized.ResistanceDecade.LV;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.SF;
using Telbetor.Utilities;

namespace Telbetor.Devices.Specialized.ResistanceDecade.Loop.Manual
{
	[ComponentDescription("CID_ManualLoopResistanceDecadeController")]
	[ComponentDataStoragePlace("Manual")]
	[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Time100)]
	public class ManualLoopResistanceDecadeController : ManualDeviceController<ManualSimpleControllerSettings>, ILoopResistanceDecadeFunctionality, ISecureDevice
	{
		/// <summary>
		/// Starts at double.MinValue so the first request always prompts. Both setters share it, so
		/// a value set with the coil also counts for SetResistance.
		/// </summary>
		private double m_ActuallResistance = double.MinValue;

		private bool m_InductorConnected;

		public override bool ApplySettings()
		{
			return true;
		}

		public void ResetResistanceOnStart()
		{
			// -1 differs from any real setting, so the next request, including 0, prompts again.
			m_ActuallResistance = -1.0;
		}

		public void SecureDevice()
		{
			double resistance = 0.0;
			double reactance = 0.0;
			// Prompts for 0 only if the decade isn't already set to 0.
			SetResistance(ref resistance, ref reactance);
		}

		public void SetResistance(ref double resistance, ref double reactance)
		{
			if (resistance != m_ActuallResistance)
			{
				ShowInfo(Resources.M_LoopResistanceDecadeSetResistance + " " + UnitsConverter.ConvertResistanceToString(resistance));
				m_ActuallResistance = resistance;
			}
		}

		public void SetResistanceWithCoil(ref double resistance, ref double reactance, bool coils)
		{
			// Prompts again when either the coil state or the resistance changes.
			if (m_InductorConnected != coils || m_ActuallResistance != resistance)
			{
				ShowInfo(Resources.M_ConnectInductorAndSetOnDecadeFollowingResistance + " : " + UnitsConverter.ConvertResistanceToString(resistance));
				m_InductorConnected = coils;
				m_ActuallResistance = resistance;
			}
		}
	}
}
