/*
 * Computes R_LOOP uncertainty from five rows: 0.01 % below 1, then 0.05 % up to 4000000 inclusive.
 * Resolution rises tenfold per row up to 1000, and any other function throws
 * NotImplementedException.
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
	
	[ComponentDataStoragePlace(@"Manual\SRM-0R1-4k1")]
	[ComponentDescription(@"CID_SRM_0R1_4k1LVResistanceDecadeController")]
	[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.ConnectionIsWaitingForEndOfOperation)]
	public class SRM_0R1_4k1DecadeController : ManualLVResistanceDecadeController, IUncertaintyOfMeasurement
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
					// The key lambdas assign range as a side effect while First tests them in the
					// order they were added, so range keeps the bound of the first matching row.
					// For example, 0.5 passes the first test, giving error = 0.5*0.01/100 =
					// 0.00005, resolution 0.1 and range 1. Readings above 4000000, or NaN, match
					// nothing, so First throws InvalidOperationException.
					new Dictionary<Func<double, bool>, Action> {
						{x => x < (range = 1),              () => { error = measurmentValue * 0.01 / 100;   resolution = 0.1;       }},
						{x => x < (range = 10),             () => { error = measurmentValue * 0.05 / 100;   resolution = 1;         }},
						{x => x < (range = 100),            () => { error = measurmentValue * 0.05 / 100;   resolution = 10;        }},
						{x => x < (range = 1000),           () => { error = measurmentValue * 0.05 / 100;   resolution = 100;       }},
						{x => x <= (range = 4000000),       () => { error = measurmentValue * 0.05 / 100;   resolution = 1000;      }}
						}.First(sw => sw.Key.Invoke(measurmentValue)).Value();

					break;
				default:
					throw new NotImplementedException();
			}

			// Dividing by √3 turns the error bound into the standard deviation of a uniform spread
			// of that half-width.
			uncertaintyOfMeasurementResult.SigmaWw = error / Math.Sqrt(3);
			uncertaintyOfMeasurementResult.IntrinsicError = error;
			uncertaintyOfMeasurementResult.ResolutionOnRange = resolution;
			uncertaintyOfMeasurementResult.Range = range;
			return uncertaintyOfMeasurementResult;
		}
	}
}
