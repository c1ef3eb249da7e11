/*
 * Opens the serial link for MICRSX measurement boards. It loads the port's current properties,
 * overwrites framing, flow control and timing, clears the buffers and commits the result.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.MICRSX;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MICRSX.MeasBoard;

namespace Telbetor.Devices.Products.Major.MIC.MICRSX
{
    public class MICRSXMeasBoardPatternSerialController : MICRSXMeasBoardSerialController<MICRSXMeasBoardSerialPortCommunication<MICRSXFrameBuilder>, MICRSXFrameBuilder>
    {
        public override bool ConfigureSerialPortInitialParameters()
        {
            // A failed import returns false, but a failed commit below throws
            // InvalidPortSettingsException, so callers face two different failure paths.
            if (!SerialPort.ImportPortProperties())
                return false;

            var dcb = SerialPort.DeviceControlBlock;
            var timeouts = SerialPort.Timeouts;
            var delays = SerialPort.Delays;

            // Sets 19200 baud, 8 data bits, even parity and one stop bit, with RTS held on, DTR
            // off and no hardware or XON/XOFF flow control.
            dcb.BaudRate = Telbetor.IO.SerialCommunication.Advanced.Baudrate.Bauds19200;
            dcb.Parity = Telbetor.IO.SerialCommunication.Advanced.Parity.EvenParity;
            dcb.StopBits = Telbetor.IO.SerialCommunication.Advanced.StopBits.One;
            dcb.ByteSize = (byte)8;
            dcb.EofCharacter = (byte)0xC8;
            dcb.RtsControl = Telbetor.IO.SerialCommunication.Advanced.RtsControl.Enable;
            dcb.DtrControl = Telbetor.IO.SerialCommunication.Advanced.DtrControl.Disable;
            dcb.OutXCtsFlow = false;
            dcb.OutXDsrFlow = false;
            dcb.InX = false;
            dcb.OutX = false;


            timeouts.ReadIntervalTimeout = 0;
            timeouts.ReadTotalTimeoutConstant = 5000;
            timeouts.ReadTotalTimeoutMultiplier = 0x01;
            timeouts.WriteTotalTimeoutConstant = 0x0A;
            timeouts.WriteTotalTimeoutMultiplier = 0x01;
            // 0x96 is 150, in milliseconds per the field name.
            delays.DelayMsBeforeSerialPortWrite = 0x96;

            // The edited blocks go back to the port before the purge and the final commit.
            SerialPort.SetDeviceControlBlock(dcb);
            SerialPort.SetTimeouts(timeouts, delays);
            SerialPort.Purge(true, true, true, true);
            if (!SerialPort.SetPortProperties())
                throw new Telbetor.IO.SerialCommunication.InvalidPortSettingsException();
            return true;
        }
    }
}
