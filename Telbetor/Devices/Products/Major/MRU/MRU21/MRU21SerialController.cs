/*
 * Maps named MRU-21 parameters to device memory addresses, and converts the serial number between
 * its text form and two 16-bit words in device memory. The constructor fills the inherited
 * DeviceParameterMemoryLocation table. SetSerialNumber and ObtainSerialNumber are inverse
 * encodings. The text loses its two-character prefix, the number is offset by 600000, and the
 * result is stored as a low word at SerialCommunication.SerialNumberAddress and a high word two
 * bytes above it. Reading joins the two words again, drops two leading digits and puts "AJ" in
 * front, using the inherited ReadUInt16 and WriteUInt16 for every memory access.
 */
namespace Telbetor.Devices.Products.Major.MRU.MRU21
{
    using System;
    using System.Globalization;
    using System.IO;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU20;

    /// <summary>
    /// Serial port controller for the MRU-21 device.
    /// </summary>
    [Telbetor.ComponentModel.ComponentDataStoragePlaceAttribute("MRU21SerialController")]
    [Telbetor.ComponentModel.ComponentDescriptionAttribute("CID_MRU21SerialController")]
    [Telbetor.SF.DeviceControllerOpenAccessTimeAttribute(Telbetor.SF.DeviceControllerOpenAccessTime.InLoadingOrUnloading)]
    public class MRU21SerialController : Telbetor.Devices.Products.Communication.Eeprom.Families.MRU20.MRU20SerialController<MRU20SerialPortCommunication<MRU20FrameBuilder>, MRU20FrameBuilder>
    {
        #region Конструкторы

