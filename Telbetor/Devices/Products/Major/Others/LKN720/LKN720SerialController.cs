/*
 * Serial controller for the LKN720 whose constructor registers ten named coefficient addresses in
 * the parameter memory map.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKN720;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Others.LKN720
{
    /// <summary>
    /// <para>CID_LKN720SerialController</para>
    /// </summary>
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AfterDeviceInitialization)]
    [ComponentDataStoragePlace("LKN720SerialController")]
    [ComponentDescription("CID_LKN720SerialController")]
    public class LKN720SerialController : Telbetor.Devices.Products.Communication.Eeprom.Families.LKN720.LKN720SerialController<
        LKN720SerialPortCommunication<LKN720FrameBuilder>, LKN720FrameBuilder>
    {

        #region Ctor

        public LKN720SerialController() : base()
        {
            // Entries are not added in address order: IM is at 0x108, UM at 0x110, IS at 0x118,
            // battery at 0x120 and IM_UI at 0x128. Each A/B pair sits 4 bytes apart, so the ten
            // 4-byte slots cover 0x108 to 0x12F contiguously (0x108 + 10 × 4 = 0x130). A new entry
            // must not overlap this block.
            DeviceParameterMemoryLocation.Add("COEFF_UM_0_A", 0x110);
            DeviceParameterMemoryLocation.Add("COEFF_UM_0_B", 0x114);
            DeviceParameterMemoryLocation.Add("COEFF_IM_0_A", 0x108);
            DeviceParameterMemoryLocation.Add("COEFF_IM_0_B", 0x10C);
            DeviceParameterMemoryLocation.Add("COEFF_IS_0_A", 0x118);
            DeviceParameterMemoryLocation.Add("COEFF_IS_0_B", 0x11C);
            DeviceParameterMemoryLocation.Add("COEFF_U_BATTERY_A", 0x120);
            DeviceParameterMemoryLocation.Add("COEFF_U_BATTERY_B", 0x124);
            DeviceParameterMemoryLocation.Add("COEFF_IM_UI_0_A", 0x128);
            DeviceParameterMemoryLocation.Add("COEFF_IM_UI_0_B", 0x12C);
        }
        #endregion

    }
}
