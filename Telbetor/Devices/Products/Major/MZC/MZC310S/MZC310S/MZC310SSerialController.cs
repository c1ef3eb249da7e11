/*
 * Gives the MZC310S family serial controller its table of named parameter addresses, which the
 * constructor registers in the inherited DeviceParameterMemoryLocation. There are 70 names, their
 * addresses run from 0 to 0xFE, and no two names share an address. The table is complete as soon
 * as the controller is constructed.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MZC310S;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MZC.MZC310S.MZC310S;

[ComponentDataStoragePlace("MZC310SSerialController")]
[ComponentDescription("CID_MZC310SSerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.LifetimeOf)]
public class MZC310SSerialController :
    Communication.Eeprom.Families.MZC310S.MZC310SSerialController<MZC310SSerialPortCommunication>
{
    /// <summary>
    /// Literals mix hex and decimal, so compare addresses by value when adding one. The list is in
    /// name order, not address order. Sorted by address, the widest gap runs from offsetUB at 196
    /// to nrSeryjny at 0xF0 (240).
    /// </summary>
    public MZC310SSerialController()
    {
        DeviceParameterMemoryLocation.Add("BatH", 0xBA);
        DeviceParameterMemoryLocation.Add("BatL", 0xB8);
        // bright at 2 is a separate slot from brightLo and brightHi at 0x48 and 0x49, which sit 1
        // apart.
        DeviceParameterMemoryLocation.Add("bright", 2);
        DeviceParameterMemoryLocation.Add("brightHi", 0x49);
        DeviceParameterMemoryLocation.Add("brightLo", 0x48);
        DeviceParameterMemoryLocation.Add("CRC", 0xFE);
        DeviceParameterMemoryLocation.Add("GalkaDOWN", 76);
        DeviceParameterMemoryLocation.Add("GalkaUP", 78);
        DeviceParameterMemoryLocation.Add("language", 3);
        // lastBank0 to lastBank9 take consecutive addresses 4 to 13, so bank n is at 4 + n; for
        // example, lastBank7 is at 11, and lastUsed follows at 14.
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
        // The Uln/Ull limits step by 4. The 220 variants take 16 to 28, the 230 variants take 32
        // to 44, and the nominal values follow at 48 to 60.
        DeviceParameterMemoryLocation.Add("maxUll220", 28);
        DeviceParameterMemoryLocation.Add("maxUll230", 44);
        DeviceParameterMemoryLocation.Add("maxUln220", 20);
        DeviceParameterMemoryLocation.Add("maxUln230", 36);
        // minF at 0x40 (64) and maxF at 0x44 (68) continue the 4-step run after nomUll230 at 60.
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
        // offsetH and offsetL (100, 108) interleave with wspKalibrH and wspKalibrL (0x60 = 96,
        // 0x68 = 104), each 4 apart.
        DeviceParameterMemoryLocation.Add("offsetH", 100);
        DeviceParameterMemoryLocation.Add("offsetL", 108);
        DeviceParameterMemoryLocation.Add("offsetRxH", 128);
        DeviceParameterMemoryLocation.Add("offsetRxL", 136);
        DeviceParameterMemoryLocation.Add("offsetUB", 196);
        DeviceParameterMemoryLocation.Add("offsetXlH", 132);
        DeviceParameterMemoryLocation.Add("offsetXlL", 140);
        // Rprz0 to Rprz4 step by 4 from 148, so Rprzn is at 148 + 4n; for example, Rprz3 is at
        // 160.
        DeviceParameterMemoryLocation.Add("Rprz0", 148);
        DeviceParameterMemoryLocation.Add("Rprz1", 152);
        DeviceParameterMemoryLocation.Add("Rprz2", 156);
        DeviceParameterMemoryLocation.Add("Rprz3", 160);
        DeviceParameterMemoryLocation.Add("Rprz4", 164);
        DeviceParameterMemoryLocation.Add("Rzw", 120);
        DeviceParameterMemoryLocation.Add("stOffUac", 84);
        DeviceParameterMemoryLocation.Add("stOffUdc", 92);
        // stOffUdcBit at 0x4A (74) lies between brightHi at 0x49 and GalkaDOWN at 76.
        DeviceParameterMemoryLocation.Add("stOffUdcBit", 0x4A);
        DeviceParameterMemoryLocation.Add("stUac", 80);
        DeviceParameterMemoryLocation.Add("stUdc", 88);
        DeviceParameterMemoryLocation.Add("TEMP1Hdown", 0xAE);
        DeviceParameterMemoryLocation.Add("TEMP1Hup", 0xAC);
        DeviceParameterMemoryLocation.Add("TEMP1Ldown", 0xAA);
        DeviceParameterMemoryLocation.Add("TEMP1Lup", 0xA8);
        DeviceParameterMemoryLocation.Add("TEMP2Hdown", 0xB6);
        // 180 is 0xB4, which places TEMP2Hup between TEMP2Ldown at 0xB2 and TEMP2Hdown at 0xB6 in
        // a run of addresses 2 apart.
        DeviceParameterMemoryLocation.Add("TEMP2Hup", 180);
        DeviceParameterMemoryLocation.Add("TEMP2Ldown", 0xB2);
        DeviceParameterMemoryLocation.Add("TEMP2Lup", 0xB0);
        DeviceParameterMemoryLocation.Add("Ukl", 124);
        DeviceParameterMemoryLocation.Add("wspKalibr", 112);
        DeviceParameterMemoryLocation.Add("wspKalibrH", 0x60);
        DeviceParameterMemoryLocation.Add("wspKalibrL", 0x68);
        DeviceParameterMemoryLocation.Add("wspKalibrVHL", 0x90);
        DeviceParameterMemoryLocation.Add("wspKalibUB", 0xC0);
        // nrSeryjny appears only in this table; the MZC320S and MZC330S controllers leave it out.
        DeviceParameterMemoryLocation.Add("nrSeryjny", 0xF0);
    }
}
