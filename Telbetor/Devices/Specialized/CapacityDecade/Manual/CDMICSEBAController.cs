/*
 * Manual capacity decade controller that adds an uncertainty estimate for the Cx function only. It
 * chooses a range row from the measured value, takes the intrinsic error as 0.1 % of that value,
 * and reports the standard uncertainty as that error divided by √3.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.SF;

namespace Telbetor.Devices.Specialized.CapacityDecade.Manual;

[ComponentDataStoragePlace("Manual\\CDMICSEBAController")]
[ComponentDescription("CID_CDMICSEBAControllerCapacityDecadeController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AfterConnecting)]
public class CDMICSEBAController : ManualCapacityDecadeController, IUncertaintyOfMeasurement, ICapacityDecadeFunctionality
{
    public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
    {
        double range;
        double error;
        double resolution;

        UncertaintyOfMeasurementResult result = new();
        error = double.NaN;
        resolution = double.NaN;
        range = double.NaN;

        if (measurementFunction == MeasurementFunction.Cx)
        {
            // First tries each predicate until one is true. Each predicate assigns range before
            // comparing, so range ends as the bound of the row that matched. Example: 5e-5 fails
            // the 1.2e-5 row and matches 1e-4, giving error 5e-8, resolution 0.1 and SigmaWw ≈
            // 2.89e-8. Values of 1e-4 or more match no row, and First throws
            // InvalidOperationException.
            new Dictionary<Func<double, bool>, Action>()
            {
                {
                    x => x < (range = 1.2e-5),
                    ()=>  {error = measurmentValue*0.1/100; resolution = 0.01; }
                },
                {
                    x => x < (range = 1e-4),
                    ()=>  {error = measurmentValue*0.1/100; resolution = 0.1; }
                },
            }.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
        }
        else
        {
            throw new NotImplementedException();
        }

        result.SigmaWw = error / Math.Sqrt(3);
        result.IntrinsicError = error;
        result.ResolutionOnRange = resolution;
        result.Range = range;
        return result;
    }
}
