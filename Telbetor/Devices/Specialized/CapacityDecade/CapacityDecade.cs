/*
 * Capacity decade device whose Realizer and Uncertainty both cast Controller and delegate to it.
 * Uncertainty needs a controller that implements IUncertaintyOfMeasurement. CapacityDecadeSecond
 * differs only in taking its display name from its constructor instead of the resources.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.SF;

namespace Telbetor.Devices.Specialized.CapacityDecade;
[ComponentDataStoragePlace("CapacityDecade")]
public class CapacityDecade : ParameterizedControlledFunctionalityDevice<ControlledDeviceSettings, ICapacityDecadeFunctionality>, IDeviceTypeIdentification
{
    public override string Name => Properties.Resources.C_CapacityDecade;

    /// <summary>
    /// Gives null when the controller does not implement ICapacityDecadeFunctionality.
    /// </summary>
    public override ICapacityDecadeFunctionality Realizer => Controller as ICapacityDecadeFunctionality;

    public DeviceTypes DeviceTypeId()
    {
        return DeviceTypes.CapacityDecade;
    }
    public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
    {
        return (Controller as IUncertaintyOfMeasurement).Uncertainty(measurmentValue, measurementFunction);
    }
}

[ComponentDataStoragePlace("CapacityDecade\\Second")]
public class CapacityDecadeSecond : CapacityDecade
{
    string m_DeviceName;
    public CapacityDecadeSecond(string name)
    {
        m_DeviceName = name;
    }
    /// <summary>
    /// Returns exactly the constructor argument, so a null name passes straight through.
    /// </summary>
    public override string Name => m_DeviceName;
}
