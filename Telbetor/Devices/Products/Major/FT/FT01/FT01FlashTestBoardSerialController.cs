/*
 * Sets up the FT01 serial controller. The constructor marks its visible settings as NotDefined and
 * registers every Coefficients member in DeviceParameterMemoryLocation, keyed by its name, with
 * its numeric value cast to ushort as the location. The meter device names come from the PAT9x FT
 * list.
 */
using Telbetor.Devices.Eeprom.Extensions;
using Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01;
using Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98;
using Telbetor.ComponentModel;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.FT.FT01;

/// <summary>
/// Containes low level operations.
/// </summary>
[ComponentDataStoragePlace("FT01FTSerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Background)]
[ComponentDescription("CID_FT01FTSerialController")]
public class FT01FlashTestBoardSerialController : FT01FlashTestBoardSerialController<FT01FlashTestBoardSerialPortCommunication<FT01FlashTestBoardFrameBuilder>, FT01FlashTestBoardFrameBuilder>
{

    public FT01FlashTestBoardSerialController()
    {
        ControllerVisibleSettingsType = ControllerVisibleSettingsTypes.NotDefined;
        foreach (var name in Enum.GetValues(typeof(Coefficients)))
            DeviceParameterMemoryLocation.Add(Enum.GetName(typeof(Coefficients), name)!, (ushort)(Coefficients)name);
    }

    /// <summary>
    /// ToList builds a new list on every read, so a caller that changes the returned list leaves
    /// the PAT9x source unchanged.
    /// </summary>
    public override List<string> MeterDeviceNames => PAT9XConsts.Pat9xFtMeterDeviceNames.ToList();
}
