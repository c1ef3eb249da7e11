/*
 * Serial controller for the LKO720 whose constructor registers named parameter addresses in the
 * memory map. These are a battery divider and a reference voltage, five gain groups of X, Y, Z and
 * AUX, four offsets and a clock tuning value.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKO720;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Others.LKO720
{
    /// <summary>
    /// <para>CID_LKO720SerialController</para>
    /// </summary>
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AfterDeviceInitialization)]
    [ComponentDataStoragePlace("LKO720SerialController")]
    [ComponentDescription("CID_LKO720SerialController")]
    public class LKO720SerialController : Telbetor.Devices.Products.Communication.Eeprom.Families.LKO720.LKO720SerialController
        <LKO720SerialPortCommunication<LKO720FrameBuilder>, LKO720FrameBuilder>
    {
        #region Ctor

        public LKO720SerialController() : base()
        {
            // The battery divider and reference voltage take the 4-byte slots at 0x18 and 0x1C,
            // just below the gain table.
            DeviceParameterMemoryLocation.Add("BATTERY_DIVIDER", 0x18);
            DeviceParameterMemoryLocation.Add("REF_VOLTAGE", 0x1C);
            // Gain group n starts at 0x20 + 0x10 × n, with X, Y, Z and AUX in consecutive 4-byte
            // slots; for example, G3 starts at 0x50 and its AUX is at 0x5C.
            DeviceParameterMemoryLocation.Add("G0_X", 0x20);
            DeviceParameterMemoryLocation.Add("G0_Y", 0x24);
            DeviceParameterMemoryLocation.Add("G0_Z", 0x28);
            DeviceParameterMemoryLocation.Add("G0_AUX", 0x2C);
            DeviceParameterMemoryLocation.Add("G1_X", 0x30);
            DeviceParameterMemoryLocation.Add("G1_Y", 0x34);
            DeviceParameterMemoryLocation.Add("G1_Z", 0x38);
            DeviceParameterMemoryLocation.Add("G1_AUX", 0x3C);
            DeviceParameterMemoryLocation.Add("G2_X", 0x40);
            DeviceParameterMemoryLocation.Add("G2_Y", 0x44);
            DeviceParameterMemoryLocation.Add("G2_Z", 0x48);
            DeviceParameterMemoryLocation.Add("G2_AUX", 0x4C);
            DeviceParameterMemoryLocation.Add("G3_X", 0x50);
            DeviceParameterMemoryLocation.Add("G3_Y", 0x54);
            DeviceParameterMemoryLocation.Add("G3_Z", 0x58);
            DeviceParameterMemoryLocation.Add("G3_AUX", 0x5C);
            DeviceParameterMemoryLocation.Add("G4_X", 0x60);
            DeviceParameterMemoryLocation.Add("G4_Y", 0x64);
            DeviceParameterMemoryLocation.Add("G4_Z", 0x68);
            DeviceParameterMemoryLocation.Add("G4_AUX", 0x6C);
            // The offsets step by 2 bytes, from 0x70 to 0x76, so each slot is half the width of a
            // gain slot and a wider value would run into the next one.
            DeviceParameterMemoryLocation.Add("OFFSET_X", 0x70);
            DeviceParameterMemoryLocation.Add("OFFSET_Y", 0x72);
            DeviceParameterMemoryLocation.Add("OFFSET_Z", 0x74);
            DeviceParameterMemoryLocation.Add("OFFSET_AUX", 0x76);
            // Clock tuning follows at 0x78, right after the 2-byte OFFSET_AUX slot.
            DeviceParameterMemoryLocation.Add("CLOCK_TUNING", 0x78);
        }
        #endregion   
    }
}
