/*
 * Gives the MZC320S family serial controller its named parameter addresses, which the constructor
 * adds to the inherited DeviceParameterMemoryLocation. The first 69 entries repeat
 * MZC310SSerialController's table except that nrSeryjny is left out. Eight more entries fill 0xCC
 * to 0xE4 and 0xFC, for 77 in all, each at its own address.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MZC320S;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MZC.MZC310S.MZC320S;

[ComponentDataStoragePlace("MZC320SSerialController")]
[ComponentDescription("CID_MZC320SSerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.LifetimeOf)]
public class MZC320SSerialController :
    Communication.Eeprom.Families.MZC320S.MZC320SSerialController<MZC320SSerialPortCommunication>
{
    public MZC320SSerialController()
    {
        // Entries are in name order, with hex and decimal literals mixed, so check a new address
        // against all the others by value.
        DeviceParameterMemoryLocation.Add("BatH", 0xBA);
        DeviceParameterMemoryLocation.Add("BatL", 0xB8);
        DeviceParameterMemoryLocation.Add("bright", 2);
        DeviceParameterMemoryLocation.Add("brightHi", 0x49);
        DeviceParameterMemoryLocation.Add("brightLo", 0x48);
        DeviceParameterMemoryLocation.Add("CRC", 0xFE);
        DeviceParameterMemoryLocation.Add("GalkaDOWN", 76);
        DeviceParameterMemoryLocation.Add("GalkaUP", 78);
        DeviceParameterMemoryLocation.Add("language", 3);
        // lastBank0 to lastBank9 map to 4 to 13, so bank n is at 4 + n, with lastUsed at 14.
        DeviceParameterMemoryLocation.Add("lastBank0", 4);
        DeviceParameterMemoryLocation.Add("lastBank1", 5);
        DeviceParameterMemoryLocation.Add("lastBank2", 6);
        DeviceParameterMemoryLocation.Add("lastBank3", 7);
        DeviceParameterMemoryLocation.Add("lastBank4", 8);
        DeviceParameterMemoryLocation.Add("lastBank5", 9);
        DeviceParameterMemoryLocation.Add("lastBank6", 10);
        DeviceParameterMemoryLocation.Add("lastBank7", 11);
        DeviceParameterMemoryLocation.Add("lastBank8", 12);
        DeviceParameterMemoryLocation.Add("lastBank9", 13);
        DeviceParameterMemoryLocation.Add("lastUsed", 14);
        DeviceParameterMemoryLocation.Add("length", 1);
        DeviceParameterMemoryLocation.Add("maxF", 0x44);
        // Limits for the 220 variants sit at 16 to 28 and for the 230 variants at 32 to 44, 4
        // apart. The nominal values follow at 48 to 60.
        DeviceParameterMemoryLocation.Add("maxUll220", 28);
        DeviceParameterMemoryLocation.Add("maxUll230", 44);
        DeviceParameterMemoryLocation.Add("maxUln220", 20);
        DeviceParameterMemoryLocation.Add("maxUln230", 36);
        DeviceParameterMemoryLocation.Add("minF", 0x40);
        DeviceParameterMemoryLocation.Add("minUll220", 24);
        DeviceParameterMemoryLocation.Add("minUll230", 40);
        DeviceParameterMemoryLocation.Add("minUln220", 16);
        DeviceParameterMemoryLocation.Add("minUln230", 32);
        DeviceParameterMemoryLocation.Add("misc", 0);
        DeviceParameterMemoryLocation.Add("nomUll220", 52);
        DeviceParameterMemoryLocation.Add("nomUll230", 60);
        DeviceParameterMemoryLocation.Add("nomUln220", 48);
        DeviceParameterMemoryLocation.Add("nomUln230", 56);
        DeviceParameterMemoryLocation.Add("offset", 116);
        // offsetH at 100 and offsetL at 108 alternate with wspKalibrH at 0x60 (96) and wspKalibrL
        // at 0x68 (104).
        DeviceParameterMemoryLocation.Add("offsetH", 100);
        DeviceParameterMemoryLocation.Add("offsetL", 108);
        DeviceParameterMemoryLocation.Add("offsetRxH", 128);
        DeviceParameterMemoryLocation.Add("offsetRxL", 136);
        DeviceParameterMemoryLocation.Add("offsetUB", 196);
        DeviceParameterMemoryLocation.Add("offsetXlH", 132);
        DeviceParameterMemoryLocation.Add("offsetXlL", 140);
        // Rprzn is at 148 + 4n, for n from 0 to 4.
        DeviceParameterMemoryLocation.Add("Rprz0", 148);
        DeviceParameterMemoryLocation.Add("Rprz1", 152);
        DeviceParameterMemoryLocation.Add("Rprz2", 156);
        DeviceParameterMemoryLocation.Add("Rprz3", 160);
        DeviceParameterMemoryLocation.Add("Rprz4", 164);
        DeviceParameterMemoryLocation.Add("Rzw", 120);
        DeviceParameterMemoryLocation.Add("stOffUac", 84);
        DeviceParameterMemoryLocation.Add("stOffUdc", 92);
        DeviceParameterMemoryLocation.Add("stOffUdcBit", 0x4A);
        DeviceParameterMemoryLocation.Add("stUac", 80);
        DeviceParameterMemoryLocation.Add("stUdc", 88);
        DeviceParameterMemoryLocation.Add("TEMP1Hdown", 0xAE);
        DeviceParameterMemoryLocation.Add("TEMP1Hup", 0xAC);
        DeviceParameterMemoryLocation.Add("TEMP1Ldown", 0xAA);
        DeviceParameterMemoryLocation.Add("TEMP1Lup", 0xA8);
        DeviceParameterMemoryLocation.Add("TEMP2Hdown", 0xB6);
        // 180 is 0xB4, which fills the slot between TEMP2Ldown at 0xB2 and TEMP2Hdown at 0xB6.
        DeviceParameterMemoryLocation.Add("TEMP2Hup", 180);
        DeviceParameterMemoryLocation.Add("TEMP2Ldown", 0xB2);
        DeviceParameterMemoryLocation.Add("TEMP2Lup", 0xB0);
        DeviceParameterMemoryLocation.Add("Ukl", 124);
        DeviceParameterMemoryLocation.Add("wspKalibr", 112);
        DeviceParameterMemoryLocation.Add("wspKalibrH", 0x60);
        DeviceParameterMemoryLocation.Add("wspKalibrL", 0x68);
        DeviceParameterMemoryLocation.Add("wspKalibrVHL", 0x90);
        DeviceParameterMemoryLocation.Add("wspKalibUB", 0xC0);
        // The entries added beyond the MZC310S table start here and step by 4 from 0xCC (204) to
        // 0xE4 (228), just past offsetUB at 196.
        DeviceParameterMemoryLocation.Add("Rzw2", 0xCC);
        DeviceParameterMemoryLocation.Add("Rzw3", 0xD0);
        // stOffUbBit at 0xD4 (212) sits in the 4-step run, unlike stOffUdcBit at 0x4A.
        DeviceParameterMemoryLocation.Add("stOffUbBit", 0xD4);
        // Ukl2 and Ukl3 (216, 220) follow Rzw2 and Rzw3 in the same order as Rzw at 120 and Ukl at
        // 124.
        DeviceParameterMemoryLocation.Add("Ukl2", 0xD8);
        DeviceParameterMemoryLocation.Add("Ukl3", 0xDC);
        // offsetRxL2 and offsetRxL3 at 0xE0 and 0xE4 (224, 228) are the highest addresses in the
        // 4-step run.
        DeviceParameterMemoryLocation.Add("offsetRxL2", 0xE0);
        DeviceParameterMemoryLocation.Add("offsetRxL3", 0xE4);
        // Metertype at 0xFC (252) is the last slot below CRC at 0xFE, in the space the MZC310S
        // table leaves empty after nrSeryjny.
        DeviceParameterMemoryLocation.Add("Metertype", 0xFC);
    }
}
