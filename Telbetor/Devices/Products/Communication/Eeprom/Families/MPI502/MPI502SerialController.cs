/*
 * Gives callers the MPI502 meter's measurement, relay and RCD current commands by forwarding each
 * call to the typed serial communication object and returning its result unchanged.
 * GenerateTestRcdCurrent is the only one that runs its command inside a background procedure with
 * an operating message. ConfigureSerialPortInitialParameters imports the current port settings,
 * overrides them with 9600 baud, 8 data bits, even parity, one stop bit and fixed timeouts, and
 * writes them back. GetSupplyVoltageBit is answered by the low-battery measurement.
 */
using System;
using Telbetor.ComponentModel;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Container;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Enum;
using Telbetor.Devices.Products.Properties;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502
{
    /// <summary>
    /// Both type parameters must have a parameterless constructor, and the frame builder type must
    /// be an MPI502FrameBuilder.
    /// </summary>
    public abstract class MPI502SerialController<TSerialPortCommunication, TFrameBuilder> : EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
        where TSerialPortCommunication : MPI502SerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : MPI502FrameBuilder, new()
    {
        public override String CoeffABattery { get { return "COEF_BATTERY_A"; } }
        public override String CoeffBBattery { get { return "COEF_BATTERY_B"; } }

        public RmsAvgResult MeasurePreVoltage(PreVoltageChannel channel)
        {
            return SerialCommunication.MeasurePreVoltage(channel);
        }

        /// <summary>
        /// PE resistance channels use the loop-voltage command, and the enum value becomes the
        /// channel number. MeasureLoopVoltage adds a 32-second wait for the four PE resistance
        /// channels.
        /// </summary>
        public LoopVoltageMeasurementResult MeasureRpe(ResistancePEChannel channel)
        {
            return SerialCommunication.MeasureLoopVoltage((UInt16)channel); ;
        }

        public LoopVoltageMeasurementResult MeasureLoopVoltage(LoopVoltageChannel channel)
        {
            return SerialCommunication.MeasureLoopVoltage((UInt16)channel); ;
        }

        public void SetRelayOff()
        {
            SerialCommunication.SetRelayOff();
        }

        public void GenerateRcdCurrent(Byte current)
        {
            SerialCommunication.GenerateRcdCurrent(current);
        }

        /// <summary>
        /// Sends nothing and only reads the 10-byte reply that GenerateRcdCurrent leaves on the
        /// port, so it belongs after that call.
        /// </summary>
        public void CheckGenerateCalibrationRcdCurrent()
        {
            SerialCommunication.CheckGenerateRcdCurrent();
        }

        public void GenerateTestRcdCurrent(SignalType signalType, RcdCurrentRange currentRange, RCDMultiplier multiplierType)
        {
            // The delegate returns null because the command sends a frame and reads no reply.
            BackgroundProcedureController.Run(new BackgroundProcedure(delegate
            {
                SerialCommunication.GenerateTestRcdCurrent(signalType, currentRange, multiplierType);
                return null;
            }), global::Telbetor.Devices.Properties.Resources.M_Operating);
        }

        public float MeasureRcdRE(RcdREChannel channel)
        {
            return SerialCommunication.MeasureRCDRE(channel);
        }

        public float MeasureLowBat()
        {
            return SerialCommunication.MeasureLowBat();
        }

        public RBeepRContVoltageCurrentResistanceMeasurementResult MeasureRBeepRContVoltageCurrentResistance(RContRBeepChannel channel, RContRBeepDacValue dacValue)
        {
            return SerialCommunication.MeasureRBeepRContUIR(channel, dacValue);
        }

        public float MeasureRBeepRContGenerator(RContRBeepChannel channel, UInt16 dacValue)
        {
            return SerialCommunication.MeasureRBeepRContGenerator(channel, dacValue);
        }

        public DeviceCounters ReadResetCounters(Boolean clearCounters)
        {
            return SerialCommunication.ReadResetCounters(clearCounters);
        }

        #region implementations

        /// <summary>
        /// Returns false if the existing port properties cannot be imported, but throws
        /// InvalidPortSettingsException if the adjusted ones cannot be applied.
        /// </summary>
        public override Boolean ConfigureSerialPortInitialParameters()
        {
            if (!SerialPort.ImportPortProperties())
            {
                return false;
            }

            var controlBlock = SerialPort.DeviceControlBlock;
            var timeouts = SerialPort.Timeouts;
            var delays = SerialPort.Delays;

            controlBlock.BaudRate = Telbetor.IO.SerialCommunication.Advanced.Baudrate.Bauds9600;
            controlBlock.Parity = Telbetor.IO.SerialCommunication.Advanced.Parity.EvenParity;
            controlBlock.StopBits = Telbetor.IO.SerialCommunication.Advanced.StopBits.ONESTOPBIT;
            controlBlock.ByteSize = 8;
            controlBlock.EofCharacter = 0xC8;
            controlBlock.RtsControl = Telbetor.IO.SerialCommunication.Advanced.RtsControl.Enabled;
            controlBlock.DtrControl = Telbetor.IO.SerialCommunication.Advanced.DtrControl.Disabled;
            controlBlock.OutXCtsFlow = false;
            controlBlock.OutXDsrFlow = false;
            controlBlock.InX = false;
            controlBlock.OutX = false;

            // Reads may pause 150 ms between bytes and may take 20000 ms plus 50 ms per requested
            // byte in total, so a 30-byte reply gets 21500 ms.
            timeouts.ReadIntervalTimeout = 150;
            timeouts.ReadTotalTimeoutConstant = 20000;
            timeouts.ReadTotalTimeoutMultiplier = 50;
            timeouts.WriteTotalTimeoutConstant = 1000;
            timeouts.WriteTotalTimeoutMultiplier = 10;

            SerialPort.SetDeviceControlBlock(controlBlock);
            SerialPort.SetTimeouts(timeouts, delays);
            // Discards pending input and output in both directions before the settings are
            // committed.
            SerialPort.Purge(true, true, true, true);

            if (!SerialPort.SetPortProperties())
            {
                throw new Telbetor.IO.SerialCommunication.InvalidPortSettingsException();
            }

            return true;
        }

        /// <summary>
        /// The single-precision battery reading is widened to Double.
        /// </summary>
        public override Double GetSupplyVoltageBit()
        {
            return MeasureLowBat();
        }


        #endregion implementations
    }
}
