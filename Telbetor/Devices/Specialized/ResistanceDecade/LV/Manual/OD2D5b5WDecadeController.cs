/*
 * Gives the uncertainty of an R_LOOP reading from five rows keyed by upper bound. The error is 2 %
 * below 1, 1 % below 10, and 0.5 % up to 10000 inclusive. Resolution grows tenfold with each row,
 * and any other function throws NotImplementedException.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.LV.Manual
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using Telbetor.SF;

	using Devices.Measurements;
	using Devices.Measurments.Enums;

	using ComponentModel;

	[ComponentDataStoragePlace(@"Manual\OD-2D5b5WD")]
	[ComponentDescription(@"CID_OD2D5b5WDecadeLVResistanceDecadeController")]
	[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.ConnectionIsWaitingForEndOfOperation)]
	public class OD2D5b5WDecadeController : ManualLVResistanceDecadeController, IUncertaintyOfMeasurement
	{
		public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
		{
			var uncertaintyOfMeasurementResult = new UncertaintyOfMeasurementResult();

			double owb = double.NaN;
			double range;
			double resolution;
			range = double.NaN;
			resolution = double.NaN;

			switch (measurementFunction)
			{
				case MeasurementFunction.R_LOOP:

					// First tests the rows in the order they were added, and each test assigns
					// range, so range ends as the matching row's bound. For example, 50 fails 1
					// and 10 and passes 100, so owb = 50*0.5/100 = 0.25 and resolution = 10. Above
					// 10000 no row matches, and First throws.
					new Dictionary<Func<double, bool>, Action>() {
						{x => x < (range = 1),          () =>	{ owb = measurmentValue * 2 / 100;   resolution = 0.1;		} },
						{x => x < (range = 10),         () =>	{ owb = measurmentValue * 1 / 100;   resolution = 1;		} },
						{x => x < (range = 100),        () =>	{ owb = measurmentValue * 0.5 / 100; resolution = 10;		} },
						{x => x < (range = 1000),       () =>	{ owb = measurmentValue * 0.5 / 100; resolution = 100;		} },
						{x => x <= (range = 10000),     () =>	{ owb = measurmentValue * 0.5 / 100; resolution = 1000;		} }
						}.First(sw => sw.Key.Invoke(measurmentValue)).Value();

					break;
				default: throw new NotImplementedException();
			}
			// Continuing the example, SigmaWw = 0.25/1.732 ≈ 0.144.
			uncertaintyOfMeasurementResult.SigmaWw = owb / Math.Sqrt(3);
			uncertaintyOfMeasurementResult.IntrinsicError = owb;
			uncertaintyOfMeasurementResult.ResolutionOnRange = resolution;
			uncertaintyOfMeasurementResult.Range = range;
			return uncertaintyOfMeasurementResult;
		}
	}
}
