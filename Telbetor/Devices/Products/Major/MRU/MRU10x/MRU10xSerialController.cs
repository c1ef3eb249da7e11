/*
 * Maps parameter names to memory addresses for the MRU10x controller. That controller builds on
 * its own MRU10x communication and frame builder rather than on the MRU10 pattern classes. All the
 * logic is in the parameterless constructor, which registers 34 names with hexadecimal addresses
 * after the base constructor has run.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU10x;

namespace Telbetor.Devices.Products.Major.MRU.MRU10x
{
    [ComponentDataStoragePlace(nameof(MRU10xSerialController))]
    [ComponentDescription("CID_" + nameof(MRU10xSerialController))]
    [Telbetor.SF.DeviceControllerOpenAccessTime(Telbetor.SF.DeviceControllerOpenAccessTime.Delayed)]
    public class MRU10xSerialController : MRU10xSerialController<MRU10xSerialPortCommunication<MRU10xFrameBuilder>, MRU10xFrameBuilder>
    {
        public MRU10xSerialController()
            : base()
        {
            // Addresses are not added in ascending order, and the spacing varies. eeKl0 through
            // eeProgi_B3 use two-byte steps (0x7A4 to 0x7BE), and the eeUcal and eeIcal blocks use
            // four-byte steps. Only one byte separates eeTypMRU (0x7EE) from eeWait_NIE_E (0x7EF).
            DeviceParameterMemoryLocation.Add("eeCegi", 0x710);
            DeviceParameterMemoryLocation.Add("eeCegiCRC", 0x714);
            DeviceParameterMemoryLocation.Add("eeProgIN", 0x7E4);
            DeviceParameterMemoryLocation.Add("eeWait_NIE_E", 0x7EF);
            DeviceParameterMemoryLocation.Add("eeBladKC", 0x7F0);
            DeviceParameterMemoryLocation.Add("eeGw", 0x7F4);
            DeviceParameterMemoryLocation.Add("eeKl0", 0x7A4);
            DeviceParameterMemoryLocation.Add("eeKlD", 0x7A6);
            DeviceParameterMemoryLocation.Add("eeLOBAT_A", 0x7A8);
            DeviceParameterMemoryLocation.Add("eeLOBAT2_A", 0x7AA);
            DeviceParameterMemoryLocation.Add("eeLOBAT_B", 0x7AC);
            DeviceParameterMemoryLocation.Add("eeLOBAT2_B", 0x7AE);
            // The eeProgi slots are consecutive two-byte entries. For example, A3 sits at 0x7B0 +
            // 3 * 2 = 0x7B6, and B0 follows directly at 0x7B8.
            DeviceParameterMemoryLocation.Add("eeProgi_A0", 0x7B0);
            DeviceParameterMemoryLocation.Add("eeProgi_A1", 0x7B2);
            DeviceParameterMemoryLocation.Add("eeProgi_A2", 0x7B4);
            DeviceParameterMemoryLocation.Add("eeProgi_A3", 0x7B6);
            DeviceParameterMemoryLocation.Add("eeProgi_B0", 0x7B8);
            DeviceParameterMemoryLocation.Add("eeProgi_B1", 0x7BA);
            DeviceParameterMemoryLocation.Add("eeProgi_B2", 0x7BC);
            DeviceParameterMemoryLocation.Add("eeProgi_B3", 0x7BE);
            DeviceParameterMemoryLocation.Add("eeProg0_RA", 0x7E0);
            DeviceParameterMemoryLocation.Add("eeProg6V_RA", 0x7E2);
            // eewUN is registered late but has the lowest address in the 0x7A0 region, just below
            // eeKl0.
            DeviceParameterMemoryLocation.Add("eewUN", 0x7A0);
            DeviceParameterMemoryLocation.Add("eeIcal0", 0x7D0);
            DeviceParameterMemoryLocation.Add("eeIcal1", 0x7D4);
            DeviceParameterMemoryLocation.Add("eeIcal2", 0x7D8);
            DeviceParameterMemoryLocation.Add("eeIcal3", 0x7DC);
            DeviceParameterMemoryLocation.Add("eeUcal0", 0x7C0);
            DeviceParameterMemoryLocation.Add("eeUcal1", 0x7C4);
            DeviceParameterMemoryLocation.Add("eeUcal2", 0x7C8);
            DeviceParameterMemoryLocation.Add("eeUcal3", 0x7CC);
            // The two Licznik entries sit far below all other addresses, four bytes apart at 0x50
            // and 0x54.
            DeviceParameterMemoryLocation.Add("Licznik1", 0x50);
            DeviceParameterMemoryLocation.Add("Licznik2", 0x54);
            DeviceParameterMemoryLocation.Add("eeTypMRU", 0x7EE);
        }
    }
}
