/*
 * Configures the MRU20 device controller by inheriting all communication and frame handling from
 * the generic MRU20SerialController base, closed over
 * MRU20SerialPortCommunication<MRU20FrameBuilder> and MRU20FrameBuilder. The constructor fills the
 * inherited DeviceParameterMemoryLocation table, mapping each parameter name to a ushort address.
 * Three overriding properties return fixed supply voltage limits. Nothing in this class reads the
 * table or the limits itself, so their use lies with the base type and its callers.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU20;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MRU.MRU20
{
    /// <summary>
    /// The three attributes give the storage key, the description resource key and a Medium open
    /// access time; the class body does not read them.
    /// </summary>
    [ComponentDataStoragePlace("MRU20SerialController")]
    [ComponentDescription("CID_MRU20SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Medium)]
    public class MRU20SerialController : MRU20SerialController<MRU20SerialPortCommunication<MRU20FrameBuilder>, MRU20FrameBuilder>
    {
        /// <summary>
        /// The base constructor runs before any entry below is added, so these additions extend
        /// whatever the base has already placed in the table, and the table is complete once this
        /// constructor returns.
        /// </summary>
        public MRU20SerialController() : base()
        {
            
            // Addresses step by 4, and each _A entry is followed by its _B entry 4 higher, as with
            // U_BATTERY_INT_A at 432 and U_BATTERY_INT_B at 436; every value in the table is a
            // multiple of 4, from 0 up to 768.
            DeviceParameterMemoryLocation.Add("U_BATTERY_INT_A", (ushort)(432));
            DeviceParameterMemoryLocation.Add("U_BATTERY_INT_B", (ushort)(436));

            // PRE_UHE and PRE_USE take eight consecutive slots, 240 through 268, between the UHE
            // block ending at 236 and the IAC block starting at 272.
            DeviceParameterMemoryLocation.Add("PRE_UHE_S0_A", (ushort)(240));
            DeviceParameterMemoryLocation.Add("PRE_UHE_S0_B", (ushort)(244));
            DeviceParameterMemoryLocation.Add("PRE_UHE_S1_A", (ushort)(248));
            DeviceParameterMemoryLocation.Add("PRE_UHE_S1_B", (ushort)(252));

            DeviceParameterMemoryLocation.Add("PRE_USE_S0_A", (ushort)(256));
            DeviceParameterMemoryLocation.Add("PRE_USE_S0_B", (ushort)(260));
            DeviceParameterMemoryLocation.Add("PRE_USE_S1_A", (ushort)(264));
            DeviceParameterMemoryLocation.Add("PRE_USE_S1_B", (ushort)(268));

            // The 125 Hz USE block fills 0–36: S0, S1, S2 and S3 at 40 ms, then S3 at 120 ms. Each
            // step of the S index adds 8 because each step spans an A/B pair, so S2_40ms_B is 2*8
            // + 4 = 20.
            DeviceParameterMemoryLocation.Add("USE_125Hz_S0_40ms_A", (ushort)(0));
            DeviceParameterMemoryLocation.Add("USE_125Hz_S0_40ms_B", (ushort)(4));
            DeviceParameterMemoryLocation.Add("USE_125Hz_S1_40ms_A", (ushort)(8));
            DeviceParameterMemoryLocation.Add("USE_125Hz_S1_40ms_B", (ushort)(12));
            DeviceParameterMemoryLocation.Add("USE_125Hz_S2_40ms_A", (ushort)(16));
            DeviceParameterMemoryLocation.Add("USE_125Hz_S2_40ms_B", (ushort)(20));
            DeviceParameterMemoryLocation.Add("USE_125Hz_S3_40ms_A", (ushort)(24));
            DeviceParameterMemoryLocation.Add("USE_125Hz_S3_40ms_B", (ushort)(28));
            DeviceParameterMemoryLocation.Add("USE_125Hz_S3_120ms_A", (ushort)(32));
            DeviceParameterMemoryLocation.Add("USE_125Hz_S3_120ms_B", (ushort)(36));


            // The 150 Hz block follows at 40 with the same shape, 33_3ms for S0–S3 and then S3 at
            // 100ms, ending at 76; it is the 125 Hz block shifted by 40.
            DeviceParameterMemoryLocation.Add("USE_150Hz_S0_33_3ms_A", (ushort)(40));
            DeviceParameterMemoryLocation.Add("USE_150Hz_S0_33_3ms_B", (ushort)(44));
            DeviceParameterMemoryLocation.Add("USE_150Hz_S1_33_3ms_A", (ushort)(48));
            DeviceParameterMemoryLocation.Add("USE_150Hz_S1_33_3ms_B", (ushort)(52));
            DeviceParameterMemoryLocation.Add("USE_150Hz_S2_33_3ms_A", (ushort)(56));
            DeviceParameterMemoryLocation.Add("USE_150Hz_S2_33_3ms_B", (ushort)(60));
            DeviceParameterMemoryLocation.Add("USE_150Hz_S3_33_3ms_A", (ushort)(64));
            DeviceParameterMemoryLocation.Add("USE_150Hz_S3_33_3ms_B", (ushort)(68));
            DeviceParameterMemoryLocation.Add("USE_150Hz_S3_100ms_A", (ushort)(72));
            DeviceParameterMemoryLocation.Add("USE_150Hz_S3_100ms_B", (ushort)(76));

            // The 120 ms entries for S0–S2 are not next to the S3 120 ms entry at 32 but in a
            // separate region from 560, so the position of a line here says nothing about its
            // address.
            DeviceParameterMemoryLocation.Add("USE_125Hz_S0_120ms_A", (ushort)(560));
            DeviceParameterMemoryLocation.Add("USE_125Hz_S0_120ms_B", (ushort)(564));
            DeviceParameterMemoryLocation.Add("USE_125Hz_S1_120ms_A", (ushort)(568));
            DeviceParameterMemoryLocation.Add("USE_125Hz_S1_120ms_B", (ushort)(572));
            DeviceParameterMemoryLocation.Add("USE_125Hz_S2_120ms_A", (ushort)(576));
            DeviceParameterMemoryLocation.Add("USE_125Hz_S2_120ms_B", (ushort)(580));

            // The same pattern at 100 ms for the 150 Hz S0–S2 entries occupies 584–604, directly
            // after the 125 Hz 120 ms group that ends at 580.
            DeviceParameterMemoryLocation.Add("USE_150Hz_S0_100ms_A", (ushort)(584));
            DeviceParameterMemoryLocation.Add("USE_150Hz_S0_100ms_B", (ushort)(588));
            DeviceParameterMemoryLocation.Add("USE_150Hz_S1_100ms_A", (ushort)(592));
            DeviceParameterMemoryLocation.Add("USE_150Hz_S1_100ms_B", (ushort)(596));
            DeviceParameterMemoryLocation.Add("USE_150Hz_S2_100ms_A", (ushort)(600));
            DeviceParameterMemoryLocation.Add("USE_150Hz_S2_100ms_B", (ushort)(604));

            // Each _ZERO entry is a single slot with no A/B pair, so these advance by 4 per S
            // index: 50 Hz S0–S3 at 608–620, then 60 Hz S0–S3 at 624–636.
            DeviceParameterMemoryLocation.Add("USE_AC_S0_NET_50Hz_ZERO", (ushort)(608));
            DeviceParameterMemoryLocation.Add("USE_AC_S1_NET_50Hz_ZERO", (ushort)(612));
            DeviceParameterMemoryLocation.Add("USE_AC_S2_NET_50Hz_ZERO", (ushort)(616));
            DeviceParameterMemoryLocation.Add("USE_AC_S3_NET_50Hz_ZERO", (ushort)(620));
            DeviceParameterMemoryLocation.Add("USE_AC_S0_NET_60Hz_ZERO", (ushort)(624));
            DeviceParameterMemoryLocation.Add("USE_AC_S1_NET_60Hz_ZERO", (ushort)(628));
            DeviceParameterMemoryLocation.Add("USE_AC_S2_NET_60Hz_ZERO", (ushort)(632));
            DeviceParameterMemoryLocation.Add("USE_AC_S3_NET_60Hz_ZERO", (ushort)(636));


            // UHE repeats the USE layout of 0–76 offset by 160, for example USE_125Hz_S1_40ms_A at
            // 8 and UHE_125Hz_S1_40ms_A at 168; it ends at 236 and has no separate 120 ms or 100
            // ms S0–S2 group.
            DeviceParameterMemoryLocation.Add("UHE_125Hz_S0_40ms_A", (ushort)(160));
            DeviceParameterMemoryLocation.Add("UHE_125Hz_S0_40ms_B", (ushort)(164));
            DeviceParameterMemoryLocation.Add("UHE_125Hz_S1_40ms_A", (ushort)(168));
            DeviceParameterMemoryLocation.Add("UHE_125Hz_S1_40ms_B", (ushort)(172));
            DeviceParameterMemoryLocation.Add("UHE_125Hz_S2_40ms_A", (ushort)(176));
            DeviceParameterMemoryLocation.Add("UHE_125Hz_S2_40ms_B", (ushort)(180));
            DeviceParameterMemoryLocation.Add("UHE_125Hz_S3_40ms_A", (ushort)(184));
            DeviceParameterMemoryLocation.Add("UHE_125Hz_S3_40ms_B", (ushort)(188));
            DeviceParameterMemoryLocation.Add("UHE_125Hz_S3_120ms_A", (ushort)(192));
            DeviceParameterMemoryLocation.Add("UHE_125Hz_S3_120ms_B", (ushort)(196));

            DeviceParameterMemoryLocation.Add("UHE_150Hz_S0_33_3ms_A", (ushort)(200));
            DeviceParameterMemoryLocation.Add("UHE_150Hz_S0_33_3ms_B", (ushort)(204));
            DeviceParameterMemoryLocation.Add("UHE_150Hz_S1_33_3ms_A", (ushort)(208));
            DeviceParameterMemoryLocation.Add("UHE_150Hz_S1_33_3ms_B", (ushort)(212));
            DeviceParameterMemoryLocation.Add("UHE_150Hz_S2_33_3ms_A", (ushort)(216));
            DeviceParameterMemoryLocation.Add("UHE_150Hz_S2_33_3ms_B", (ushort)(220));
            DeviceParameterMemoryLocation.Add("UHE_150Hz_S3_33_3ms_A", (ushort)(224));
            DeviceParameterMemoryLocation.Add("UHE_150Hz_S3_33_3ms_B", (ushort)(228));
            DeviceParameterMemoryLocation.Add("UHE_150Hz_S3_100ms_A", (ushort)(232));
            DeviceParameterMemoryLocation.Add("UHE_150Hz_S3_100ms_B", (ushort)(236));


            // UHE has _ZERO entries only for S3, at 648 and 652, while USE_AC has them for S0
            // through S3.
            DeviceParameterMemoryLocation.Add("UHE_AC_S3_NET_50Hz_ZERO", (ushort)(648));
            DeviceParameterMemoryLocation.Add("UHE_AC_S3_NET_60Hz_ZERO", (ushort)(652));

            // USE_DC fills 80–156, between the 150 Hz USE block and UHE, with the 40 ms group
            // before the 33_3 ms group; its names carry only the time, with no frequency.
            DeviceParameterMemoryLocation.Add("USE_DC_S0_40ms_A", (ushort)(80));
            DeviceParameterMemoryLocation.Add("USE_DC_S0_40ms_B", (ushort)(84));
            DeviceParameterMemoryLocation.Add("USE_DC_S1_40ms_A", (ushort)(88));
            DeviceParameterMemoryLocation.Add("USE_DC_S1_40ms_B", (ushort)(92));
            DeviceParameterMemoryLocation.Add("USE_DC_S2_40ms_A", (ushort)(96));
            DeviceParameterMemoryLocation.Add("USE_DC_S2_40ms_B", (ushort)(100));
            DeviceParameterMemoryLocation.Add("USE_DC_S3_40ms_A", (ushort)(104));
            DeviceParameterMemoryLocation.Add("USE_DC_S3_40ms_B", (ushort)(108));
            DeviceParameterMemoryLocation.Add("USE_DC_S3_120ms_A", (ushort)(112));
            DeviceParameterMemoryLocation.Add("USE_DC_S3_120ms_B", (ushort)(116));

            DeviceParameterMemoryLocation.Add("USE_DC_S0_33_3ms_A", (ushort)(120));
            DeviceParameterMemoryLocation.Add("USE_DC_S0_33_3ms_B", (ushort)(124));
            DeviceParameterMemoryLocation.Add("USE_DC_S1_33_3ms_A", (ushort)(128));
            DeviceParameterMemoryLocation.Add("USE_DC_S1_33_3ms_B", (ushort)(132));
            DeviceParameterMemoryLocation.Add("USE_DC_S2_33_3ms_A", (ushort)(136));
            DeviceParameterMemoryLocation.Add("USE_DC_S2_33_3ms_B", (ushort)(140));
            DeviceParameterMemoryLocation.Add("USE_DC_S3_33_3ms_A", (ushort)(144));
            DeviceParameterMemoryLocation.Add("USE_DC_S3_33_3ms_B", (ushort)(148));
            DeviceParameterMemoryLocation.Add("USE_DC_S3_100ms_A", (ushort)(152));
            DeviceParameterMemoryLocation.Add("USE_DC_S3_100ms_B", (ushort)(156));

            // These DC zero entries at 640 and 644 sit between USE_AC zero, which ends at 636, and
            // UHE_AC zero, which starts at 648, so the _ZERO region 608–668 is ordered differently
            // from the lines here.
            DeviceParameterMemoryLocation.Add("USE_DC_S3_NET_50Hz_ZERO", (ushort)(640));
            DeviceParameterMemoryLocation.Add("USE_DC_S3_NET_60Hz_ZERO", (ushort)(644));


            // IAC uses the 125/150 layout again at 272–348, with names written IAC_125 and
            // IAC_150, without the Hz suffix used by USE and UHE.
            DeviceParameterMemoryLocation.Add("IAC_125_S0_40ms_A", (ushort)(272));
            DeviceParameterMemoryLocation.Add("IAC_125_S0_40ms_B", (ushort)(276));
            DeviceParameterMemoryLocation.Add("IAC_125_S1_40ms_A", (ushort)(280));
            DeviceParameterMemoryLocation.Add("IAC_125_S1_40ms_B", (ushort)(284));
            DeviceParameterMemoryLocation.Add("IAC_125_S2_40ms_A", (ushort)(288));
            DeviceParameterMemoryLocation.Add("IAC_125_S2_40ms_B", (ushort)(292));
            DeviceParameterMemoryLocation.Add("IAC_125_S3_40ms_A", (ushort)(296));
            DeviceParameterMemoryLocation.Add("IAC_125_S3_40ms_B", (ushort)(300));
            DeviceParameterMemoryLocation.Add("IAC_125_S3_120ms_A", (ushort)(304));
            DeviceParameterMemoryLocation.Add("IAC_125_S3_120ms_B", (ushort)(308));

            DeviceParameterMemoryLocation.Add("IAC_150_S0_33_3ms_A", (ushort)(312));
            DeviceParameterMemoryLocation.Add("IAC_150_S0_33_3ms_B", (ushort)(316));
            DeviceParameterMemoryLocation.Add("IAC_150_S1_33_3ms_A", (ushort)(320));
            DeviceParameterMemoryLocation.Add("IAC_150_S1_33_3ms_B", (ushort)(324));
            DeviceParameterMemoryLocation.Add("IAC_150_S2_33_3ms_A", (ushort)(328));
            DeviceParameterMemoryLocation.Add("IAC_150_S2_33_3ms_B", (ushort)(332));
            DeviceParameterMemoryLocation.Add("IAC_150_S3_33_3ms_A", (ushort)(336));
            DeviceParameterMemoryLocation.Add("IAC_150_S3_33_3ms_B", (ushort)(340));
            DeviceParameterMemoryLocation.Add("IAC_150_S3_100ms_A", (ushort)(344));
            DeviceParameterMemoryLocation.Add("IAC_150_S3_100ms_B", (ushort)(348));


            // IAC and IDC have zero entries only for S3, at 656/660 and 664/668.
            DeviceParameterMemoryLocation.Add("IAC_S3_NET_50Hz_ZERO", (ushort)(656));
            DeviceParameterMemoryLocation.Add("IAC_S3_NET_60Hz_ZERO", (ushort)(660));


            // IDC follows IAC at 352–428 with the USE_DC layout: 40 ms S0–S3, S3 at 120 ms, then
            // 33_3 ms S0–S3 and S3 at 100 ms.
            DeviceParameterMemoryLocation.Add("IDC_S0_40ms_A", (ushort)(352));
            DeviceParameterMemoryLocation.Add("IDC_S0_40ms_B", (ushort)(356));
            DeviceParameterMemoryLocation.Add("IDC_S1_40ms_A", (ushort)(360));
            DeviceParameterMemoryLocation.Add("IDC_S1_40ms_B", (ushort)(364));
            DeviceParameterMemoryLocation.Add("IDC_S2_40ms_A", (ushort)(368));
            DeviceParameterMemoryLocation.Add("IDC_S2_40ms_B", (ushort)(372));
            DeviceParameterMemoryLocation.Add("IDC_S3_40ms_A", (ushort)(376));
            DeviceParameterMemoryLocation.Add("IDC_S3_40ms_B", (ushort)(380));
            DeviceParameterMemoryLocation.Add("IDC_S3_120ms_A", (ushort)(384));
            DeviceParameterMemoryLocation.Add("IDC_S3_120ms_B", (ushort)(388));

            DeviceParameterMemoryLocation.Add("IDC_S0_33_3ms_A", (ushort)(392));
            DeviceParameterMemoryLocation.Add("IDC_S0_33_3ms_B", (ushort)(396));
            DeviceParameterMemoryLocation.Add("IDC_S1_33_3ms_A", (ushort)(400));
            DeviceParameterMemoryLocation.Add("IDC_S1_33_3ms_B", (ushort)(404));
            DeviceParameterMemoryLocation.Add("IDC_S2_33_3ms_A", (ushort)(408));
            DeviceParameterMemoryLocation.Add("IDC_S2_33_3ms_B", (ushort)(412));
            DeviceParameterMemoryLocation.Add("IDC_S3_33_3ms_A", (ushort)(416));
            DeviceParameterMemoryLocation.Add("IDC_S3_33_3ms_B", (ushort)(420));
            DeviceParameterMemoryLocation.Add("IDC_S3_100ms_A", (ushort)(424));
            DeviceParameterMemoryLocation.Add("IDC_S3_100ms_B", (ushort)(428));

            DeviceParameterMemoryLocation.Add("IDC_S3_NET_50Hz_ZERO", (ushort)(664));
            DeviceParameterMemoryLocation.Add("IDC_S3_NET_60Hz_ZERO", (ushort)(668));
            // KNOB_POSITION_A and KNOB_POSITION_B at 544/548 lie just after the last measure level
            // at 540 and before TEMPERATURE_LIMIT at 552.
            DeviceParameterMemoryLocation.Add("KNOB_POSITION_A", (ushort)(544));
            DeviceParameterMemoryLocation.Add("KNOB_POSITION_B", (ushort)(548));

            // C_RS_ELECTRODE and D_RS_ELECTRODE at 680/684 follow the two RS thresholds at
            // 672/676, which are registered a few lines below.
            DeviceParameterMemoryLocation.Add("C_RS_ELECTRODE", (ushort)(680));
            DeviceParameterMemoryLocation.Add("D_RS_ELECTRODE", (ushort)(684));

            // The three factory cable resistances take 688, 692 and 696. The thresholds are listed
            // with RS_I_DC first, although RS_USE_DC has the lower address.
            DeviceParameterMemoryLocation.Add("FACTORY_RCONT_CABLE_RESISTANCE", (ushort)(688));
            DeviceParameterMemoryLocation.Add("FACTORY_RE_2P_CABLE_RESISTANCE", (ushort)(692));
            DeviceParameterMemoryLocation.Add("FACTORY_RE_3P_CABLE_RESISTANCE", (ushort)(696));
            DeviceParameterMemoryLocation.Add("RS_I_DC_TRESHOLD", (ushort)(676));
            DeviceParameterMemoryLocation.Add("RS_USE_DC_TRESHOLD", (ushort)(672));
            DeviceParameterMemoryLocation.Add("TEMPERATURE_LIMIT", (ushort)(552));


            // The five-level groups are single slots 4 apart with no A/B pair. Accumulator levels
            // sit at 468–484 and battery levels at 440–456. Each group starts 12 past the end of
            // the one below it, so 460, 464, 488, 492, 516 and 520 are not assigned here.
            DeviceParameterMemoryLocation.Add("U_ACCUMULATOR_LEVEL_1", (ushort)(468));
            DeviceParameterMemoryLocation.Add("U_ACCUMULATOR_LEVEL_2", (ushort)(472));
            DeviceParameterMemoryLocation.Add("U_ACCUMULATOR_LEVEL_3", (ushort)(476));
            DeviceParameterMemoryLocation.Add("U_ACCUMULATOR_LEVEL_4", (ushort)(480));
            DeviceParameterMemoryLocation.Add("U_ACCUMULATOR_LEVEL_5", (ushort)(484));

            // Measure levels sit 56 above the matching plain levels, so U_ACCUMULATOR_LEVEL_1 at
            // 468 pairs with U_ACCUMULATOR_MEASURE_LEVEL_1 at 524.
            DeviceParameterMemoryLocation.Add("U_ACCUMULATOR_MEASURE_LEVEL_1", (ushort)(524));
            DeviceParameterMemoryLocation.Add("U_ACCUMULATOR_MEASURE_LEVEL_2", (ushort)(528));
            DeviceParameterMemoryLocation.Add("U_ACCUMULATOR_MEASURE_LEVEL_3", (ushort)(532));
            DeviceParameterMemoryLocation.Add("U_ACCUMULATOR_MEASURE_LEVEL_4", (ushort)(536));
            DeviceParameterMemoryLocation.Add("U_ACCUMULATOR_MEASURE_LEVEL_5", (ushort)(540));




            // The battery groups are registered after the accumulator groups, although their
            // addresses are lower: 440 and 496, against 468 and 524.
            DeviceParameterMemoryLocation.Add("U_BATTERY_LEVEL_1", (ushort)(440));
            DeviceParameterMemoryLocation.Add("U_BATTERY_LEVEL_2", (ushort)(444));
            DeviceParameterMemoryLocation.Add("U_BATTERY_LEVEL_3", (ushort)(448));
            DeviceParameterMemoryLocation.Add("U_BATTERY_LEVEL_4", (ushort)(452));
            DeviceParameterMemoryLocation.Add("U_BATTERY_LEVEL_5", (ushort)(456));

            DeviceParameterMemoryLocation.Add("U_BATTERY_MEASURE_LEVEL_1", (ushort)(496));
            DeviceParameterMemoryLocation.Add("U_BATTERY_MEASURE_LEVEL_2", (ushort)(500));
            DeviceParameterMemoryLocation.Add("U_BATTERY_MEASURE_LEVEL_3", (ushort)(504));
            DeviceParameterMemoryLocation.Add("U_BATTERY_MEASURE_LEVEL_4", (ushort)(508));
            DeviceParameterMemoryLocation.Add("U_BATTERY_MEASURE_LEVEL_5", (ushort)(512));
            // FREQUENCY_METER at 768 is the only address above 696; nothing in this table falls
            // between 700 and 764.
            DeviceParameterMemoryLocation.Add("FREQUENCY_METER", (ushort)(768));
        }

        /// <summary>
        /// Гарантированный минимум напряжения питания в вольтах
        /// </summary>
        public override double MinimalSupplyVoltage
        {
            // A constant returned on every read without querying the device; it is the lowest of
            // the three limits.
            get { return 9.5; }
        }

        /// <summary>
        /// Минимум напряжения питания в вольтах, ниже которого предлагается зарядить аккумуляторы
        /// </summary>
        public override double WarningSupplyVoltage
        {
            // This sits 1 V above MinimalSupplyVoltage, so a supply of 10 V is above the minimal
            // value but below the warning value.
            get { return 10.5; }
        }

        /// <summary>
        /// Гарантированный максимум напряжения питания в вольтах
        /// </summary>
        public override double MaximalSupplyVoltage
        {
            // The highest limit, 4.5 V above the minimal one, giving a band from 9.5 to 14 V with
            // the warning point 1 V into it.
            get { return 14; }
        }
    }
}
