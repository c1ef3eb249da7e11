/*
 * Current calibration: prepare a range by number, switch the current source on or off, and read a
 * float for each point number.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKN2500;

public interface ICurrentMeasCalibration
{
    void PrepareCurrentCalibration(int rangeNumber);

    float GetCurrentMeasurement(int pointNumber);

    void TurnOnCurrentSource();

    void TurnOffCurrentSource();
}
