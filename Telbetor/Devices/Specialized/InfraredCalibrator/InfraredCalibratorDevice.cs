namespace Telbetor.Devices.Specialized.InfraredCalibrator
{
	using ComponentModel;
	using Enums;
	using Measurments.Enums;
	using Properties;
	using Telbetor.Devices.Measurements;

	/// <summary>
	/// Represents infrared calibrator device
	/// </summary>
	[ComponentDataStoragePlace("InfraredCalibrator")]
	public class InfraredCalibratorDevice : ParameterizedControlledFunctionalityDevice<ControlledDeviceSettings, IInfraredCalibratorFunctionality>, IDeviceTypeIdentification, IUncertaintyOfMeasurement
	{
		/// <summary>
		/// Gets device name
		/// </summary>
		public override string Name => Resources.C_InfraredCalibrator;

		/// <summary>
		/// Gets link to realizer
		/// </summary>   
		public override IInfraredCalibratorFunctionality Realizer => Controller as IInfraredCalibratorFunctionality;

		/// <summary>
		/// Gets device id for identification
		/// </summary>
		/// <returns>device identification code from enum</returns>
		public DeviceTypes DeviceTypeId()
		{
			return DeviceTypes.InfraredCalibrator;
		}

		/// <summary>
		/// Calculates uncertainty of measurment
		/// </summary>
		/// <param name="measurmentValue">Value has been measured</param>
		/// <param name="measurementFunction">calculates uncertainty as absolut</param>
		/// <returns>Object of uncertainty of measured value. Class marked as sealed</returns>
		public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
		{
			// This device always uses the 4181 uncertainty model, whatever controller is attached.
			return UncertaintyOfMeasurement.UncertaintyFluke4181(measurmentValue, measurementFunction);
		}
	}
}
