/*
 * Computes R_LOOP uncertainty from six rows running up to 100000 inclusive, and any other function
 * throws NotImplementedException. The chosen row fixes the percentage error and the resolution,
 * and its bound is returned as Range.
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

	[ComponentDataStoragePlace(@"Manual\OD-2-D6b10W")]
	[ComponentDescription(@"CID_OD2D6b10WLVResistanceDecadeController")]
	[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.ConnectionIsWaitingForEndOfOperation)]
	public class OD2D6b10WDecadeController : ManualLVResistanceDecadeController, IUncertaintyOfMeasurement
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
					// Each key lambda stores its bound in range before comparing, so range ends at
					// the first bound the reading falls under. For example, 20000 passes only the
					// last test, giving owb = 100 and resolution 10000, so SigmaWw = 100/√3 ≈
					// 57.7. Readings above 100000, or NaN, give First no match, and it throws.
					new Dictionary<Func<double, bool>, Action>(){
						{x => x < (range = 1),          () => { owb = measurmentValue * 2 / 100;    resolution = 0.1;    }},
						{x => x < (range = 10),         () => { owb = measurmentValue * 1 / 100;    resolution = 1;      }},
						{x => x < (range = 100),        () => { owb = measurmentValue * 0.5 / 100;  resolution = 10;     }},
						{x => x < (range = 1000),       () => { owb = measurmentValue * 0.5 / 100;  resolution = 100;    }},
						{x => x < (range = 10000),      () => { owb = measurmentValue * 0.5 / 100;  resolution = 1000;   }},
						{x => x <= (range = 100000),    () => { owb = measurmentValue * 0.5 / 100;  resolution = 10000;  }}
						}.First(sw => sw.Key.Invoke(measurmentValue)).Value();

					break;
				default: throw new NotImplementedException();
			}

			uncertaintyOfMeasurementResult.SigmaWw = owb / Math.Sqrt(3);
			uncertaintyOfMeasurementResult.IntrinsicError = owb;
			uncertaintyOfMeasurementResult.ResolutionOnRange = resolution;
			uncertaintyOfMeasurementResult.Range = range;
			return uncertaintyOfMeasurementResult;
		}
	}
}
