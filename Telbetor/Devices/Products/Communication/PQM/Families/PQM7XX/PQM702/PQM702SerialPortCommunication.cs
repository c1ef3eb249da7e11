/*
 * Sets the PQM702 coefficient block to 162 bytes on top of the base exchange. The exchange is
 * built on the plain PQMDeviceFrameBuilder and keeps one try per session.
 */
using Telbetor.Devices.Communication.Collections;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Products.Communication.PQM.Containers;
using Telbetor.Devices.Products.Communication.PQM.Enums;

namespace Telbetor.Devices.Products.Communication.PQM.Families.PQM7XX.PQM702
{
    public class PQM702SerialPortCommunication<TFrameBuilder>: PQMDeviceSerialPortCommunication<PQMDeviceFrameBuilder>
    {
        public override int CoefficientArraySize
        {
            get { return 162; }
        }
    }
}
