using System.Globalization;
using Telbetor.ComponentModel;
using Telbetor.SF;
using Telbetor.Utilities;

namespace Telbetor.Devices.Specialized.StandardResistor.Manual;

/// <summary>
/// Represents manual controller of standard resistance.
/// </summary>
[ComponentDataStoragePlace("Manual")]
[ComponentDescription("CID_ManualStandardResistorController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AtActivation)]
public class ManualStandardResistorController : ManualDeviceController<ManualSimpleControllerSettings>, IStandardResistanceFunctionality, ISecureDevice
{
	/// <summary>
	/// Value to know what is the actual resistance value reduced to custom resistances.
	/// </summary>
	private double _actuallResistance = Double.MinValue;

	/// <summary>
	/// Converts resistance to string.
	/// </summary>
	/// <param name="resistance">Resistance value.</param>
	/// <returns>A string representing value.</returns>
	public static string ConvertResistanceToString(double resistance)
	{
		// Prefixes are tried from largest to smallest, so exactly 1E3 gives "1 [kΩ]" and 4700
		// gives "4.7 [kΩ]". G10 with the invariant culture always uses a dot as decimal separator.
		if (resistance >= 1E9)
		{
			return (resistance / 1E9).ToString("G10", CultureInfo.InvariantCulture) + " [G" + Units.Ohm + "]";
		}
		else if (resistance >= 1E6)
		{
			return (resistance / 1E6).ToString("G10", CultureInfo.InvariantCulture) + " [M" + Units.Ohm + "]";
		}
		else if (resistance >= 1E3)
		{
			return (resistance / 1E3).ToString("G10", CultureInfo.InvariantCulture) + " [k" + Units.Ohm + "]";
		}
		else if (resistance >= 1E0)
		{
			return resistance.ToString("G10", CultureInfo.InvariantCulture) + " [" + Units.Ohm + "]";
		}
		else if (resistance >= 1E-3)
		{
			return (resistance / 1E-3).ToString("G10", CultureInfo.InvariantCulture) + " [m" + Units.Ohm + "]";
		}
		else if (resistance >= 1E-6)
		{
			return (resistance / 1E-6).ToString("G10", CultureInfo.InvariantCulture) + " [μ" + Units.Ohm + "]";
		}
		else
		{
			// Values below 1E-6, including zero and negatives, are printed unscaled in ohms.
			return resistance.ToString("G10", CultureInfo.InvariantCulture) + " [" + Units.Ohm + "]";
		}
	}

	/// <summary>
	/// Sets up the given resistance.
	/// </summary>
	/// <param name="resistance">Resistance to set.</param>
	/// <param name="imax">Maximum current.</param>
	public void ConnectResistance(ref double resistance, ref double imax)
	{
		// A repeated request for the same resistance shows no new prompt. The field starts at
		// Double.MinValue, so the first real request prompts the operator.
		if (resistance == _actuallResistance)
		{
			return;
		}

		ShowInfo(String.Format(Properties.Resources.M_ConnectStandardResistanceToDevice, ConvertResistanceToString(resistance)));
		// Stored after the prompt so DisconnectResistance names the last value the operator was
		// asked to connect.
		_actuallResistance = resistance;
	}

    /// <summary>
    /// Disconnect the load.
    /// </summary>
    public void DisconnectResistance()
    {
        ShowInfo(String.Format(Properties.Resources.M_DisconnectStandardResistor, ConvertResistanceToString(_actuallResistance)));
        _actuallResistance = Double.MinValue;
    }

    /// <summary>
    /// Applies settings.
    /// </summary>
    /// <returns>true if succeeded.</returns>
    public override bool ApplySettings() => true;

	/// <summary>
	/// Disconnects the device.
	/// </summary>
	public void SecureDevice() => DisconnectResistance();
}
