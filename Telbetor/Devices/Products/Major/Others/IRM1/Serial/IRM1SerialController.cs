/*
 * Binds the IRM1 family serial controller to its serial port communication and frame builder, and
 * at construction fills DeviceParameterMemoryLocation with one entry per Coefficients value.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.Serial;
using Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.Serial.Enums;
using Telbetor.SF;
using System;

namespace Telbetor.Devices.Products.Major.Others.IRM1.Serial
{
    /// <summary>
    /// <para>CID_IRM1SerialController</para>
    /// </summary>
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AfterDeviceInitialization)]
    [ComponentDataStoragePlace("IRM1SerialController")]
    [ComponentDescription("CID_IRM1SerialController")]
    public class IRM1SerialController : Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.Serial.IRM1SerialController<
        IRM1SerialPortCommunication<IRM1FrameBuilder>, IRM1FrameBuilder>
    {
#region Ctor

        /// <summary>
        /// The base constructor runs before this body, so the settings type assigned here replaces
        /// any value the base set.
        /// </summary>
        public IRM1SerialController() : base()
        {
            // Both the controller settings and the coefficient map come from the device family;
            // each coefficient enum value is its memory address.
            ControllerVisibleSettingsType = ControllerVisibleSettingsTypes.NotDefined;
            // Each entry's key is the member's name, so a member named Gain with value 0x0010
            // becomes Gain mapped to 0x0010; the ushort cast keeps only the low 16 bits of each
            // value.
            foreach (Coefficients parameter in Enum.GetValues(typeof(Coefficients)))
                DeviceParameterMemoryLocation.Add(Enum.GetName(typeof(Coefficients), parameter), (ushort)parameter);
        }
#endregion

        public override double GetSupplyVoltageBit()
        {
            throw new NotImplementedException();
        }

    }
}
