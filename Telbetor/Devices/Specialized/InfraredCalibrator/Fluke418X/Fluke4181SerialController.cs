namespace Telbetor.Devices.Specialized.InfraredCalibrator.Fluke418X
{
	using Communication.Exceptions;
	using ComponentModel;
	using Enums;
	using IO.SerialCommunication;
	using Telbetor.SF;
	using Telbetor.Devices.Measurements;
	using System;

	using E = Telbetor.Devices.Properties.Resources;
	using Telbetor.Devices.Measurments.Enums;

	/// <summary>
	/// Realizes communication between controller and Device Fluke4181 via serial communication
	/// </summary>
	[ComponentDataStoragePlace("Fluke4181")]
	[ComponentDescription("CID_Fluke4181SerialController")]
	[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.ConnectionOutsideProcedure)]
	internal class Fluke4181SerialController : Fluke4180SerialController
	{
		/// <summary>
		/// Calculates uncertainty of measurment
		/// </summary>
		/// <param name="measurmentValue">Value has been measured</param>
		/// <param name="measurementFunction">calculates uncertainty as absolut</param>
		/// <returns>Object of uncertainty of measured value. Class marked as sealed</returns>
		public new UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
		{
			// Because this method uses "new" rather than override, calls made through
			// IUncertaintyOfMeasurement or a Fluke4180SerialController reference still run the
			// 4180 model.
			return UncertaintyOfMeasurement.UncertaintyFluke4181(measurmentValue, measurementFunction);
		}
	}
}
