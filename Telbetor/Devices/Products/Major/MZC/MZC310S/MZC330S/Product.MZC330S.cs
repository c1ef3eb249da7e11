/*
 * Binds an MZC310S-pattern product to its serial controller and MZC320S port communication. It
 * supplies a fixed system id and a name from Resources, and routes uncertainty queries to this
 * model's calculator entry.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MZC320S;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MZC.MZC310S.MZC330S;

[ComponentDataStoragePlace("MZC330S")]
public class MZC330S : MZC310SPattern<MZC330SSerialController, MZC320SSerialPortCommunication>,
    IUncertaintyOfMeasurement
{
    public override int DeviceSystemId => 66;

    public override string Name => Resources.MZC330S;

    public UncertaintyOfMeasurementResult Uncertainty(
        double measurmentValue, MeasurementFunction measurementFunction)
    {
        // Both arguments pass through unchanged, so all per-function handling lives in the shared
        // calculator.
        return UncertaintyOfMeasurement.UncertaintyMZC330S(measurmentValue, measurementFunction);
    }
}
