/*
 * Concrete serial controller for the measurement board: it creates its EMC controller and fills
 * DeviceParameterMemoryLocation with one entry per Coefficients value, keyed by name.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard.Enums;
using Telbetor.SF;
using System;

namespace Telbetor.Devices.Products.Major.MIC.MIC2511.MeasBoard
{

    [ComponentDataStoragePlace("MIC2511MBSerialController")]
    [ComponentDescription("CID_MIC2511MBSerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Software)]
    public class MIC2511MeasBoardSerialController : MIC2511MeasBoardSerialController<MIC2511MeasBoardSerialPortCommunication<MIC2511MeasBoardFrameBuilder>, MIC2511MeasBoardFrameBuilder>
    {
        public MIC2511MeasBoardSerialController()
        {
            EmcController = new MIC2511MeasBoardEmcController(this);

            ControllerVisibleSettingsType = ControllerVisibleSettingsTypes.NotDefined;
            // Each Coefficients member is stored under its name with its numeric value as a
            // ushort; for example, a member with value 12 maps to 12. The (int) unbox requires the
            // enum's underlying type to be int, and values above 65535 would wrap in an unchecked
            // ushort cast.
            foreach (var value in Enum.GetValues(typeof(Coefficients)))
                DeviceParameterMemoryLocation.Add(Enum.GetName(typeof(Coefficients), value), (ushort)(int)value);
        }

        public IEmcOrders EmcController { get; private set; }
    }

}
