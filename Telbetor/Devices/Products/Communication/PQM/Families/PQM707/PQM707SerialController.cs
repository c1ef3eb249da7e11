/*
 * Abstract generic controller with no members of its own. Its constraints require a PQM707
 * serial-port communication type and a PQM707 frame builder, both creatable with new(), and it
 * adds three controller interfaces.
 */
using Telbetor.Devices.Products.Communication.PQM.Enums;
using Telbetor.Devices.Products.Communication.PQM.Families.PQM707.Enums;
using Telbetor.Devices.Settings.Interfaces;

namespace Telbetor.Devices.Products.Communication.PQM.Families.PQM707
{
    public abstract class PQM707SerialController<TSerialPortCommunication, TFrameBuilder> :
        PQMDeviceSerialController<TSerialPortCommunication, TFrameBuilder>,
        IControllerTestability,
        ISettingsAutodetection,
        IDiscoverableDeviceController
        where TSerialPortCommunication : PQM707SerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : PQM707FrameBuilder, new()
    {
    }
}
