/*
 * Combines meter events with power-key and stop-key state. It adds access to single doubles by
 * IdValueEnum and to a list of double arrays, a GetMeasurements call, and the charging status.
 */
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix;

public interface IDeviceSource : IMeterEvent, IPowerKeyState, IStopButtonMode
{
    double GetDoubleValue(IdValueEnum id);

    List<double[]> GetDoubleArrayValues();

    void GetMeasurements();

    SmsContainerChargingStatus BatteryState { get; }
}
