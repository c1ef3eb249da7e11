/*
 * Measuring board of the EVSE100, built on the MPIMP1 pattern. It sets its own device id, display
 * name and firmware file name, and it creates its EMC controller from itself.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Major.MPI.MPIMP1;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.EVSE.EVSE100.MeasBoard
{
    [ComponentDataStoragePlace("EVSE100MB")]
    public class EVSE100MeasBoard :
           MPIMP1Pattern<EVSE100MeasBoardSerialController,
               MPIMP1SerialPortCommunication<MPIMP1FrameBuilder>,
               MPIMP1FrameBuilder>
    {
        public EVSE100MeasBoard()
        {
            // The same board object is passed for both constructor arguments.
            EmcController = new MPIMP1EmcController(this, this);
        }

        public IEmcOrders EmcController { get; private set; }

        /// <summary>
        /// Returns the same id as EVSE100CrossControlBoard.
        /// </summary>
        public override int DeviceSystemId => 124;

        public override string Name => Resources.EVSE100MB;


        /// <summary>
        /// Builds the name from deviceType: for deviceType "A1" it gives
        /// "EVSE-100_MB_Firmware_A1.hex".
        /// </summary>
        public override string GetFirmwareFileName(string deviceType)
            => $"EVSE-100_MB_Firmware_{deviceType}.hex";

        /// <summary>
        /// Ignores deviceName and always returns Event.SaveDefaultCoeff.
        /// </summary>
        public override object GetDefaultCoeffsEvent(string deviceName)
            => Event.SaveDefaultCoeff;
    }
}
