/*
 * Serial controller for the LKN2500 whose constructor builds the parameter memory map from the
 * coefficient names enum.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKN2500;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKN2500.Enums;
using Telbetor.SF;
using System;

namespace Telbetor.Devices.Products.Major.Others.LKN2500
{
    /// <summary>
    /// <para>CID_LKN2500SerialController</para>
    /// </summary>
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AfterDeviceInitialization)]
    [ComponentDataStoragePlace("LKN2500SerialController")]
    [ComponentDescription("CID_LKN2500SerialController")]
    public class LKN2500SerialController : Telbetor.Devices.Products.Communication.Eeprom.Families.LKN2500.LKN2500SerialController<
        LKN2500SerialPortCommunication<LKN2500FrameBuilder>, LKN2500FrameBuilder>
    {

        #region Ctor

        public LKN2500SerialController() : base()
        {
            // Adds one entry per enum member, keyed by the member name and addressed by its
            // numeric value cast to ushort, so a new coefficient needs only a new enum member.
            foreach (CoefficientsNamesEnum e in Enum.GetValues(typeof(CoefficientsNamesEnum)))
            {
                DeviceParameterMemoryLocation.Add(e.ToString(), (ushort)e);
            }
        }
        #endregion

    }
}
