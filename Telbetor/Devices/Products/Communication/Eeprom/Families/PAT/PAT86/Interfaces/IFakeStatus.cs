/*
 * Reads and writes float measurements and error words for one MeasureBoard per call, and resets
 * the protocol to its default.
 */
using Telbetor.Devices.ElvaLix.Enum;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;

public interface IFakeStatus
{
    void FakeMeasurementWrite(int measurementType, float measValue, MeasureBoard mb);
    float FakeMeasurementRead(int measurementType, MeasureBoard mb);

    void WriteErrorsToFakeDevice(ushort programError, ushort systemErrors, ushort chargingErrors, ushort chargingFlags, uint resultsFlags, ushort statusFlags, ushort batteryState, ushort warnings, MeasureBoard mb);
    void SetDefaultProtocol();
}
