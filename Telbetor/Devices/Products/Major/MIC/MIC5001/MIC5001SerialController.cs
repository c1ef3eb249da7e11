/*
 * Defines the MIC5001 serial controller, built on the MIC2501 communication stack. Its constructor
 * registers EEPROM addresses with the same 8-byte A/B pair spacing as the MIC30 table, plus
 * CHARGING and DAC pairs. Port setup is overridden to fix line settings, timeouts and a write
 * delay before they are committed to the port.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2501;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MIC.MIC5001
{
    [ComponentDataStoragePlace("MIC5001SerialController")]
    [ComponentDescription("CID_MIC5001SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.OnceToSession)]
    public class MIC5001SerialController : MIC2501SerialController<MIC2501SerialPortCommunication<MIC2501FrameBuilder>, MIC2501FrameBuilder>
    {
        /// <summary>
        /// This list leaves out 0x0000–0x000F, 0x0020–0x0027 and 0x0058–0x005F, where the MIC30
        /// table keeps VOLT_0, VOLT_1, CURR_0 and CURR_7. The last pair ends at 0x008F.
        /// </summary>
        public MIC5001SerialController()
        {
            DeviceParameterMemoryLocation.Add("A_VOLT_2_DC", 0x0010);
            DeviceParameterMemoryLocation.Add("B_VOLT_2_DC", 0x0014);
            DeviceParameterMemoryLocation.Add("A_VOLT_3_DC", 0x0018);
            DeviceParameterMemoryLocation.Add("B_VOLT_3_DC", 0x001C);
            DeviceParameterMemoryLocation.Add("A_CURR_1_DC", 0x0028);
            DeviceParameterMemoryLocation.Add("B_CURR_1_DC", 0x002C);
            DeviceParameterMemoryLocation.Add("A_CURR_2_DC", 0x0030);
            DeviceParameterMemoryLocation.Add("B_CURR_2_DC", 0x0034);
            DeviceParameterMemoryLocation.Add("A_CURR_3_DC", 0x0038);
            DeviceParameterMemoryLocation.Add("B_CURR_3_DC", 0x003C);
            DeviceParameterMemoryLocation.Add("A_CURR_4_DC", 0x0040);
            DeviceParameterMemoryLocation.Add("B_CURR_4_DC", 0x0044);
            DeviceParameterMemoryLocation.Add("A_CURR_5_DC", 0x0048);
            DeviceParameterMemoryLocation.Add("B_CURR_5_DC", 0x004C);
            DeviceParameterMemoryLocation.Add("A_CURR_6_DC", 0x0050);
            DeviceParameterMemoryLocation.Add("B_CURR_6_DC", 0x0054);
            DeviceParameterMemoryLocation.Add("A_CURR_8_DC", 0x0060);
            DeviceParameterMemoryLocation.Add("B_CURR_8_DC", 0x0064);
            DeviceParameterMemoryLocation.Add("A_RCONT", 0x0068);
            DeviceParameterMemoryLocation.Add("B_RCONT", 0x006C);
            DeviceParameterMemoryLocation.Add("A_BAT", 0x0070);
            DeviceParameterMemoryLocation.Add("B_BAT", 0x0074);
            DeviceParameterMemoryLocation.Add("A_CHARGING", 0x0078);
            DeviceParameterMemoryLocation.Add("B_CHARGING", 0x007C);
            DeviceParameterMemoryLocation.Add("A_DAC_2", 0x0080);
            DeviceParameterMemoryLocation.Add("B_DAC_2", 0x0084);
            DeviceParameterMemoryLocation.Add("A_DAC_3", 0x0088);
            DeviceParameterMemoryLocation.Add("B_DAC_3", 0x008C);
        }

        public override bool ConfigureSerialPortInitialParameters()
        {
            // The current port properties are read first so that fields not set below keep their
            // values. If reading fails, false is returned before anything is changed.
            if (SerialPort.ImportPortProperties() == false)
                return false;

            var DeviceControlBlock = SerialPort.DeviceControlBlock;
            var Timeouts = SerialPort.Timeouts;
            var Delays = SerialPort.Delays;

            DeviceControlBlock.BaudRate = Baudrate.Bauds115200;
            DeviceControlBlock.Parity = Parity.Even;
            DeviceControlBlock.StopBits = StopBits.One;
            DeviceControlBlock.ByteSize = 8;
            DeviceControlBlock.EofCharacter = 0xC8;
            DeviceControlBlock.RtsControl = RtsControl.Enable;
            DeviceControlBlock.DtrControl = DtrControl.Disable;
            DeviceControlBlock.OutXCtsFlow = false;
            DeviceControlBlock.OutXDsrFlow = false;
            DeviceControlBlock.InX = false;
            DeviceControlBlock.OutX = false;

            Timeouts.ReadIntervalTimeout = 0;
            // Under the Win32 COMMTIMEOUTS rules these fields mirror, a zero interval disables the
            // limit between bytes, and reading n bytes may take n·1 + 5000 ms, so 10 bytes gives
            // 5010 ms.
            Timeouts.ReadTotalTimeoutConstant = 5000;
            Timeouts.ReadTotalTimeoutMultiplier = 1;
            // Writes get n·1 + 10 ms in the same way, so a 20-byte frame is allowed 30 ms.
            Timeouts.WriteTotalTimeoutConstant = 10;
            Timeouts.WriteTotalTimeoutMultiplier = 1;


            // The port waits 150 ms before writing.
            Delays.DelayMsBeforeSerialPortWrite = 150;

            // The edited blocks are staged on the port object here, and SetPortProperties below
            // applies them.
            SerialPort.SetDeviceControlBlock(DeviceControlBlock);
            SerialPort.SetTimeouts(Timeouts, Delays);
            SerialPort.Purge(true, true, true, true);

            // A failure at this last step throws InvalidPortSettingsException instead of returning
            // false as a failed import does, so callers must handle both outcomes.
            if (SerialPort.SetPortProperties() == true)
                return true;
            else
                throw new InvalidPortSettingsException();
        }
    }
}
