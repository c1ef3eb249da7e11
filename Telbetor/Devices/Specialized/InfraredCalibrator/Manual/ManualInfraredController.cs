namespace Telbetor.Devices.Specialized.InfraredCalibrator.Manual
{
	using Telbetor.ComponentModel;
	using Telbetor.Enums;
	using Telbetor.SF;
	using System;
	using UI;

	/// <summary>
	/// Realizes infrared calibrator functionality.
	/// </summary>
	[ComponentDataStoragePlace("Manual")]
	[ComponentDescription("CID_ManualInfraredCalibratorController")]
	[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.ConnectionInsideProcedure)]
	public class ManualInfraredController : ManualDeviceController<ManualSimpleControllerSettings>, IInfraredCalibratorFunctionality
	{
		/// <summary>
		/// Apply changeable settings
		/// </summary>
		/// <returns>True - if were applied successfully</returns>
		public override bool ApplySettings()
		{
			return true;
		}

		/// <summary>
		/// Check if temperature is stabilized
		/// </summary>
		/// <returns>True - stable, otherwise false</returns>
		public bool CheckTemperatatureIsStable()
		{
			// No stability check is possible in manual mode, so the temperature is always reported
			// as stable.
			return true;
		}

		/// <summary>
		/// Reads emissivity from device
		/// </summary>
		/// <returns>emissivity determined from device</returns>
		public double ReadEmissivity()
		{
			// The operator types in the value read from the instrument. Cancelling the dialog
			// throws OperationCanceledException.
			return MessageExecute(Specialized.Properties.Resources.M_InfraredCalibratorReadEmissivity);
		}

		/// <summary>
		/// Reads temperature from device
		/// </summary>
		/// <returns>temperature determined from device</returns>
		public double ReadTemperature()
		{
			return MessageExecute(Specialized.Properties.Resources.M_InfraredCalibratorReadTemperature);
		}

		/// <summary>
		/// Set emissivity
		/// </summary>
		/// <param name="emissivity">emissivityvalue</param>
		/// <returns>true - if settings were successful, otherwise - false</returns>
		public bool SetEmissivity(double emissivity)
		{
			// The value is shown with up to three decimals and an invariant decimal point. For
			// example, 0.95 shows as "0.95" in any culture. Success is assumed once the operator
			// has been told.
			ShowInfo(string.Format(Specialized.Properties.Resources.M_InfraredCalibratorSetEmissivity, emissivity.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture)));
			return true;
		}

		/// <summary>
		/// Sets temperature to device
		/// </summary>
		/// <param name="temperature">temperature</param>
		/// <returns>true - if setting successful, otherwise - false</returns>
		public bool SetTemperature(double temperature)
		{
			ShowInfo(string.Format(Specialized.Properties.Resources.M_InfraredCalibratorSetTemperature, temperature.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture)));
			return true;
		}

		/// <summary>
		/// Enable or disable infrared calibrator operation
		/// </summary>
		/// <param name="enable"><c>true</c> for enable operation, otherwise disable</param>
		public void SetEnable(bool enable)
		{
			// The operator only confirms with OK. Nothing is returned, and there is no way to
			// refuse.
			InfoBox.ShowInfo(enable ? Specialized.Properties.Resources.M_SwitchToEnable : Specialized.Properties.Resources.M_SwitchToDisable,
							 MessageBoxButtonsCross.OK, SystemIconsCross.Warning);
		}

		/// <summary>
		/// Execute message and return received double value
		/// </summary>
		/// <param name="message">message was send to user</param>
		/// <returns>received double value</returns>
		private double MessageExecute(string message)
		{
			var result = GetDouble(message);
			// Any result other than OK counts as a cancel.
			if (result.DialogResult == DialogResultCross.OK)
			{
				return result.DoubleValue;
			}

			throw new OperationCanceledException();
		}
	}
}
