/*
 * Frame builder that adds one request: get connected accessories, sent as a fixed command code
 * with an empty payload.
 */
namespace Telbetor.Devices.Products.Communication.PQM.Families.PQM707
{
    public class PQM707FrameBuilder : PQMDeviceFrameBuilder
    {
        internal byte[] CreateGetConnectedAccessories()
        {
            return CreateFrame(0x74, new byte[0]);
        }
    }
}
