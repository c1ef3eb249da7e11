/*
 * Serial controller for the measuring board. Apart from a default-protocol method for the fake
 * device, it adds nothing to the MPIMP1 base controller.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1;
using Telbetor.Devices.Products.Major.MPI.MPIMP1;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.EVSE.EVSE100.MeasBoard
{
    [ComponentDataStoragePlace("EVSE100MBSerialController")]
    [ComponentDescription("CID_EVSE100MBSerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.LessThan30Sec)]
    public class EVSE100MeasBoardSerialController : MPIMP1PatternSerialController<MPIMP1SerialPortCommunication<MPIMP1FrameBuilder>, MPIMP1FrameBuilder>
    {

        public EVSE100MeasBoardSerialController()
        {
        }

        /// <summary>
        /// Loads the fake device's default protocol profile: fake measurement 67 set to 94.
        /// </summary>
        public void SetDefaultProtocol()
        {
            // Makes a single FakeMeasurementWrite call. No other fake value is reset, so the rest
            // keep what they held before.
            FakeMeasurementWrite(67, 94.0f);
        }

    }
}
