/*
 * Builds a serial controller by reusing the MRU200 serial controller, with that family's serial
 * port communication and frame builder as its generic arguments. The only code of its own is the
 * constructor, which fills the inherited DeviceParameterMemoryLocation collection with string
 * keys, each paired with an integer. The base constructor runs first, and then the entries are
 * added in one fixed sequence. Keys ending in _A and _B share one integer, and the three
 * BATTERY_TEMP keys share another, so several names resolve to the same number. Taken together,
 * the integers cover every value from 0 to 173, grouped by key family as traced below.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.FS.Families.MRU200;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MRU.MRU120;

/// <summary>
/// The three attributes attach a storage place key, a description key and the FS open-access time
/// to the class. The generic arguments select MRU200SerialPortCommunication built on
/// MRU200FrameBuilder, plus that same frame builder. The class declares no members besides the
/// constructor, so everything other than the parameter entries below is inherited.
/// </summary>
[ComponentDataStoragePlace("MRU120SerialController")]
[ComponentDescription("CID_MRU120SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.FS)]
public class MRU120SerialController : MRU200SerialController<MRU200SerialPortCommunication<MRU200FrameBuilder>, MRU200FrameBuilder>
{
    /// <summary>
    /// The base class constructor runs before this body, so these entries are added after anything
    /// the base puts into DeviceParameterMemoryLocation. Each key is written exactly once in this
    /// body. The result of adding a key twice, or a key the base already holds, depends on how that
    /// collection's Add handles duplicates, so look for an existing entry before adding a new name.
    /// </summary>
    public MRU120SerialController()
    {
        // These four keys sit outside the per-frequency tables. Both IACGENERATOR_UDIV keys map to
        // 119 and both BATTERY_R0 keys map to 118. Together they fill the two numbers between the
        // IMPACT entries (115 to 117) and the AUTOZERO entries (120 to 123) that are added much
        // later.
        DeviceParameterMemoryLocation.Add("COEF_IACGENERATOR_UDIV_A", 119);
        DeviceParameterMemoryLocation.Add("COEF_IACGENERATOR_UDIV_B", 119);
        DeviceParameterMemoryLocation.Add("COEF_BATTERY_R0_A", 118);
        DeviceParameterMemoryLocation.Add("COEF_BATTERY_R0_B", 118);

        // The U_SE table uses the numbers 0 to 29 in three blocks of ten, one per frequency: 16HZ
        // starts at 0, 50HZ at 10 and 60HZ at 20. Within a block, NORM R0 to R4 take offsets 0 to
        // 4 and EXT R0 to R4 take offsets 5 to 9, and each _A key and its _B twin get the same
        // number. For example, COEF_U_SE_60HZ_EXT_R2 is 20 + 5 + 2 = 27.
        DeviceParameterMemoryLocation.Add("COEF_U_SE_50HZ_NORM_R0_A", 10);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_50HZ_NORM_R0_B", 10);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_60HZ_NORM_R0_A", 20);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_60HZ_NORM_R0_B", 20);
        // Each group lists 50HZ, then 60HZ, then 16HZ, yet 16HZ holds the lowest numbers. The
        // order of the Add calls therefore does not follow the numbers, so read the values rather
        // than the positions when looking for a matching or free slot.
        DeviceParameterMemoryLocation.Add("COEF_U_SE_16HZ_NORM_R0_A", 0);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_16HZ_NORM_R0_B", 0);

        DeviceParameterMemoryLocation.Add("COEF_U_SE_50HZ_NORM_R1_A", 11);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_50HZ_NORM_R1_B", 11);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_60HZ_NORM_R1_A", 21);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_60HZ_NORM_R1_B", 21);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_16HZ_NORM_R1_A", 1);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_16HZ_NORM_R1_B", 1);

        DeviceParameterMemoryLocation.Add("COEF_U_SE_50HZ_NORM_R2_A", 12);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_50HZ_NORM_R2_B", 12);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_60HZ_NORM_R2_A", 22);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_60HZ_NORM_R2_B", 22);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_16HZ_NORM_R2_A", 2);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_16HZ_NORM_R2_B", 2);

        DeviceParameterMemoryLocation.Add("COEF_U_SE_50HZ_NORM_R3_A", 13);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_50HZ_NORM_R3_B", 13);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_60HZ_NORM_R3_A", 23);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_60HZ_NORM_R3_B", 23);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_16HZ_NORM_R3_A", 3);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_16HZ_NORM_R3_B", 3);

        DeviceParameterMemoryLocation.Add("COEF_U_SE_50HZ_NORM_R4_A", 14);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_50HZ_NORM_R4_B", 14);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_60HZ_NORM_R4_A", 24);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_60HZ_NORM_R4_B", 24);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_16HZ_NORM_R4_A", 4);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_16HZ_NORM_R4_B", 4);

        // The EXT half of the U_SE table starts at the block base plus 5. So 50HZ EXT R0 is 10 + 5
        // = 15, and 16HZ EXT R4 is 0 + 5 + 4 = 9, the last number in the 16HZ block.
        DeviceParameterMemoryLocation.Add("COEF_U_SE_50HZ_EXT_R0_A", 15);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_50HZ_EXT_R0_B", 15);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_60HZ_EXT_R0_A", 25);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_60HZ_EXT_R0_B", 25);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_16HZ_EXT_R0_A", 5);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_16HZ_EXT_R0_B", 5);

        DeviceParameterMemoryLocation.Add("COEF_U_SE_50HZ_EXT_R1_A", 16);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_50HZ_EXT_R1_B", 16);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_60HZ_EXT_R1_A", 26);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_60HZ_EXT_R1_B", 26);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_16HZ_EXT_R1_A", 6);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_16HZ_EXT_R1_B", 6);

        DeviceParameterMemoryLocation.Add("COEF_U_SE_50HZ_EXT_R2_A", 17);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_50HZ_EXT_R2_B", 17);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_60HZ_EXT_R2_A", 27);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_60HZ_EXT_R2_B", 27);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_16HZ_EXT_R2_A", 7);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_16HZ_EXT_R2_B", 7);

        DeviceParameterMemoryLocation.Add("COEF_U_SE_50HZ_EXT_R3_A", 18);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_50HZ_EXT_R3_B", 18);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_60HZ_EXT_R3_A", 28);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_60HZ_EXT_R3_B", 28);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_16HZ_EXT_R3_A", 8);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_16HZ_EXT_R3_B", 8);

        DeviceParameterMemoryLocation.Add("COEF_U_SE_50HZ_EXT_R4_A", 19);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_50HZ_EXT_R4_B", 19);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_60HZ_EXT_R4_A", 29);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_60HZ_EXT_R4_B", 29);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_16HZ_EXT_R4_A", 9);
        DeviceParameterMemoryLocation.Add("COEF_U_SE_16HZ_EXT_R4_B", 9);

        // The U_SES table repeats the U_SE layout shifted by 30: 16HZ starts at 30, 50HZ at 40 and
        // 60HZ at 50. NORM R0 to R4 sit at offsets 0 to 4 and EXT R0 to R4 at offsets 5 to 9. For
        // example, COEF_U_SES_50HZ_NORM_R1 is 40 + 1 = 41.
        DeviceParameterMemoryLocation.Add("COEF_U_SES_50HZ_NORM_R0_A", 40);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_50HZ_NORM_R0_B", 40);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_60HZ_NORM_R0_A", 50);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_60HZ_NORM_R0_B", 50);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_16HZ_NORM_R0_A", 30);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_16HZ_NORM_R0_B", 30);

        DeviceParameterMemoryLocation.Add("COEF_U_SES_50HZ_NORM_R1_A", 41);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_50HZ_NORM_R1_B", 41);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_60HZ_NORM_R1_A", 51);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_60HZ_NORM_R1_B", 51);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_16HZ_NORM_R1_A", 31);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_16HZ_NORM_R1_B", 31);

        DeviceParameterMemoryLocation.Add("COEF_U_SES_50HZ_NORM_R2_A", 42);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_50HZ_NORM_R2_B", 42);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_60HZ_NORM_R2_A", 52);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_60HZ_NORM_R2_B", 52);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_16HZ_NORM_R2_A", 32);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_16HZ_NORM_R2_B", 32);

        DeviceParameterMemoryLocation.Add("COEF_U_SES_50HZ_NORM_R3_A", 43);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_50HZ_NORM_R3_B", 43);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_60HZ_NORM_R3_A", 53);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_60HZ_NORM_R3_B", 53);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_16HZ_NORM_R3_A", 33);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_16HZ_NORM_R3_B", 33);

        DeviceParameterMemoryLocation.Add("COEF_U_SES_50HZ_NORM_R4_A", 44);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_50HZ_NORM_R4_B", 44);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_60HZ_NORM_R4_A", 54);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_60HZ_NORM_R4_B", 54);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_16HZ_NORM_R4_A", 34);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_16HZ_NORM_R4_B", 34);

        // For the EXT rows of U_SES, 50HZ EXT R3 works out as 40 + 5 + 3 = 48 and 16HZ EXT R0 as
        // 30 + 5 = 35. The table ends at 60HZ EXT R4 = 50 + 5 + 4 = 59, directly below the IAC
        // table's first number, 60.
        DeviceParameterMemoryLocation.Add("COEF_U_SES_50HZ_EXT_R0_A", 45);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_50HZ_EXT_R0_B", 45);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_60HZ_EXT_R0_A", 55);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_60HZ_EXT_R0_B", 55);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_16HZ_EXT_R0_A", 35);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_16HZ_EXT_R0_B", 35);

        DeviceParameterMemoryLocation.Add("COEF_U_SES_50HZ_EXT_R1_A", 46);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_50HZ_EXT_R1_B", 46);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_60HZ_EXT_R1_A", 56);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_60HZ_EXT_R1_B", 56);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_16HZ_EXT_R1_A", 36);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_16HZ_EXT_R1_B", 36);

        DeviceParameterMemoryLocation.Add("COEF_U_SES_50HZ_EXT_R2_A", 47);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_50HZ_EXT_R2_B", 47);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_60HZ_EXT_R2_A", 57);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_60HZ_EXT_R2_B", 57);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_16HZ_EXT_R2_A", 37);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_16HZ_EXT_R2_B", 37);

        DeviceParameterMemoryLocation.Add("COEF_U_SES_50HZ_EXT_R3_A", 48);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_50HZ_EXT_R3_B", 48);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_60HZ_EXT_R3_A", 58);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_60HZ_EXT_R3_B", 58);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_16HZ_EXT_R3_A", 38);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_16HZ_EXT_R3_B", 38);

        DeviceParameterMemoryLocation.Add("COEF_U_SES_50HZ_EXT_R4_A", 49);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_50HZ_EXT_R4_B", 49);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_60HZ_EXT_R4_A", 59);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_60HZ_EXT_R4_B", 59);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_16HZ_EXT_R4_A", 39);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_16HZ_EXT_R4_B", 39);

        // The U_SES_RESISTIVITY table covers only R0 to R3, so each frequency block holds eight
        // numbers instead of ten: 16HZ starts at 150, 50HZ at 158 and 60HZ at 166. NORM R0 to R3
        // take offsets 0 to 3 and EXT R0 to R3 take offsets 4 to 7. For example, 60HZ EXT R1 is
        // 166 + 4 + 1 = 171, and the table's top value of 173 is the largest number used in this
        // constructor.
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_50HZ_NORM_R0_A", 158);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_50HZ_NORM_R0_B", 158);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_60HZ_NORM_R0_A", 166);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_60HZ_NORM_R0_B", 166);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_16HZ_NORM_R0_A", 150);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_16HZ_NORM_R0_B", 150);

        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_50HZ_NORM_R1_A", 159);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_50HZ_NORM_R1_B", 159);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_60HZ_NORM_R1_A", 167);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_60HZ_NORM_R1_B", 167);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_16HZ_NORM_R1_A", 151);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_16HZ_NORM_R1_B", 151);

        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_50HZ_NORM_R2_A", 160);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_50HZ_NORM_R2_B", 160);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_60HZ_NORM_R2_A", 168);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_60HZ_NORM_R2_B", 168);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_16HZ_NORM_R2_A", 152);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_16HZ_NORM_R2_B", 152);

        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_50HZ_NORM_R3_A", 161);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_50HZ_NORM_R3_B", 161);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_60HZ_NORM_R3_A", 169);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_60HZ_NORM_R3_B", 169);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_16HZ_NORM_R3_A", 153);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_16HZ_NORM_R3_B", 153);

        // EXT rows in the resistivity table start at offset 4, not at 5 as in U_SE and U_SES, so
        // 50HZ EXT R0 is 158 + 4 = 162. Applying the ten-wide layout of the earlier tables here
        // would run into the next frequency's block.
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_50HZ_EXT_R0_A", 162);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_50HZ_EXT_R0_B", 162);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_60HZ_EXT_R0_A", 170);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_60HZ_EXT_R0_B", 170);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_16HZ_EXT_R0_A", 154);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_16HZ_EXT_R0_B", 154);

        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_50HZ_EXT_R1_A", 163);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_50HZ_EXT_R1_B", 163);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_60HZ_EXT_R1_A", 171);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_60HZ_EXT_R1_B", 171);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_16HZ_EXT_R1_A", 155);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_16HZ_EXT_R1_B", 155);

        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_50HZ_EXT_R2_A", 164);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_50HZ_EXT_R2_B", 164);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_60HZ_EXT_R2_A", 172);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_60HZ_EXT_R2_B", 172);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_16HZ_EXT_R2_A", 156);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_16HZ_EXT_R2_B", 156);

        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_50HZ_EXT_R3_A", 165);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_50HZ_EXT_R3_B", 165);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_60HZ_EXT_R3_A", 173);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_60HZ_EXT_R3_B", 173);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_16HZ_EXT_R3_A", 157);
        DeviceParameterMemoryLocation.Add("COEF_U_SES_RESISTIVITY_16HZ_EXT_R3_B", 157);

        // The IAC table runs only from R2 to R4, so each frequency block is six wide: 16HZ at 60,
        // 50HZ at 66 and 60HZ at 72. NORM R2 to R4 take offsets 0 to 2 and EXT R2 to R4 take
        // offsets 3 to 5, with the offset being the range number minus 2. For example, 60HZ EXT R4
        // is 72 + 3 + 2 = 77. No IAC keys for R0 or R1 are added here.
        DeviceParameterMemoryLocation.Add("COEF_IAC_50HZ_NORM_R2_A", 66);
        DeviceParameterMemoryLocation.Add("COEF_IAC_50HZ_NORM_R2_B", 66);
        DeviceParameterMemoryLocation.Add("COEF_IAC_60HZ_NORM_R2_A", 72);
        DeviceParameterMemoryLocation.Add("COEF_IAC_60HZ_NORM_R2_B", 72);
        DeviceParameterMemoryLocation.Add("COEF_IAC_16HZ_NORM_R2_A", 60);
        DeviceParameterMemoryLocation.Add("COEF_IAC_16HZ_NORM_R2_B", 60);

        DeviceParameterMemoryLocation.Add("COEF_IAC_50HZ_NORM_R3_A", 67);
        DeviceParameterMemoryLocation.Add("COEF_IAC_50HZ_NORM_R3_B", 67);
        DeviceParameterMemoryLocation.Add("COEF_IAC_60HZ_NORM_R3_A", 73);
        DeviceParameterMemoryLocation.Add("COEF_IAC_60HZ_NORM_R3_B", 73);
        DeviceParameterMemoryLocation.Add("COEF_IAC_16HZ_NORM_R3_A", 61);
        DeviceParameterMemoryLocation.Add("COEF_IAC_16HZ_NORM_R3_B", 61);

        DeviceParameterMemoryLocation.Add("COEF_IAC_50HZ_NORM_R4_A", 68);
        DeviceParameterMemoryLocation.Add("COEF_IAC_50HZ_NORM_R4_B", 68);
        DeviceParameterMemoryLocation.Add("COEF_IAC_60HZ_NORM_R4_A", 74);
        DeviceParameterMemoryLocation.Add("COEF_IAC_60HZ_NORM_R4_B", 74);
        DeviceParameterMemoryLocation.Add("COEF_IAC_16HZ_NORM_R4_A", 62);
        DeviceParameterMemoryLocation.Add("COEF_IAC_16HZ_NORM_R4_B", 62);

        // For the EXT rows of IAC, 50HZ EXT R2 is 66 + 3 + 0 = 69. Likewise, 16HZ EXT R4 is 60 + 3
        // + 2 = 65, just below the start of the 50HZ block at 66.
        DeviceParameterMemoryLocation.Add("COEF_IAC_50HZ_EXT_R2_A", 69);
        DeviceParameterMemoryLocation.Add("COEF_IAC_50HZ_EXT_R2_B", 69);
        DeviceParameterMemoryLocation.Add("COEF_IAC_60HZ_EXT_R2_A", 75);
        DeviceParameterMemoryLocation.Add("COEF_IAC_60HZ_EXT_R2_B", 75);
        DeviceParameterMemoryLocation.Add("COEF_IAC_16HZ_EXT_R2_A", 63);
        DeviceParameterMemoryLocation.Add("COEF_IAC_16HZ_EXT_R2_B", 63);

        DeviceParameterMemoryLocation.Add("COEF_IAC_50HZ_EXT_R3_A", 70);
        DeviceParameterMemoryLocation.Add("COEF_IAC_50HZ_EXT_R3_B", 70);
        DeviceParameterMemoryLocation.Add("COEF_IAC_60HZ_EXT_R3_A", 76);
        DeviceParameterMemoryLocation.Add("COEF_IAC_60HZ_EXT_R3_B", 76);
        DeviceParameterMemoryLocation.Add("COEF_IAC_16HZ_EXT_R3_A", 64);
        DeviceParameterMemoryLocation.Add("COEF_IAC_16HZ_EXT_R3_B", 64);

        DeviceParameterMemoryLocation.Add("COEF_IAC_50HZ_EXT_R4_A", 71);
        DeviceParameterMemoryLocation.Add("COEF_IAC_50HZ_EXT_R4_B", 71);
        DeviceParameterMemoryLocation.Add("COEF_IAC_60HZ_EXT_R4_A", 77);
        DeviceParameterMemoryLocation.Add("COEF_IAC_60HZ_EXT_R4_B", 77);
        DeviceParameterMemoryLocation.Add("COEF_IAC_16HZ_EXT_R4_A", 65);
        DeviceParameterMemoryLocation.Add("COEF_IAC_16HZ_EXT_R4_B", 65);

        // The IAC_CLAMPS table covers R3 to R6 and continues straight after the IAC table in
        // eight-wide blocks: 16HZ at 78, 50HZ at 86 and 60HZ at 94. NORM R3 to R6 take offsets 0
        // to 3 and EXT R3 to R6 take offsets 4 to 7, with the offset being the range number minus
        // 3, plus 4 for EXT. For example, 16HZ EXT R5 is 78 + 4 + 2 = 84.
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_50HZ_NORM_R3_A", 86);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_50HZ_NORM_R3_B", 86);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_60HZ_NORM_R3_A", 94);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_60HZ_NORM_R3_B", 94);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_16HZ_NORM_R3_A", 78);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_16HZ_NORM_R3_B", 78);

        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_50HZ_NORM_R4_A", 87);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_50HZ_NORM_R4_B", 87);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_60HZ_NORM_R4_A", 95);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_60HZ_NORM_R4_B", 95);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_16HZ_NORM_R4_A", 79);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_16HZ_NORM_R4_B", 79);

        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_50HZ_NORM_R5_A", 88);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_50HZ_NORM_R5_B", 88);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_60HZ_NORM_R5_A", 96);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_60HZ_NORM_R5_B", 96);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_16HZ_NORM_R5_A", 80);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_16HZ_NORM_R5_B", 80);

        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_50HZ_NORM_R6_A", 89);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_50HZ_NORM_R6_B", 89);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_60HZ_NORM_R6_A", 97);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_60HZ_NORM_R6_B", 97);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_16HZ_NORM_R6_A", 81);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_16HZ_NORM_R6_B", 81);

        // The EXT clamp rows end the table at 60HZ EXT R6 = 94 + 4 + 3 = 101. After that, the
        // single-range lists below pick up the numbering at 102.
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_50HZ_EXT_R3_A", 90);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_50HZ_EXT_R3_B", 90);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_60HZ_EXT_R3_A", 98);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_60HZ_EXT_R3_B", 98);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_16HZ_EXT_R3_A", 82);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_16HZ_EXT_R3_B", 82);

        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_50HZ_EXT_R4_A", 91);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_50HZ_EXT_R4_B", 91);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_60HZ_EXT_R4_A", 99);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_60HZ_EXT_R4_B", 99);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_16HZ_EXT_R4_A", 83);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_16HZ_EXT_R4_B", 83);

        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_50HZ_EXT_R5_A", 92);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_50HZ_EXT_R5_B", 92);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_60HZ_EXT_R5_A", 100);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_60HZ_EXT_R5_B", 100);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_16HZ_EXT_R5_A", 84);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_16HZ_EXT_R5_B", 84);

        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_50HZ_EXT_R6_A", 93);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_50HZ_EXT_R6_B", 93);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_60HZ_EXT_R6_A", 101);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_60HZ_EXT_R6_B", 101);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_16HZ_EXT_R6_A", 85);
        DeviceParameterMemoryLocation.Add("COEF_IAC_CLAMPS_16HZ_EXT_R6_B", 85);

        // From here on, each range gets its own consecutive number, with no frequency or NORM/EXT
        // split. IRMS_HARD R0 to R6 take 102 to 108 and IRMS_FLEX R0 to R3 take 109 to 112, so
        // each number is the group's start plus the range index; for example, FLEX R2 is 109 + 2 =
        // 111.
        DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R0_A", 102);
        DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R0_B", 102);
        DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R1_A", 103);
        DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R1_B", 103);
        DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R2_A", 104);
        DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R2_B", 104);
        DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R3_A", 105);
        DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R3_B", 105);
        DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R4_A", 106);
        DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R4_B", 106);
        DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R5_A", 107);
        DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R5_B", 107);
        DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R6_A", 108);
        DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R6_B", 108);
        DeviceParameterMemoryLocation.Add("COEF_IRMS_FLEX_R0_A", 109);
        DeviceParameterMemoryLocation.Add("COEF_IRMS_FLEX_R0_B", 109);
        DeviceParameterMemoryLocation.Add("COEF_IRMS_FLEX_R1_A", 110);
        DeviceParameterMemoryLocation.Add("COEF_IRMS_FLEX_R1_B", 110);
        DeviceParameterMemoryLocation.Add("COEF_IRMS_FLEX_R2_A", 111);
        DeviceParameterMemoryLocation.Add("COEF_IRMS_FLEX_R2_B", 111);
        DeviceParameterMemoryLocation.Add("COEF_IRMS_FLEX_R3_A", 112);
        DeviceParameterMemoryLocation.Add("COEF_IRMS_FLEX_R3_B", 112);
        // URMS_SE_PRE R0 and R1 take 113 and 114, and IMPACT R0 to R2 take 115 to 117. Together
        // with BATTERY_R0 at 118 and IACGENERATOR_UDIV at 119, which are added first, this run
        // reaches 119 just before the AUTOZERO keys.
        DeviceParameterMemoryLocation.Add("COEF_URMS_SE_PRE_R0_A", 113);
        DeviceParameterMemoryLocation.Add("COEF_URMS_SE_PRE_R0_B", 113);
        DeviceParameterMemoryLocation.Add("COEF_URMS_SE_PRE_R1_A", 114);
        DeviceParameterMemoryLocation.Add("COEF_URMS_SE_PRE_R1_B", 114);
        DeviceParameterMemoryLocation.Add("COEF_IMPACT_R0_A", 115);
        DeviceParameterMemoryLocation.Add("COEF_IMPACT_R0_B", 115);
        DeviceParameterMemoryLocation.Add("COEF_IMPACT_R1_A", 116);
        DeviceParameterMemoryLocation.Add("COEF_IMPACT_R1_B", 116);
        DeviceParameterMemoryLocation.Add("COEF_IMPACT_R2_A", 117);
        DeviceParameterMemoryLocation.Add("COEF_IMPACT_R2_B", 117);
        // The four AUTOZERO keys have no _A/_B pair and each takes its own number from 120 to 123.
        // These four numbers are therefore each reached by exactly one name.
        DeviceParameterMemoryLocation.Add("COEF_AUTOZERO_RE2P", 120);
        DeviceParameterMemoryLocation.Add("COEF_AUTOZERO_RE3P", 121);
        DeviceParameterMemoryLocation.Add("COEF_AUTOZERO_RE3PCLAMPS", 122);
        DeviceParameterMemoryLocation.Add("COEF_AUTOZERO_RE4P", 123);
        // BATTERY_TEMP A, B and C all map to 124, the only place where three names share one
        // number. A reverse lookup from 124 cannot tell them apart.
        DeviceParameterMemoryLocation.Add("COEF_BATTERY_TEMP_A", 124);
        DeviceParameterMemoryLocation.Add("COEF_BATTERY_TEMP_B", 124);
        DeviceParameterMemoryLocation.Add("COEF_BATTERY_TEMP_C", 124);
        // BATTERY_CONST 0 to 9 map to 136 to 145, so each number is 136 plus the suffix. They are
        // added before ACCU_CONST even though ACCU_CONST's numbers are lower, and the values 134
        // and 135 between the two runs go to the ACCU_VOLTAGE level keys further down.
        DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_0", 136);
        DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_1", 137);
        DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_2", 138);
        DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_3", 139);
        DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_4", 140);
        DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_5", 141);
        DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_6", 142);
        DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_7", 143);
        DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_8", 144);
        DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_9", 145);
        // ACCU_CONST 0 to 8 map to 125 plus the suffix, giving 125 to 133; for example,
        // ACCU_CONST_4 is 129. The run starts right after BATTERY_TEMP at 124.
        DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_0", 125);
        DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_1", 126);
        DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_2", 127);
        DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_3", 128);
        DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_4", 129);
        DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_5", 130);
        DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_6", 131);
        DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_7", 132);
        DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_8", 133);
        // The level keys fill the remaining gaps: 134 and 135 sit between ACCU_CONST and
        // BATTERY_CONST, and 146 to 149 sit between BATTERY_CONST and the resistivity table at
        // 150.
        DeviceParameterMemoryLocation.Add("ACCU_VOLTAGE_LOBAT_LEVEL", 134);
        DeviceParameterMemoryLocation.Add("ACCU_VOLTAGE_BATTERY_DEAD_LEVEL", 135);
        DeviceParameterMemoryLocation.Add("ACCU_DISCHARGE_VOLTAGE_LOBAT_LEVEL", 146);
        DeviceParameterMemoryLocation.Add("ACCU_DISCHARGE_VOLTAGE_BATTERY_DEAD_LEVEL", 147);
        DeviceParameterMemoryLocation.Add("BATTERY_HIGH_CURRENT_DEAD_LEVEL", 148);
        // TURN_OFF_BATTERY_LEVEL at 149 closes the last gap before 150. With that, every number
        // from 0 to 173 is used by at least one key, and the next unused number in this table is
        // 174.
        DeviceParameterMemoryLocation.Add("TURN_OFF_BATTERY_LEVEL", 149);
    }
}
