using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;

namespace Telbetor.Devices.Products.Major.MIC.MIC2500;

public partial class MIC2500
{
    /// <summary>
    /// No table of its own exists for the MIC-2500; the uncertainty follows its 2.5 kV successor,
    /// the MIC-2501.
    /// </summary>
    public UncertaintyOfMeasurementResult Uncertainty(double measurementValue, MeasurementFunction measurementFunction)
    {
        return UncertaintyOfMeasurement.UncertaintyMIC2501(measurementValue, measurementFunction);
    }
}
