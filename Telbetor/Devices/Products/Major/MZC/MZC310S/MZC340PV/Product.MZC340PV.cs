/*
 * Defines an MZC310S-pattern product and its serial controller. The product supplies identity
 * (system id 128 and a name from Resources) and forwards uncertainty queries. The controller
 * closes the generic MZC340PV controller over MZC320S port communication. Its only addition is a
 * table that maps parameter names to memory offsets. The table is filled only in the constructor,
 * so every instance starts with the same entries.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MZC320S;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MZC340PV;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MZC.MZC310S.MZC340PV;


[ComponentDataStoragePlace("MZC340PV")]
public class MZC340PV : MZC310SPattern<MZC340PVSerialController, MZC320SSerialPortCommunication>,
    IUncertaintyOfMeasurement
{
    public override int DeviceSystemId => 128;

    public override string Name => Resources.MZC340PV;

    public UncertaintyOfMeasurementResult Uncertainty(
        double measurmentValue, MeasurementFunction measurementFunction)
    {
        // Changing how uncertainty is computed for this model happens in the calculator entry, not
        // here.
        return UncertaintyOfMeasurement.UncertaintyMZC340PV(measurmentValue,
            measurementFunction);
    }
}


[ComponentDataStoragePlace("MZC340PVSerialController")]
[ComponentDescription("CID_MZC340PVSerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.UnknowUntilProductInformationObtaining)]
public class MZC340PVSerialController : MZC340PVSerialController<MZC320SSerialPortCommunication>
{
    public MZC340PVSerialController()
    {
        // Keys from misc to lastUsed take one offset each, running 0 to 14 without gaps. Offset 15
        // is left unnamed before the coefficient block starts at 16.
        DeviceParameterMemoryLocation.Add("misc", 0);
        DeviceParameterMemoryLocation.Add("length", 1);
        DeviceParameterMemoryLocation.Add("bright", 2);
        DeviceParameterMemoryLocation.Add("language", 3);

        // The ten bank entries run in order, with lastBankN at offset 4 + N; for example,
        // lastBank7 sits at 11 and lastBank9 at 13.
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

        // Each coefficient is followed by its offset 4 further on, for example CoeffU_I1I2 at 16
        // and OffsetU_I1I2 at 20. Each name therefore reserves four positions before the next one,
        // and 40 to 63 stay unnamed.
        DeviceParameterMemoryLocation.Add("CoeffU_I1I2", 16);
        DeviceParameterMemoryLocation.Add("OffsetU_I1I2", 20);
        DeviceParameterMemoryLocation.Add("CoeffU_U2I2", 24);
        DeviceParameterMemoryLocation.Add("OffsetU_U2I2", 28);
        DeviceParameterMemoryLocation.Add("CoeffU_U1U2_550V", 32);
        DeviceParameterMemoryLocation.Add("OffsetU_U1U2_550V", 36);

        // maxF at 68 is followed by stOffUdcBit at 74, so 72 and 73 carry no name.
        DeviceParameterMemoryLocation.Add("minF", 64);
        DeviceParameterMemoryLocation.Add("maxF", 68);
        DeviceParameterMemoryLocation.Add("stOffUdcBit", 74);

        DeviceParameterMemoryLocation.Add("CoeffPremU_U1U2_900V", 88);
        DeviceParameterMemoryLocation.Add("OffsetPremU_U1U2_900V", 92);
        DeviceParameterMemoryLocation.Add("CoeffU_U1U2_900V", 96);
        DeviceParameterMemoryLocation.Add("OffsetU_U1U2_900V", 100);

        DeviceParameterMemoryLocation.Add("CoeffI", 112);
        DeviceParameterMemoryLocation.Add("OffsetI", 116);
        DeviceParameterMemoryLocation.Add("offsetRxH", 128);
        DeviceParameterMemoryLocation.Add("offsetXlH", 132);

        // These four entries step by 2 within each up/down pair (172, 174), and the second pair
        // starts 8 after the first (180).
        DeviceParameterMemoryLocation.Add("TEMP1Hup", 172);
        DeviceParameterMemoryLocation.Add("TEMP1Hdown", 174);
        DeviceParameterMemoryLocation.Add("TEMP2Hup", 180);
        DeviceParameterMemoryLocation.Add("TEMP2Hdown", 182);

        DeviceParameterMemoryLocation.Add("CoeffUst", 192);
        DeviceParameterMemoryLocation.Add("OffsetUst", 196);
        DeviceParameterMemoryLocation.Add("Rzw2", 204);
        DeviceParameterMemoryLocation.Add("Rzw3", 208);
        DeviceParameterMemoryLocation.Add("stOffUbBit", 212);
        // Metertype at 252 and CRC at 254 are the last names below 256, where the shared pattern
        // reads its first counter word.
        DeviceParameterMemoryLocation.Add("Metertype", 252);
        DeviceParameterMemoryLocation.Add("CRC", 254);
        // Offsets 260 and 262 are the ones ReadCounterC4 and ReadCounterC4Mirror use in the shared
        // pattern, so both reach the same two 16-bit words. The C2 pair at 256 and 258 has no key
        // in this table.
        DeviceParameterMemoryLocation.Add("licznik4P", 260);
        DeviceParameterMemoryLocation.Add("licznik4P(negacja)", 262);
    }
}
