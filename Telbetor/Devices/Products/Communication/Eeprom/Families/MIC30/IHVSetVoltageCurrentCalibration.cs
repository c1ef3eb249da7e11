/*
 * A single calibration call taking HV_Voltage as a ushort.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30
{
    public interface IHVSetVoltageCurrentCalibration
    {
        void HVSetVoltageCurrentCalibration(ushort HV_Voltage);
    }
}
