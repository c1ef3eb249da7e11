/*
 * Describes the PAT-9x measure board that talks over MPI, as a device pattern on the MPIMP1 base,
 * together with its serial controller. The pattern fixes the device id, display name, firmware
 * image choice and default-coefficient event, and builds its own EMC controller when constructed.
 * The serial controller supplies the meter names, the part of a device name used for matching, and
 * a fake-device default profile.
 */
using System.Collections.Generic;
using System.Linq;
using Telbetor.ComponentModel;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98.MeasureBoardMpi;
using Telbetor.Devices.Products.Major.MPI.MPIMP1;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.PAT.PAT9XMPI
{
    public class PAT9XMPIPattern : MPIMP1Pattern<PAT9XMPIPatternSerialController,
                                                 MPIMP1SerialPortCommunication<PAT98MeasureBoardMpiFrameBuilder>,
                                                 PAT98MeasureBoardMpiFrameBuilder>
    {
        public PAT9XMPIPattern()
        {
            // Built in the constructor so EmcController is set before any caller reads it; this
            // instance is passed for both constructor arguments.
            EmcController = new PAT9XMPIEmcController(this, this);
        }

        /// <summary>
        /// Declared with new, so it hides the base member: code that holds the object as an
        /// MPIMP1Pattern reads the base EmcController, not this one.
        /// </summary>
        public new IEmcOrders EmcController
        {
            get;
            private set;
        }

        public override int DeviceSystemId
        {
            get
            {
                return int.MaxValue;
            }
        }

        public override string Name
        {
            get
            {
                return Resources.PAT9XMPI;
            }
        }

        /// <summary>
        /// A device type equal to ElvaLixConsts.Fake picks the fake firmware image. Any other
        /// value, including null, picks the real one.
        /// </summary>
        public override string GetFirmwareFileName(string deviceType)
        {
            return
                deviceType ==
                ElvaLix.Containers.ElvaLixConsts.Fake
                    ? "PAT-9x_MB_MPI_Firmware_FAKE.hex"
                    : "PAT-9x_MB_MPI_Firmware.hex";
        }

        /// <summary>
        /// deviceName is ignored, so every device gets the same SaveDefaultCoeff event.
        /// </summary>
        public override object GetDefaultCoeffsEvent(string deviceName)
        {
            return Event.SaveDefaultCoeff;
        }
    }

    public class PAT9XMPIPatternSerialController : MPIMP1PatternSerialController<MPIMP1SerialPortCommunication<PAT98MeasureBoardMpiFrameBuilder>,
                                                                                 PAT98MeasureBoardMpiFrameBuilder>
    {
        public override List<string> MeterDeviceNames
        {
            get
            {
                // ToList builds a fresh list on every read, so callers can change it without
                // touching the shared constant names.
                return PAT9XConsts.Pat9xMpiMeterDeviceNames.ToList();
            }
        }

        public override string DeviceNameSubString(string deviceName)
        {
            // Takes the 7 characters from index 10 through 16; a name shorter than 17 characters
            // throws ArgumentOutOfRangeException, and a null name throws NullReferenceException.
            return deviceName.Substring(10, 7);
        }

        /// <summary>
        /// Loads the fake device's default protocol profile: fake measurement 67 set to 94.
        /// </summary>
        public void SetDefaultProtocol()
        {
            FakeMeasurementWrite(67, 94.0f);
        }
    }
}
