/*
 * Sets the PQM703 coefficient block to 194 bytes, so LoadCoefficients expects a 200-byte reply.
 * The exchange uses the plain PQMDeviceFrameBuilder and one try per session.
 */
using Telbetor.Devices.Communication.Collections;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Products.Communication.PQM.Containers;
using Telbetor.Devices.Products.Communication.PQM.Enums;

namespace Telbetor.Devices.Products.Communication.PQM.Families.PQM7XX.PQM703
{
    public class PQM703SerialPortCommunication<TFrameBuilder>: PQMDeviceSerialPortCommunication<PQMDeviceFrameBuilder>
    {
        public override int CoefficientArraySize
        {
            get { return 194; }
        }
    }
}
