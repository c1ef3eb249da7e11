/*
 * Stands in for a linear power supply by having a person carry out each command and report each
 * reading. Every setpoint or switching call builds a message and passes it to ShowInfo or
 * ShowForcingInfo. Every reading asks for a number through GetDouble and returns what was typed.
 * Dismissing that dialog with anything other than OK throws OperationCanceledException, so a
 * caller never receives a value that nobody entered. There are no settings to apply, and securing
 * the device means asking for all outputs to be turned off.
 */
using System;
using System.Globalization;
using Telbetor;
using Telbetor.ComponentModel;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.Enums;
using Telbetor.SF;
using Telbetor.UI;
using Telbetor.Utilities;

namespace Telbetor.Devices.Specialized.LinearPowerSupply.Manual
{
	[ComponentDataStoragePlace("Manual")]
	[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.BeforeEveryDeviceOperation)]
	[ComponentDescription("CID_ManualLinearPowerSupplyController")]
	public class ManualLinearPowerSupplyController : ManualDeviceController<ManualSimpleControllerSettings>, ILinearPowerSupplyFunctionality, ISecureDevice
	{
		/// <summary>
		/// Numbers are written with "0.00" and InvariantCulture, so the decimal separator is always
		/// a point whatever the machine locale. For example, SetDCVoltage(3.5, 0.25) shows "3.50"
		/// followed by the Units.Volt text, then "0.25" followed by the Units.Ampere text.
		/// </summary>
		public void SetDCVoltage(double voltage, double maxCurrent)
		{
			ShowInfo(Resources.M_PowerSupply_SetDCVoltage + voltage.ToString("0.00", CultureInfo.InvariantCulture) + " " + Units.Volt + ". " + Resources.M_PowerSupply_MaxCurrent + " " + maxCurrent.ToString("0.00", CultureInfo.InvariantCulture) + " " + Units.Ampere);
		}

		public void SetAllPowerSupplyOutputsOff()
		{
			ShowForcingInfo(Resources.M_PowerSupply_SetAllOff);
		}

		public double ObtainDC()
		{
			// The prompt ends with the Units.Ampere text in brackets, so the operator knows which
			// unit to type.
			InputBoxResult @double = GetDouble(Resources.M_PowerSupply_GetDC + " (" + Units.Ampere + ")");
			if (@double.DialogResult != DialogResultCross.OK)
			{
				throw new OperationCanceledException();
			}
			return @double.DoubleValue;
		}

		public void SetPowerSupplyStandby(bool state)
		{
			ShowForcingInfo(state ? Resources.M_PowerSupply_SetStandby : Resources.M_PowerSupply_ResetStandby);
		}

		/// <summary>
		/// Succeeds without doing anything, because this controller has nothing to push to a
		/// device.
		/// </summary>
		public override bool ApplySettings()
		{
			return true;
		}

		public void SetDCPlusVoltage(double voltage)
		{
			ShowInfo(Resources.M_PowerSupply_SetDCVoltage + voltage.ToString("0.00", CultureInfo.InvariantCulture) + " " + Units.Volt);
		}

		public void SetDCMinusVoltage(double voltage)
		{
			// In the custom format "-0.00" the minus is a literal, so a voltage of 5 is shown as
			// "-5.00".
			ShowInfo(Resources.M_PowerSupply_SetDCVoltage + voltage.ToString("-0.00", CultureInfo.InvariantCulture) + " " + Units.Volt);
		}

		public void SetDCPlusVoltage(double voltage, double maxCurrent)
		{
			ShowInfo(Resources.M_PowerSupply_SetDCVoltage + voltage.ToString("0.00", CultureInfo.InvariantCulture) + " " + Units.Volt + ". " + Resources.M_PowerSupply_MaxCurrent + " " + maxCurrent.ToString("0.00", CultureInfo.InvariantCulture) + " " + Units.Ampere);
		}

		public void SetDCMinusVoltage(double voltage, double maxCurrent)
		{
			ShowInfo(Resources.M_PowerSupply_SetDCVoltage + voltage.ToString("-0.00", CultureInfo.InvariantCulture) + " " + Units.Volt + ". " + Resources.M_PowerSupply_MaxCurrent + " " + maxCurrent.ToString("0.00", CultureInfo.InvariantCulture) + " " + Units.Ampere);
		}

		public double GetDCPlusVoltage()
		{
			InputBoxResult @double = GetDouble(Resources.M_PowerSupply_GetVDC + " (" + Units.Volt + ")");
			if (@double.DialogResult != DialogResultCross.OK)
			{
				throw new OperationCanceledException();
			}
			return @double.DoubleValue;
		}

		public double GetDCMinusVoltage()
		{
			// The prompt is the same as for the plus voltage, and the typed value is returned with
			// no change of sign.
			InputBoxResult @double = GetDouble(Resources.M_PowerSupply_GetVDC + " (" + Units.Volt + ")");
			if (@double.DialogResult != DialogResultCross.OK)
			{
				throw new OperationCanceledException();
			}
			return @double.DoubleValue;
		}

		public void SetDCPlusMaxCurrent(double current)
		{
			ShowInfo(Resources.M_PowerSupply_MaxCurrent + " " + current.ToString("0.00", CultureInfo.InvariantCulture) + " " + Units.Ampere);
		}

		public void SetDCMinusMaxCurrent(double current)
		{
			ShowInfo(Resources.M_PowerSupply_MaxCurrent + " " + current.ToString("0.00", CultureInfo.InvariantCulture) + " " + Units.Ampere);
		}

		/// <summary>
		/// The parameters come in the order current then voltage, but the message states the
		/// voltage first.
		/// </summary>
		public void SetDCPlusMaxCurrent(double current, double voltage)
		{
			ShowInfo(Resources.M_PowerSupply_SetDCVoltage + voltage.ToString("0.00", CultureInfo.InvariantCulture) + " " + Units.Volt + ". " + Resources.M_PowerSupply_MaxCurrent + " " + current.ToString("0.00", CultureInfo.InvariantCulture) + " " + Units.Ampere);
		}

		public void SetDCMinusMaxCurrent(double current, double voltage)
		{
			ShowInfo(Resources.M_PowerSupply_SetDCVoltage + voltage.ToString("-0.00", CultureInfo.InvariantCulture) + " " + Units.Volt + ". " + Resources.M_PowerSupply_MaxCurrent + " " + current.ToString("0.00", CultureInfo.InvariantCulture) + " " + Units.Ampere);
		}

		public double GetDCPlusCurrent()
		{
			InputBoxResult @double = GetDouble(Resources.M_PowerSupply_GetDC + " (" + Units.Ampere + ")");
			if (@double.DialogResult != DialogResultCross.OK)
			{
				throw new OperationCanceledException();
			}
			return @double.DoubleValue;
		}

		public double GetDCMinusCurrent()
		{
			InputBoxResult @double = GetDouble(Resources.M_PowerSupply_GetDC + " (" + Units.Ampere + ")");
			if (@double.DialogResult != DialogResultCross.OK)
			{
				throw new OperationCanceledException();
			}
			return @double.DoubleValue;
		}

		/// <summary>
		/// Securing the device reuses the all-outputs-off request.
		/// </summary>
		public void SecureDevice()
		{
			SetAllPowerSupplyOutputsOff();
		}
	}
}
