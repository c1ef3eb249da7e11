/*
 * Calibrator counterpart of the EV memory calls: it reads, edits by name or address and saves
 * calibrator memory, and returns a measured reference resistance as a float.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE01.UK;

public interface IUK
{
    void SaveMemoryCalibrator();
    byte[] ReadMemoryCalibrator();
    float GetFromInternalMemoryCalibrator(string parameterName);
    void SetIntoInternalMemoryCalibrator(string parameterName, float paramaterValue);
    void SetIntoInternalMemoryCalibrator(ushort address, byte value);
    float MeasRefResistanceCalibrator();
}