        /// <summary>
        /// Initializes a new instance of the <see cref="MRU21SerialController"/> class.
        /// </summary>
        public MRU21SerialController()
        {
            // Each Add pairs a parameter name with a ushort address. Every address in this table
            // is a multiple of 4, and each _B entry sits 4 above its _A partner. The lines are
            // grouped by name, not by address, so read the numbers to see the layout: 0–156 holds
            // the first USE blocks, 160–236 UHE, 240–268 PRE, 272–348 IAC and 352–428 IDC.
            base.DeviceParameterMemoryLocation.Add("U_BATTERY_INT_A", (ushort)432);
            base.DeviceParameterMemoryLocation.Add("U_BATTERY_INT_B", (ushort)436);
            base.DeviceParameterMemoryLocation.Add("PRE_UHE_S0_A", (ushort)240);
            base.DeviceParameterMemoryLocation.Add("PRE_UHE_S0_B", (ushort)244);
            base.DeviceParameterMemoryLocation.Add("PRE_UHE_S1_A", (ushort)248);
            base.DeviceParameterMemoryLocation.Add("PRE_UHE_S1_B", (ushort)252);
            base.DeviceParameterMemoryLocation.Add("PRE_USE_S0_A", (ushort)256);
            base.DeviceParameterMemoryLocation.Add("PRE_USE_S0_B", (ushort)260);
            base.DeviceParameterMemoryLocation.Add("PRE_USE_S1_A", (ushort)264);
            base.DeviceParameterMemoryLocation.Add("PRE_USE_S1_B", (ushort)268);
            // Addresses 0–36 hold the 125 Hz USE pairs and 40–76 the 150 Hz pairs; the 0–156 USE
            // range ends with the DC group at 80–156.
            base.DeviceParameterMemoryLocation.Add("USE_125Hz_S0_40ms_A", (ushort)0);
            base.DeviceParameterMemoryLocation.Add("USE_125Hz_S0_40ms_B", (ushort)4);
            base.DeviceParameterMemoryLocation.Add("USE_125Hz_S1_40ms_A", (ushort)8);
            base.DeviceParameterMemoryLocation.Add("USE_125Hz_S1_40ms_B", (ushort)12);
            base.DeviceParameterMemoryLocation.Add("USE_125Hz_S2_40ms_A", (ushort)16);
            base.DeviceParameterMemoryLocation.Add("USE_125Hz_S2_40ms_B", (ushort)20);
            base.DeviceParameterMemoryLocation.Add("USE_125Hz_S3_40ms_A", (ushort)24);
            base.DeviceParameterMemoryLocation.Add("USE_125Hz_S3_40ms_B", (ushort)28);
            base.DeviceParameterMemoryLocation.Add("USE_125Hz_S3_120ms_A", (ushort)32);
            base.DeviceParameterMemoryLocation.Add("USE_125Hz_S3_120ms_B", (ushort)36);
            base.DeviceParameterMemoryLocation.Add("USE_150Hz_S0_33_3ms_A", (ushort)40);
            base.DeviceParameterMemoryLocation.Add("USE_150Hz_S0_33_3ms_B", (ushort)44);
            base.DeviceParameterMemoryLocation.Add("USE_150Hz_S1_33_3ms_A", (ushort)48);
            base.DeviceParameterMemoryLocation.Add("USE_150Hz_S1_33_3ms_B", (ushort)52);
            base.DeviceParameterMemoryLocation.Add("USE_150Hz_S2_33_3ms_A", (ushort)56);
            base.DeviceParameterMemoryLocation.Add("USE_150Hz_S2_33_3ms_B", (ushort)60);
            base.DeviceParameterMemoryLocation.Add("USE_150Hz_S3_33_3ms_A", (ushort)64);
            base.DeviceParameterMemoryLocation.Add("USE_150Hz_S3_33_3ms_B", (ushort)68);
            base.DeviceParameterMemoryLocation.Add("USE_150Hz_S3_100ms_A", (ushort)72);
            base.DeviceParameterMemoryLocation.Add("USE_150Hz_S3_100ms_B", (ushort)76);
            // These 120 ms and 100 ms USE pairs for S0–S2 are not next to their 40 ms and 33.3 ms
            // siblings at 0–76. They sit in the upper range at 560–604.
            base.DeviceParameterMemoryLocation.Add("USE_125Hz_S0_120ms_A", (ushort)560);
            base.DeviceParameterMemoryLocation.Add("USE_125Hz_S0_120ms_B", (ushort)564);
            base.DeviceParameterMemoryLocation.Add("USE_125Hz_S1_120ms_A", (ushort)568);
            base.DeviceParameterMemoryLocation.Add("USE_125Hz_S1_120ms_B", (ushort)572);
            base.DeviceParameterMemoryLocation.Add("USE_125Hz_S2_120ms_A", (ushort)576);
            base.DeviceParameterMemoryLocation.Add("USE_125Hz_S2_120ms_B", (ushort)580);
            base.DeviceParameterMemoryLocation.Add("USE_150Hz_S0_100ms_A", (ushort)584);
            base.DeviceParameterMemoryLocation.Add("USE_150Hz_S0_100ms_B", (ushort)588);
            base.DeviceParameterMemoryLocation.Add("USE_150Hz_S1_100ms_A", (ushort)592);
            base.DeviceParameterMemoryLocation.Add("USE_150Hz_S1_100ms_B", (ushort)596);
            base.DeviceParameterMemoryLocation.Add("USE_150Hz_S2_100ms_A", (ushort)600);
            base.DeviceParameterMemoryLocation.Add("USE_150Hz_S2_100ms_B", (ushort)604);
            // The _ZERO entries are single addresses with no A/B partner. USE_AC uses 608–636
            // (S0–S3 at 50 Hz, then at 60 Hz), USE_DC uses 640/644, UHE_AC 648/652, IAC 656/660
            // and IDC 664/668.
            base.DeviceParameterMemoryLocation.Add("USE_AC_S0_NET_50Hz_ZERO", (ushort)608);
            base.DeviceParameterMemoryLocation.Add("USE_AC_S1_NET_50Hz_ZERO", (ushort)612);
            base.DeviceParameterMemoryLocation.Add("USE_AC_S2_NET_50Hz_ZERO", (ushort)616);
            base.DeviceParameterMemoryLocation.Add("USE_AC_S3_NET_50Hz_ZERO", (ushort)620);
            base.DeviceParameterMemoryLocation.Add("USE_AC_S0_NET_60Hz_ZERO", (ushort)624);
            base.DeviceParameterMemoryLocation.Add("USE_AC_S1_NET_60Hz_ZERO", (ushort)628);
            base.DeviceParameterMemoryLocation.Add("USE_AC_S2_NET_60Hz_ZERO", (ushort)632);
            base.DeviceParameterMemoryLocation.Add("USE_AC_S3_NET_60Hz_ZERO", (ushort)636);
            base.DeviceParameterMemoryLocation.Add("UHE_125Hz_S0_40ms_A", (ushort)160);
            base.DeviceParameterMemoryLocation.Add("UHE_125Hz_S0_40ms_B", (ushort)164);
            base.DeviceParameterMemoryLocation.Add("UHE_125Hz_S1_40ms_A", (ushort)168);
            base.DeviceParameterMemoryLocation.Add("UHE_125Hz_S1_40ms_B", (ushort)172);
            base.DeviceParameterMemoryLocation.Add("UHE_125Hz_S2_40ms_A", (ushort)176);
            base.DeviceParameterMemoryLocation.Add("UHE_125Hz_S2_40ms_B", (ushort)180);
            base.DeviceParameterMemoryLocation.Add("UHE_125Hz_S3_40ms_A", (ushort)184);
            base.DeviceParameterMemoryLocation.Add("UHE_125Hz_S3_40ms_B", (ushort)188);
            base.DeviceParameterMemoryLocation.Add("UHE_125Hz_S3_120ms_A", (ushort)192);
            base.DeviceParameterMemoryLocation.Add("UHE_125Hz_S3_120ms_B", (ushort)196);
            base.DeviceParameterMemoryLocation.Add("UHE_150Hz_S0_33_3ms_A", (ushort)200);
            base.DeviceParameterMemoryLocation.Add("UHE_150Hz_S0_33_3ms_B", (ushort)204);
            base.DeviceParameterMemoryLocation.Add("UHE_150Hz_S1_33_3ms_A", (ushort)208);
            base.DeviceParameterMemoryLocation.Add("UHE_150Hz_S1_33_3ms_B", (ushort)212);
            base.DeviceParameterMemoryLocation.Add("UHE_150Hz_S2_33_3ms_A", (ushort)216);
            base.DeviceParameterMemoryLocation.Add("UHE_150Hz_S2_33_3ms_B", (ushort)220);
            base.DeviceParameterMemoryLocation.Add("UHE_150Hz_S3_33_3ms_A", (ushort)224);
            base.DeviceParameterMemoryLocation.Add("UHE_150Hz_S3_33_3ms_B", (ushort)228);
            base.DeviceParameterMemoryLocation.Add("UHE_150Hz_S3_100ms_A", (ushort)232);
            base.DeviceParameterMemoryLocation.Add("UHE_150Hz_S3_100ms_B", (ushort)236);
            base.DeviceParameterMemoryLocation.Add("UHE_AC_S3_NET_50Hz_ZERO", (ushort)648);
            base.DeviceParameterMemoryLocation.Add("UHE_AC_S3_NET_60Hz_ZERO", (ushort)652);
            base.DeviceParameterMemoryLocation.Add("USE_DC_S0_40ms_A", (ushort)80);
            base.DeviceParameterMemoryLocation.Add("USE_DC_S0_40ms_B", (ushort)84);
            base.DeviceParameterMemoryLocation.Add("USE_DC_S1_40ms_A", (ushort)88);
            base.DeviceParameterMemoryLocation.Add("USE_DC_S1_40ms_B", (ushort)92);
            base.DeviceParameterMemoryLocation.Add("USE_DC_S2_40ms_A", (ushort)96);
            base.DeviceParameterMemoryLocation.Add("USE_DC_S2_40ms_B", (ushort)100);
            base.DeviceParameterMemoryLocation.Add("USE_DC_S3_40ms_A", (ushort)104);
            base.DeviceParameterMemoryLocation.Add("USE_DC_S3_40ms_B", (ushort)108);
            base.DeviceParameterMemoryLocation.Add("USE_DC_S3_120ms_A", (ushort)112);
            base.DeviceParameterMemoryLocation.Add("USE_DC_S3_120ms_B", (ushort)116);
            base.DeviceParameterMemoryLocation.Add("USE_DC_S0_33_3ms_A", (ushort)120);
            base.DeviceParameterMemoryLocation.Add("USE_DC_S0_33_3ms_B", (ushort)124);
            base.DeviceParameterMemoryLocation.Add("USE_DC_S1_33_3ms_A", (ushort)128);
            base.DeviceParameterMemoryLocation.Add("USE_DC_S1_33_3ms_B", (ushort)132);
            base.DeviceParameterMemoryLocation.Add("USE_DC_S2_33_3ms_A", (ushort)136);
            base.DeviceParameterMemoryLocation.Add("USE_DC_S2_33_3ms_B", (ushort)140);
            base.DeviceParameterMemoryLocation.Add("USE_DC_S3_33_3ms_A", (ushort)144);
            base.DeviceParameterMemoryLocation.Add("USE_DC_S3_33_3ms_B", (ushort)148);
            base.DeviceParameterMemoryLocation.Add("USE_DC_S3_100ms_A", (ushort)152);
            base.DeviceParameterMemoryLocation.Add("USE_DC_S3_100ms_B", (ushort)156);
            base.DeviceParameterMemoryLocation.Add("USE_DC_S3_NET_50Hz_ZERO", (ushort)640);
            base.DeviceParameterMemoryLocation.Add("USE_DC_S3_NET_60Hz_ZERO", (ushort)644);
            // The IAC group fills 272–348, straight after the PRE pairs at 240–268, and its two
            // _ZERO entries are at 656 and 660.
            base.DeviceParameterMemoryLocation.Add("IAC_125_S0_40ms_A", (ushort)272);
            base.DeviceParameterMemoryLocation.Add("IAC_125_S0_40ms_B", (ushort)276);
            base.DeviceParameterMemoryLocation.Add("IAC_125_S1_40ms_A", (ushort)280);
            base.DeviceParameterMemoryLocation.Add("IAC_125_S1_40ms_B", (ushort)284);
            base.DeviceParameterMemoryLocation.Add("IAC_125_S2_40ms_A", (ushort)288);
            base.DeviceParameterMemoryLocation.Add("IAC_125_S2_40ms_B", (ushort)292);
            base.DeviceParameterMemoryLocation.Add("IAC_125_S3_40ms_A", (ushort)296);
            base.DeviceParameterMemoryLocation.Add("IAC_125_S3_40ms_B", (ushort)300);
            base.DeviceParameterMemoryLocation.Add("IAC_125_S3_120ms_A", (ushort)304);
            base.DeviceParameterMemoryLocation.Add("IAC_125_S3_120ms_B", (ushort)308);
            base.DeviceParameterMemoryLocation.Add("IAC_150_S0_33_3ms_A", (ushort)312);
            base.DeviceParameterMemoryLocation.Add("IAC_150_S0_33_3ms_B", (ushort)316);
            base.DeviceParameterMemoryLocation.Add("IAC_150_S1_33_3ms_A", (ushort)320);
            base.DeviceParameterMemoryLocation.Add("IAC_150_S1_33_3ms_B", (ushort)324);
            base.DeviceParameterMemoryLocation.Add("IAC_150_S2_33_3ms_A", (ushort)328);
            base.DeviceParameterMemoryLocation.Add("IAC_150_S2_33_3ms_B", (ushort)332);
            base.DeviceParameterMemoryLocation.Add("IAC_150_S3_33_3ms_A", (ushort)336);
            base.DeviceParameterMemoryLocation.Add("IAC_150_S3_33_3ms_B", (ushort)340);
            base.DeviceParameterMemoryLocation.Add("IAC_150_S3_100ms_A", (ushort)344);
            base.DeviceParameterMemoryLocation.Add("IAC_150_S3_100ms_B", (ushort)348);
            base.DeviceParameterMemoryLocation.Add("IAC_S3_NET_50Hz_ZERO", (ushort)656);
            base.DeviceParameterMemoryLocation.Add("IAC_S3_NET_60Hz_ZERO", (ushort)660);
            base.DeviceParameterMemoryLocation.Add("IDC_S0_40ms_A", (ushort)352);
            base.DeviceParameterMemoryLocation.Add("IDC_S0_40ms_B", (ushort)356);
            base.DeviceParameterMemoryLocation.Add("IDC_S1_40ms_A", (ushort)360);
            base.DeviceParameterMemoryLocation.Add("IDC_S1_40ms_B", (ushort)364);
            base.DeviceParameterMemoryLocation.Add("IDC_S2_40ms_A", (ushort)368);
            base.DeviceParameterMemoryLocation.Add("IDC_S2_40ms_B", (ushort)372);
            base.DeviceParameterMemoryLocation.Add("IDC_S3_40ms_A", (ushort)376);
            base.DeviceParameterMemoryLocation.Add("IDC_S3_40ms_B", (ushort)380);
            base.DeviceParameterMemoryLocation.Add("IDC_S3_120ms_A", (ushort)384);
            base.DeviceParameterMemoryLocation.Add("IDC_S3_120ms_B", (ushort)388);
            base.DeviceParameterMemoryLocation.Add("IDC_S0_33_3ms_A", (ushort)392);
            base.DeviceParameterMemoryLocation.Add("IDC_S0_33_3ms_B", (ushort)396);
            base.DeviceParameterMemoryLocation.Add("IDC_S1_33_3ms_A", (ushort)400);
            base.DeviceParameterMemoryLocation.Add("IDC_S1_33_3ms_B", (ushort)404);
            base.DeviceParameterMemoryLocation.Add("IDC_S2_33_3ms_A", (ushort)408);
            base.DeviceParameterMemoryLocation.Add("IDC_S2_33_3ms_B", (ushort)412);
            base.DeviceParameterMemoryLocation.Add("IDC_S3_33_3ms_A", (ushort)416);
            base.DeviceParameterMemoryLocation.Add("IDC_S3_33_3ms_B", (ushort)420);
            base.DeviceParameterMemoryLocation.Add("IDC_S3_100ms_A", (ushort)424);
            base.DeviceParameterMemoryLocation.Add("IDC_S3_100ms_B", (ushort)428);
            base.DeviceParameterMemoryLocation.Add("IDC_S3_NET_50Hz_ZERO", (ushort)664);
            base.DeviceParameterMemoryLocation.Add("IDC_S3_NET_60Hz_ZERO", (ushort)668);
            // The remaining single-purpose entries are spread over gaps between the groups:
            // battery and accumulator levels at 432–540, knob, temperature and
            // frequency-independent values at 544–556, and thresholds and cable or electrode
            // values at 672–696.
            base.DeviceParameterMemoryLocation.Add("KNOB_POSITION_A", (ushort)544);
            base.DeviceParameterMemoryLocation.Add("KNOB_POSITION_B", (ushort)548);
            base.DeviceParameterMemoryLocation.Add("C_RS_ELECTRODE", (ushort)680);
            base.DeviceParameterMemoryLocation.Add("D_RS_ELECTRODE", (ushort)684);
            base.DeviceParameterMemoryLocation.Add("FACTORY_RCONT_CABLE_RESISTANCE", (ushort)688);
            base.DeviceParameterMemoryLocation.Add("FACTORY_RE_2P_CABLE_RESISTANCE", (ushort)692);
            base.DeviceParameterMemoryLocation.Add("FACTORY_RE_3P_CABLE_RESISTANCE", (ushort)696);
            base.DeviceParameterMemoryLocation.Add("RS_I_DC_TRESHOLD", (ushort)676);
            base.DeviceParameterMemoryLocation.Add("RS_USE_DC_TRESHOLD", (ushort)672);
            base.DeviceParameterMemoryLocation.Add("TEMPERATURE_LIMIT", (ushort)552);
            base.DeviceParameterMemoryLocation.Add("U_ACCUMULATOR_LEVEL_1", (ushort)468);
            base.DeviceParameterMemoryLocation.Add("U_ACCUMULATOR_LEVEL_2", (ushort)472);
            base.DeviceParameterMemoryLocation.Add("U_ACCUMULATOR_LEVEL_3", (ushort)476);
            base.DeviceParameterMemoryLocation.Add("U_ACCUMULATOR_LEVEL_4", (ushort)480);
            base.DeviceParameterMemoryLocation.Add("U_ACCUMULATOR_LEVEL_5", (ushort)484);
            base.DeviceParameterMemoryLocation.Add("U_ACCUMULATOR_MEASURE_LEVEL_1", (ushort)524);
            base.DeviceParameterMemoryLocation.Add("U_ACCUMULATOR_MEASURE_LEVEL_2", (ushort)528);
            base.DeviceParameterMemoryLocation.Add("U_ACCUMULATOR_MEASURE_LEVEL_3", (ushort)532);
            base.DeviceParameterMemoryLocation.Add("U_ACCUMULATOR_MEASURE_LEVEL_4", (ushort)536);
            base.DeviceParameterMemoryLocation.Add("U_ACCUMULATOR_MEASURE_LEVEL_5", (ushort)540);
            base.DeviceParameterMemoryLocation.Add("U_BATTERY_LEVEL_1", (ushort)440);
            base.DeviceParameterMemoryLocation.Add("U_BATTERY_LEVEL_2", (ushort)444);
            base.DeviceParameterMemoryLocation.Add("U_BATTERY_LEVEL_3", (ushort)448);
            base.DeviceParameterMemoryLocation.Add("U_BATTERY_LEVEL_4", (ushort)452);
            base.DeviceParameterMemoryLocation.Add("U_BATTERY_LEVEL_5", (ushort)456);
            base.DeviceParameterMemoryLocation.Add("U_BATTERY_MEASURE_LEVEL_1", (ushort)496);
            base.DeviceParameterMemoryLocation.Add("U_BATTERY_MEASURE_LEVEL_2", (ushort)500);
            base.DeviceParameterMemoryLocation.Add("U_BATTERY_MEASURE_LEVEL_3", (ushort)504);
            base.DeviceParameterMemoryLocation.Add("U_BATTERY_MEASURE_LEVEL_4", (ushort)508);
            base.DeviceParameterMemoryLocation.Add("U_BATTERY_MEASURE_LEVEL_5", (ushort)512);
            // These S3P names map to the same addresses as IDC_S3_120ms_A/B (384/388) and
            // IDC_S3_100ms_A/B (424/428). Reads or writes through either name touch the same
            // memory.
            base.DeviceParameterMemoryLocation.Add("IDC_S3P_120ms_A", (ushort)384);
            base.DeviceParameterMemoryLocation.Add("IDC_S3P_120ms_B", (ushort)388);
            base.DeviceParameterMemoryLocation.Add("IDC_S3P_100ms_A", (ushort)424);
            base.DeviceParameterMemoryLocation.Add("IDC_S3P_100ms_B", (ushort)428);
            // FREQUENCY_METER is the only entry above 696, at 768.
            base.DeviceParameterMemoryLocation.Add("FREQUENCY_METER", (ushort)768);
        }

