/*
 * Defines the MZC310S device as an MZC310S pattern bound to its serial controller and port
 * communication, with system id 0x01, a resource-based name, and uncertainty taken from the
 * MZC310S branch of UncertaintyOfMeasurement.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;

namespace Telbetor.Devices.Products.Major.MZC.MZC310S.MZC310S;

[ComponentDataStoragePlace(nameof(MZC310S))]
public class MZC310S : MZC310SPattern<MZC310SSerialController, Communication.Eeprom.Families.MZC310S.MZC310SSerialPortCommunication>, IUncertaintyOfMeasurement
{
    #region MZC310SPattern implementation

    public override int DeviceSystemId => 0x01;

    #endregion

    #region IUncertaintyOfMeasurement implementation

    public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
    {
        // Passes both arguments straight through with no checks of its own.
        return UncertaintyOfMeasurement.UncertaintyMZC310S(measurmentValue, measurementFunction);
    }

    #endregion

    public override string Name => Products.Major.Properties.Resources.MZC310S;
}
