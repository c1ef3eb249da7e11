/*
 * Represents the AKUTESTER1 tester as a product built on EepromProductPattern, whose Realizer
 * carries the command methods. Each public method converts its enum argument to the numeric width
 * the Realizer expects, byte or ushort, and forwards it; the two measurement calls skip the
 * Realizer's own methods and go straight to its SerialCommunication object. Calibration and
 * checking mode are both judged by whether device discovery reports success.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.AKUTESTER1;
using Telbetor.Devices.Products.Communication.Eeprom.Families.AKUTESTER1.Enums;
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX;

namespace Telbetor.Devices.Products.Major.Others.AKUTESTER1
{
    [ComponentDataStoragePlace("AKUTESTER1")]
    public class AKUTESTER1 : EepromProductPattern<AKUTESTER1SerialController, AKUTESTER1SerialPortCommunication<AKUTESTER1FrameBuilder>, AKUTESTER1FrameBuilder>, IAKUTESTER1Functionality, IMeasure, IBatman, ISetRtc
    {
        public override int DeviceSystemId => 95;

        public override string Name => nameof(AKUTESTER1);

        /// <summary>
        /// Discovery's OperationResult is the mode flag: a failed discovery gives false, a
        /// successful one true.
        /// </summary>
        public override bool CheckCalibrationMode()
        {
            return ObtainDeviceDiscoveryParameters().OperationResult;
        }

        public override bool CheckCheckingMode() => CheckCalibrationMode();

        public override void EnterCalibration()
        {

        }

        public override void EnterUserMode()
        {

        }

        /// <summary>
        /// The control-line enum comes from a separate Testers namespace; its value is sent as a
        /// ushort.
        /// </summary>
        public void SetControlLine(Telbetor.Devices.Testers.BatteryTester.AkuTester1.Enums.ControlLineSettings mode)
        {
            this.Realizer.SetControlLine((ushort)mode);
        }

        public void SetCurrent(double current)
        {
            this.Realizer.SetCurrent(current);
        }

        public void SetCurrentDac(ushort bit)
        {
            this.Realizer.SetCurrentDac(bit);
        }

        public void SetVoltage(double voltage)
        {
            this.Realizer.SetVoltage(voltage);
        }

        public void SetVoltageDac(ushort bit)
        {
            this.Realizer.SetVoltageDac(bit);
        }

        /// <summary>
        /// Mode is narrowed to byte, so only values within 0–255 reach the device unchanged.
        /// </summary>
        public void SetWorkMode(Mode mode)
        {
            this.Realizer.SetWorkMode((byte)mode);
        }

        /// <summary>
        /// Channel is narrowed to byte, and the read goes directly to SerialCommunication rather
        /// than through a Realizer method.
        /// </summary>
        public float NoScaleMeasure(MeasureChannel channel)
        {
            return this.Realizer.SerialCommunication.MeasureNoScale((byte)channel);
        }

        public float ScaleMeasure(MeasureChannel channel)
        {
            return this.Realizer.SerialCommunication.MeasureScale((byte)channel);
        }

        public void Write(byte address, byte data)
        {
            this.Realizer.Write(address, data);
        }

        public byte Read(byte address)
        {
            return this.Realizer.Read(address);
        }

        /// <summary>
        /// Year travels as an int while the other fields are bytes; no range checking happens here.
        /// </summary>
        public void SetRtc(int year, byte month, byte day, byte hour, byte minute, byte second)
        {
            this.Realizer.SetRtc(year, month, day, hour, minute, second);
        }
    }
}
