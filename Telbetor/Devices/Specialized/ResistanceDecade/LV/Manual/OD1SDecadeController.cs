/*
 * Computes uncertainty for the R_LOOP function only. The reading picks the first row in an ordered
 * table of upper bounds. That row sets the relative error and resolution, and its bound is
 * reported as Range.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.LV.Manual
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using SF;

	using Devices.Measurements;
	using Devices.Measurments.Enums;

	using ComponentModel;

	[ComponentDataStoragePlace(@"Manual\OD-1-S")]
	[ComponentDescription(@"CID_OD1SManualLoopResistanceDecadeController")]
	[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.ConnectionIsWaitingForEndOfOperation)]
	internal class OD1SDecadeController : ManualLVResistanceDecadeController, IUncertaintyOfMeasurement
	{
		public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
		{
			var uncertaintyOfMeasurementResult = new UncertaintyOfMeasurementResult();
			double error;
			double resolution;
			double range;
			error = double.NaN;
			resolution = double.NaN;
			range = double.NaN;

			switch (measurementFunction)
			{
				case MeasurementFunction.R_LOOP:
					// Each key assigns its bound to range before comparing, so range ends as the
					// bound of the matching row. For example, 1000 fails 0.5 and passes 1900,
					// giving error = 1000*0.05/100 = 0.5 and resolution 1. A reading of 3400 or
					// more, or NaN, matches no row, and First throws InvalidOperationException.
					new Dictionary<Func<double, bool>, Action> {
						{x => x < (range = 0.5),    () => { error = measurmentValue * 0.5 / 100;   resolution = 0.1; } },
						{x => x < (range = 1900),   () => { error = measurmentValue * 0.05 / 100;  resolution = 1;   } },
						{x => x < (range = 3400),   () => { error = measurmentValue * 1 / 100;     resolution = 1;   } }
						}.First(sw => sw.Key.Invoke(measurmentValue)).Value();

					break;
				default:
					throw new NotImplementedException();
			}

			// Dividing by √3 treats the error bound as the half-width of a uniform distribution,
			// so the 0.5 above gives SigmaWw ≈ 0.289.
			uncertaintyOfMeasurementResult.SigmaWw = error / Math.Sqrt(3);
			uncertaintyOfMeasurementResult.IntrinsicError = error;
			uncertaintyOfMeasurementResult.ResolutionOnRange = resolution;
			uncertaintyOfMeasurementResult.Range = range;
			return uncertaintyOfMeasurementResult;
		}
	}
}
