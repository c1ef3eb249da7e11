/*
 * Defines the MZC320S device on the same MZC310S pattern, bound to the MZC320S serial controller
 * and port communication, with system id 0x41, a resource-based name, and uncertainty from the
 * MZC320S branch of UncertaintyOfMeasurement.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;


namespace Telbetor.Devices.Products.Major.MZC.MZC310S.MZC320S;

[ComponentDataStoragePlace(nameof(MZC320S))]
public class MZC320S : MZC310SPattern<MZC320SSerialController, Communication.Eeprom.Families.MZC320S.MZC320SSerialPortCommunication>, IUncertaintyOfMeasurement
{
    #region MZC310SPattern implementation

    public override int DeviceSystemId => 0x41;

    #endregion

    #region IUncertaintyOfMeasurement implementation

    public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
    {
        // Hands both arguments over unchanged.
        return UncertaintyOfMeasurement.UncertaintyMZC320S(measurmentValue, measurementFunction);
    }

    #endregion

    public override string Name => Products.Major.Properties.Resources.MZC320S;
}
