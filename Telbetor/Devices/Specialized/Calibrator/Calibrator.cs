/*
 * Calibrator device wrappers that forward all work to the attached controller. Realizer casts
 * Controller to ICalibratorFunctionality, and Uncertainty casts it to IUncertaintyOfMeasurement
 * and calls through, so the controller must implement that interface. ThreePhasesCalibratorDevice
 * changes only the display name and the reported device type.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;

namespace Telbetor.Devices.Specialized.Calibrator;

[ComponentDataStoragePlace("Calibrator")]
public class CalibratorDevice : ParameterizedControlledFunctionalityDevice<ControlledDeviceSettings, ICalibratorFunctionality>, IDeviceTypeIdentification, IUncertaintyOfMeasurement
{
    public override string Name => Properties.Resources.C_Calibrator;

    public override ICalibratorFunctionality Realizer
    {
        // The as cast yields null rather than throwing when the controller lacks the interface, so
        // callers get null.
        get { return Controller as ICalibratorFunctionality; }
    }

    public virtual DeviceTypes DeviceTypeId()
    {
        return DeviceTypes.Calibrator;
    }

    public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
    {
        // If the controller does not implement IUncertaintyOfMeasurement, the cast gives null and
        // this call throws NullReferenceException.
        return (Controller as IUncertaintyOfMeasurement).Uncertainty(measurmentValue, measurementFunction);
    }
}


[ComponentDataStoragePlace("ThreePhasesCalibratorDevice")]
public class ThreePhasesCalibratorDevice : CalibratorDevice
{
    public override string Name => Properties.Resources.C_ThreePhasesCalibratorDevice;

    /// <summary>
    /// Overrides the base method, so a call through a CalibratorDevice or interface reference
    /// also returns ThreePhaseCalibrator.
    /// </summary>
    public override DeviceTypes DeviceTypeId()
    {
        return DeviceTypes.ThreePhaseCalibrator;
    }
}