        #endregion Конструкторы

        #region Методы

        /// <summary>
        /// Encodes the text as a number and stores it as two consecutive 16-bit words. For example,
        /// "AJ1234" becomes 1234, then 601234 (0x00092C92), which is written as 11410 at
        /// SerialNumberAddress and 9 at SerialNumberAddress + 2.
        /// </summary>
        public override void SetSerialNumber(string serialNumber)
        {
            // The first two characters are dropped without being checked, so any prefix is
            // accepted. A string shorter than two characters makes Remove throw
            // ArgumentOutOfRangeException.
            serialNumber = serialNumber.Remove(0, 2);
            // The rest must parse as a decimal Int32 in the invariant culture; otherwise Convert
            // throws FormatException or OverflowException, and nothing has been written to the
            // device at that point.
            int number = Convert.ToInt32(serialNumber, CultureInfo.InvariantCulture);

            // add 600000 to number  
            number = 600000 + number;

            // The MemoryStream is used only to split the int into words: BinaryWriter writes its
            // four bytes little-endian, so the first ushort read back is the low 16 bits and the
            // second is the high 16 bits.
            MemoryStream mstream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(mstream);
            BinaryReader reader = new BinaryReader(mstream);

            writer.Write(number);
            // Rewinding is required because the write left the position at 4, and ReadUInt16 from
            // there would hit the end of the stream.
            mstream.Position = 0;
            // The low word goes first, at SerialNumberAddress; ObtainSerialNumber reads the words
            // back in this same order.
            base.WriteUInt16(base.SerialCommunication.SerialNumberAddress, reader.ReadUInt16());
            // The high word goes two bytes above. If the first write succeeds and this one throws,
            // only the low half of the new number is stored.
            base.WriteUInt16((ushort)(base.SerialCommunication.SerialNumberAddress + 2), reader.ReadUInt16());
        }

