/*
 * Describes the MIC-RS2 measurement board on top of the shared MICRSX measurement board pattern,
 * adding the values that are specific to this model: its system id, display name, firmware file,
 * upgrade packet size and the upper insulation measurement range. Its closed-controller test is
 * exposed through the IControllerTestability interface.
 */
using Telbetor.Devices.CrossDevice.Enums;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2501;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MICRSX;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MICRSX.MeasBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Properties;

namespace Telbetor.Devices.Products.Major.MIC.MICRSX.MICRS2.MeasBoard;

public class MICRS2MeasBoard : MICRSXMeasBoardPattern<MICRS2MeasBoardSerialController>, IUpgrade,
    IDiscoverableDeviceController, IControllerTestability, IMeasureRanges
{
    public override int DeviceSystemId => 146;
    public override string Name => Major.Properties.Resources.MICRS2;

    public string GetFirmwareFileName(string deviceTypes)
    {
        // Returns the same file name whatever deviceTypes is passed.
        return "MIC-RS2_MB_Firmware_HwB.hex";
    }

    public ushort GetUpgradePacketLength()
    {
        return MICRSXMeasureBoardUpgradeConsts.GetUpgradePacketLength;
    }

    /// <summary>
    /// Routes the interface call to the inherited TestClosedController.
    /// </summary>
    ControllerTestResult IControllerTestability.TestClosedController()
    {
        return TestClosedController();
    }

    public float GetRisoMaxMeasureRange()
    {
        // A fixed limit, not read from the device.
        return 2500;
    }
}
