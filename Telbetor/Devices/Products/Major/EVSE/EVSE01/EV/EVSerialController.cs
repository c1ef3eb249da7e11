/*
 * Controller for the EVSE01 device. Its constructor runs after the base constructor and first
 * registers every member of the device coefficient enum, then every member of the common
 * coefficient enum, in DeviceParameterMemoryLocation. Each entry is keyed by member name and holds
 * the enum value cast to ushort as its memory location.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE01.EV;
using Telbetor.SF;
using Telbetor.ComponentModel;
using System;

namespace Telbetor.Devices.Products.Major.EVSE.EVSE01.EV
{
    [ComponentDataStoragePlace("EVSE01SerialController")]
    [ComponentDescription("CID_EVSE01SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.BeforeCommunication)]
    public class EVSerialController : EVSerialController<EVSerialPortCommunication<EVFrameBuilder>, EVFrameBuilder>
    {
        public EVSerialController()
            : base()
        {
            foreach (Enums.CoefficientsNamesEnum val in Enum.GetValues(typeof(Enums.CoefficientsNamesEnum)))
            {
                DeviceParameterMemoryLocation.Add(val.ToString(), (ushort)val);
            }

            foreach (CommonEnums.CommonCoefficientsNamesEnum val in Enum.GetValues(typeof(CommonEnums.CommonCoefficientsNamesEnum)))
            {
                DeviceParameterMemoryLocation.Add(val.ToString(), (ushort)val);
            }

        }

    }
}
