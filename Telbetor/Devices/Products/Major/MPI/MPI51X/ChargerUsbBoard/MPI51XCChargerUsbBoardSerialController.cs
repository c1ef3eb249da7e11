/*
 * Serial controller for the MPI-51X charger USB board. It builds on the EVSE100 charger board
 * controller, using the MPI-51X communication and frame builder types, supplies the MPI-51X meter
 * names, and splits the device name string into discovery fields.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.ChargerUsbBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.ChargerUsbBoard;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MPI.MPI51X.ChargerUsbBoard;

[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AfterDeviceOpen)]
[ComponentDescription("CID_MPI51XCUSerialController")]
[ComponentDataStoragePlace("MPI51XCUSerialController")]
public class MPI51XCChargerUsbBoardSerialController : EVSE100ChargerUsbBoardSerialController<MPI51XChargerUsbBoardSerialPortCommunication<MPI51XChargerUsbBoardFrameBuilder>, MPI51XChargerUsbBoardFrameBuilder>
{
    public MPI51XCChargerUsbBoardSerialController()
    {

    }

    public override List<string> MeterDeviceNames => MPI51XConsts.MPI51XMeterDeviceNames;

    /// <summary>
    /// Reads the device name string once and cuts fields from fixed positions. Any failure,
    /// including a string shorter than 21 characters, is caught and reported as OperationResult
    /// false with the exception message, instead of being thrown.
    /// </summary>
    public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
    {
        DeviceDiscoveryResult result = new DeviceDiscoveryResult();
        try
        {
            string tempString = SerialCommunication.ObtainDeviceName();

            // Seven characters, index 10 through 16.
            result.DeviceName = tempString[10..(10 + 7)];
            // When the string shows bootloader mode, the serial number is replaced by the Update
            // constant. Otherwise it is the first six characters.
            result.SerialNumber = Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.PAT86Upgrade.CheckBootloaderMode(tempString) ? Telbetor.Devices.ElvaLix.Containers.ElvaLixConsts.Update : tempString[0..6];
            // Index 6 and indexes 7–8 are joined with a dot, so the characters '2', '0', '3' give
            // "2.03".
            result.SoftwareVersion = tempString[6] + "." + tempString[7..(7 + 2)];
            // Four characters, index 17 through 20. This is the farthest slice, so it sets the
            // minimum length of 21.
            result.HardwareVersion = tempString[17..(17 + 4)];

            result.OperationResult = true;
        }
        catch (Exception ex)
        {
            result.OperationResult = false;
            result.ErrorMessage = ex.Message;
        }
        return result;
    }
}
