using Telbetor.Devices.Products.Communication.Eeprom.Families.AKUTESTER1.Enums;
using Telbetor.Devices.Testers.BatteryTester.AkuTester1.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.AKUTESTER1
{
    /// <summary>
    /// Settings of the battery tester.
    /// </summary>
    public interface IAKUTESTER1Functionality
    {
        void SetControlLine(ControlLineSettings mode);

        void SetCurrent(double current);

        void SetCurrentDac(ushort bit);

        void SetVoltage(double voltage);

        void SetVoltageDac(ushort bit);

        void SetWorkMode(Mode mode);
    }

    /// <summary>
    /// Measurement of one channel, raw or scaled by the device's coefficients.
    /// </summary>
    public interface IMeasure
    {
        float NoScaleMeasure(MeasureChannel channel);

        float ScaleMeasure(MeasureChannel channel);
    }

    /// <summary>
    /// Register access to the battery manager, with 8-bit addresses.
    /// </summary>
    public interface IBatman
    {
        void Write(byte address, byte data);

        byte Read(byte address);
    }
}