        /// <summary>
        /// Rebuilds the text form from the two stored words. For example, low 11410 and high 9 give
        /// 601234, then "1234" after dropping two digits, and finally "AJ1234".
        /// </summary>
        public override string ObtainSerialNumber()
        {
            ushort lowPart;
            MemoryStream mstream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(mstream);
            BinaryReader reader = new BinaryReader(mstream);
            string serialNumber = string.Empty;

            try
            {
                // Reads the low word at SerialNumberAddress and appends it little-endian to the
                // stream, in the same order SetSerialNumber wrote it.
                lowPart = base.ReadUInt16(base.SerialCommunication.SerialNumberAddress);
                writer.Write(lowPart);
                // Reads the high word two bytes above; appending it after the low word makes the
                // four stream bytes form the original 32-bit value.
                lowPart = base.ReadUInt16((ushort)(base.SerialCommunication.SerialNumberAddress + 2));
                writer.Write(lowPart);
            }
            catch (Exception)
            {
                // A failure in either read gives an empty string, even if the first read
                // succeeded; callers cannot tell a read error from an empty result in any other
                // way.
                return string.Empty;
            }

            mstream.Position = 0;
            // ReadUInt32 joins the words as low + high × 65536, so 11410 and 9 give 601234 and the
            // decimal string "601234".
            serialNumber = Convert.ToString(reader.ReadUInt32());

            // A stored 0, such as erased or never-written memory, is reported as "0001" instead of
            // going through digit removal.
            if (!serialNumber.Equals("0"))
            {
                // Dropping two digits undoes the 600000 offset only for stored values
                // 600000–609999, which come from written numbers 0–9999. For example, "AJ12" is
                // written as 600012 and read back as "AJ0012", while "AJ12345" is written as
                // 612345 and read back as "AJ2345". A nonzero stored value of one digit has no two
                // characters to drop, so Remove throws here, outside the try.
                serialNumber = serialNumber.Remove(0, 2);
            }
            else
            {
                serialNumber = "0001";
            }

            // The prefix is always "AJ", whatever two characters SetSerialNumber removed from its
            // input.
            serialNumber = "AJ" + serialNumber;
            return serialNumber;
        }

        #endregion Методы
    }
}
