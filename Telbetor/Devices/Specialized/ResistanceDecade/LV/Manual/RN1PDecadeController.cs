/*
 * Accepts only the R_LOOP function and throws NotImplementedException for any other. For R_LOOP
 * the reading is ignored, and a new UncertaintyOfMeasurementResult is returned with none of its
 * fields set here.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.LV.Manual
{
	using System;

	using Telbetor.SF;

	using Devices.Measurements;
	using Devices.Measurments.Enums;

	using ComponentModel;

	[ComponentDataStoragePlace(@"Manual\RN-1-P")]
	[ComponentDescription(@"CID_RN1PLVResistanceDecadeController")]
	[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.ConnectionIsWaitingForEndOfOperation)]
	internal class RN1PDecadeController : ManualLVResistanceDecadeController, IUncertaintyOfMeasurement
	{
		public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
		{

			if (measurementFunction != MeasurementFunction.R_LOOP)
			{
				throw new NotImplementedException();
			}
			return new UncertaintyOfMeasurementResult();
		}
	}
}
