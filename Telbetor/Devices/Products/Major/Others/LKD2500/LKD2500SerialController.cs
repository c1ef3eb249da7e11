/*
 * Serial controller for the LKD2500 whose constructor fills the parameter memory map from the
 * coefficient address enum.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKD2500;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKD2500.Enums;
using Telbetor.SF;
using System;

namespace Telbetor.Devices.Products.Major.Others.LKD2500
{
    /// <summary>
    /// <para>CID_LKD2500SerialController</para>
    /// </summary>
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AfterDeviceInitialization)]
    [ComponentDataStoragePlace("LKD2500SerialController")]
    [ComponentDescription("CID_LKD2500SerialController")]
    public class LKD2500SerialController : Telbetor.Devices.Products.Communication.Eeprom.Families.LKD2500.LKD2500SerialController<
        LKD2500SerialPortCommunication<LKD2500FrameBuilder>, LKD2500FrameBuilder>
    {

        #region Ctor

        public LKD2500SerialController() : base()
        {
            // Each enum member becomes one entry, keyed by its name and addressed by its numeric
            // value cast to ushort. Adding a member to the enum therefore adds a map entry with no
            // change here.
            foreach (CoefficientsAddressesEnum e in Enum.GetValues(typeof(CoefficientsAddressesEnum)))
            {
                DeviceParameterMemoryLocation.Add(e.ToString(), (ushort)e);
            }
        }
        #endregion

    }
}
