/*
 * Exposes the battery tester's commands as methods. Each method builds its frame with the
 * communication object's FrameBuilder and passes it to SendSetting, which exchanges the frame and
 * then checks the device's confirmation. Read is the exception: it asks the communication object
 * for one register byte. The generic constraints tie the communication type and frame builder to
 * the battery tester's classes.
 */
using Telbetor.Devices.Eeprom;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.AKUTESTER1
{
    /// <summary>
    /// Battery tester controller: charging line, current and voltage settings (in units or as raw
    /// DAC codes), work mode, battery manager registers and the clock.
    /// </summary>
    public abstract class AKUTESTER1SerialController<TSerialPortCommunication, TFrameBuilder> : EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
        where TSerialPortCommunication : AKUTESTER1SerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : AKUTESTER1FrameBuilder, new()
    {
        public void SetControlLine(ushort controlLine) => SerialCommunication.SendSetting(SerialCommunication.FrameBuilder.CreateSetControlLineFrame(controlLine));

        /// <summary>
        /// The double is narrowed to float before framing, so any precision beyond float is lost.
        /// </summary>
        public void SetCurrent(double current) => SerialCommunication.SendSetting(SerialCommunication.FrameBuilder.CreateSetCurrentFrame((float)current));

        public void SetCurrentDac(ushort bit) => SerialCommunication.SendSetting(SerialCommunication.FrameBuilder.CreateSetCurrentDacFrame(bit));

        public void SetVoltage(double voltage) => SerialCommunication.SendSetting(SerialCommunication.FrameBuilder.CreateSetVoltageFrame((float)voltage));

        public void SetVoltageDac(ushort bit) => SerialCommunication.SendSetting(SerialCommunication.FrameBuilder.CreateSetVoltageDacFrame(bit));

        public void SetWorkMode(byte mode) => SerialCommunication.SendSetting(SerialCommunication.FrameBuilder.CreateSetWorkModeFrame(mode));

        /// <summary>
        /// A battery manager register write goes through SendSetting like the settings do, so it
        /// waits for the same confirmation.
        /// </summary>
        public void Write(byte address, byte data) => SerialCommunication.SendSetting(SerialCommunication.FrameBuilder.CreateBatmanWriteFrame(address, data));

        /// <summary>
        /// Unlike the other commands, the read expects one data byte back and returns it.
        /// </summary>
        public byte Read(byte address) => SerialCommunication.BatmanRead(address);

        public void SetRtc(int year, byte month, byte day, byte hour, byte minute, byte second) =>
            SerialCommunication.SendSetting(SerialCommunication.FrameBuilder.CreateSetRtcFrame(year, month, day, hour, minute, second));
    }
}
