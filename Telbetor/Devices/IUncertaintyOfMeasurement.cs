/*
 * The general form takes one measured value and a function and returns an
 * UncertaintyOfMeasurementResult, unlike the specialized methods, which return a double.
 */
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;

namespace Telbetor.Devices
{
    public interface IUncertaintyOfMeasurement
    {
        UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction);
    }
}
