/*
 * Controller for the UK calibrator. Once the base constructor has run, it registers each member of
 * the UK coefficient enum, then of the common coefficient enum, in DeviceParameterMemoryLocation.
 * Each entry is keyed by member name, with the enum value as its ushort memory location.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE01.UK;
using Telbetor.SF;
using Telbetor.ComponentModel;
using System;

namespace Telbetor.Devices.Products.Major.EVSE.EVSE01.UK
{
    [ComponentDataStoragePlace("UKEVSESerialController")]
    [ComponentDescription("CID_UKEVSESerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.BeforeCommunication)]
    public class UKSerialController : UKSerialController<UKSerialPortCommunication<UKFrameBuilder>, UKFrameBuilder>
    {

        public UKSerialController()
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
