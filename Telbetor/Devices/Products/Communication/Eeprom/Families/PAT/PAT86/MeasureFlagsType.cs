/*
 * Names the bit values that describe how a PAT86 measurement was set up, stored in a 64-bit flags
 * word, and groups them per measurement kind. The same bit is reused with unrelated meanings in
 * different groups, so a word can only be read together with its MeasureType. GetFlags picks the
 * group through FlagsByMeasure, and MeasureTypeText turns a word into text by testing each flag of
 * that group. Device flags sit in the low 32 bits, while VirtualFlags lifts the EVSE values into
 * the upper 32 bits so the two never overlap. A few helpers pack and unpack the leakage delay and
 * map weld voltage limits to their bits.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86
{
    /// <summary>
    /// Every member is static and is initialized in textual order, and the class depends on that
    /// order. Flags built from other flags (the Rcont copies, RcdTA, the _V2 multipliers, all EVSE
    /// composites), then the flag arrays, and last FlagsByMeasure each read fields declared above
    /// them. Moving one above its sources would make it read those sources before they are set. A
    /// duplicate key in either dictionary initializer throws during type initialization, so the
    /// first use of any member would then fail.
    /// </summary>
    public static class MeasureFlagsType
    {
        #region ILeakUiFlags

        public static string MeasureTypeText(ulong @in, MeasureType type)
        {
            // Prepend always supplies the name element, so Aggregate, which has no seed, never
            // meets an empty sequence. An unknown type, or a word that matches nothing, still
            // returns the name and space. If type has no enum name, Enum.GetName returns null and
            // the concatenation yields a lone space.
            return 
                GetFlags(type)
                    .Where(flag => Flag<MeasureFlag>.Is(flag, @in))
                    .Select(x => x.ToString() + ";")
                    .Prepend(Enum.GetName(typeof(MeasureType), type) + " ")
                    .Aggregate((x, y) => x + y);
        }

        /// <summary>
        /// Looks the type up in FlagsByMeasure. A type with no entry gets an empty array instead of
        /// an exception. The returned array is the shared table instance itself, so writing into it
        /// would change what every later lookup and MeasureTypeText see.
        /// </summary>
        public static MeasureFlag[] GetFlags(MeasureType type)
        {
            return FlagsByMeasure.TryGetValue(type, out var flags) ? flags : Array.Empty<MeasureFlag>();
        }

        #endregion

        #region virtual flags

        /// <summary>
        /// Moves a 32-bit value into the upper half of the 64-bit word: 1UL &lt;&lt; 4 (0x10)
        /// becomes 0x10_0000_0000, bit 36. Every explicit device flag in this class fits in the low
        /// 32 bits, so EVSE values built here cannot overlap them. Any bit of flag above bit 31 is
        /// shifted out and lost.
        /// </summary>
        public static ulong VirtualFlags(ulong flag)
        {
            return flag << 32;
        }

        #endregion

        #region ISubFlags
        /// <summary>
        /// ISub uses bits 8 and 9, the same values as Riso100V/Riso250V and Rpe200mA/Rpe10A. The
        /// group chosen by MeasureType decides which name such a bit gets.
        /// </summary>
        public static MeasureFlag ISubLnPe      = (0x00000100, "LN-Pe");
        public static MeasureFlag ISubProbe      = (0x00000200, "Probe");
        #endregion

        #region RisoFlags
        /// <summary>
        /// Test voltages take one bit each, from 0x80 to 0x800. Riso50V is listed only in
        /// RisoEvseFlags, not in RisoFlags or SpdFlags, so Riso and Spd texts never show it.
        /// </summary>
        public static readonly MeasureFlag Riso50V = (0x00000080, "50V");
        public static readonly MeasureFlag Riso100V = (0x00000100, "100V");
        public static readonly MeasureFlag Riso250V = (0x00000200, "250V");
        public static readonly MeasureFlag Riso500V = (0x00000400, "500V");
        public static readonly MeasureFlag Riso1000V = (0x00000800, "1000V");
        /// <summary>
        /// Terminal pair selection uses two 3-bit fields rather than single bits. The left terminal
        /// occupies bits 16 to 18 (0x70000) and the right terminal bits 19 to 21 (0x380000).
        /// RisoPairMask covers both, 0x3F0000.
        /// </summary>
        public static readonly uint RisoPairLeftMask = 0x70000;
        public static readonly uint RisoPairRightMask = 0x380000;
        public static readonly uint RisoPairMask = RisoPairLeftMask | RisoPairRightMask;
        /// <summary>
        /// Left-terminal codes are 1 to 6 shifted by 16. The codes overlap bitwise: L3- (0x30000)
        /// contains both L1- (0x10000) and L2- (0x20000). That is why each carries RisoPairLeftMask
        /// as its third element, making the value a code inside that field and not a standalone
        /// bit.
        /// </summary>
        public static readonly MeasureFlag RisoPairL1Space = (0x10000, "L1-", RisoPairLeftMask);
        public static readonly MeasureFlag RisoPairL2Space = (0x20000, "L2-", RisoPairLeftMask);
        public static readonly MeasureFlag RisoPairL3Space = (0x30000, "L3-", RisoPairLeftMask);
        public static readonly MeasureFlag RisoPairNSpace = (0x40000, "N-", RisoPairLeftMask);
        public static readonly MeasureFlag RisoPairPeSpace = (0x50000, "Pe-", RisoPairLeftMask);
        public static readonly MeasureFlag RisoPairPeNSpace = (0x60000, "PeN-", RisoPairLeftMask);
        /// <summary>
        /// Right-terminal codes are 1 to 6 shifted by 19: 0x80000 is 1 &lt;&lt; 19 (L1) and
        /// 0x300000 is 6 &lt;&lt; 19 (Pen), each tied to RisoPairRightMask. Left code 4 plus right
        /// code 5, 0x40000 | 0x280000 = 0x2C0000, describes the pair N- and Pe.
        /// </summary>
        public static readonly MeasureFlag RisoPairSpaceL1 = (0x80000, "L1", RisoPairRightMask);
        public static readonly MeasureFlag RisoPairSpaceL2 = (0x100000, "L2", RisoPairRightMask);
        public static readonly MeasureFlag RisoPairSpaceL3 = (0x180000, "L3", RisoPairRightMask);
        public static readonly MeasureFlag RisoPairSpaceN = (0x200000, "N", RisoPairRightMask);
        public static readonly MeasureFlag RisoPairSpacePe = (0x280000, "Pe", RisoPairRightMask);
        public static readonly MeasureFlag RisoPairSpacePeN = (0x300000, "Pen", RisoPairRightMask);
        /// <summary>
        /// Connection and mode bits sit from bit 24 upward. RisoAc and RisoDc are listed only in
        /// SpdFlags.
        /// </summary>
        public static readonly MeasureFlag RisoLNPe = (0x01000000, "LN-Pe");
        public static readonly MeasureFlag RisoAc = (0x02000000, "Ac");
        public static readonly MeasureFlag RisoDc = (0x04000000, "Dc");

        public static readonly MeasureFlag RisoProbeProbe = (0x08000000, "Probe-Probe");
        public static readonly MeasureFlag RisoIec = (0x10000000, "Iec");
        public static readonly MeasureFlag RisoProbe = (0x20000000, "Probe");
        #endregion

        #region RpeFlags
        /// <summary>
        /// Test currents use bits 8 to 10, and the other Rpe options use bits 16 and 24 to 26.
        /// RpeProbe has the same value as RisoLNPe and is told apart only by the group.
        /// </summary>
        public static readonly MeasureFlag Rpe200mA = (0x00000100, "200mA");
        public static readonly MeasureFlag Rpe10A = (0x00000200, "10A");
        public static readonly MeasureFlag Rpe25A = (0x00000400, "25A");
        public static readonly MeasureFlag RpePrcdS = (0x00010000, "Prcd-S");
        public static readonly MeasureFlag RpeProbe = (0x01000000, "Probe");
        public static readonly MeasureFlag RpeIec = (0x02000000, "Iec");
        public static readonly MeasureFlag RpeProbeProbe = (0x04000000, "Probe-Probe");
        #endregion

        #region ZloopFlags
        /// <summary>
        /// One bit per loop, bits 8 to 24, all distinct within this group.
        /// </summary>
        public static readonly MeasureFlag ZloopLN = (0x00000100, "L-N");
        public static readonly MeasureFlag ZloopLPe = (0x00000200, "L-Pe");
        public static readonly MeasureFlag ZloopLPeRcd = (0x00000400, "L-Pe[Rcd]");
        public static readonly MeasureFlag ZloopLPeRcdNPeOnly = (0x00000800, "N-Pe ONLY");
        public static readonly MeasureFlag ZloopL1N = (0x00001000, "L1-N");
        public static readonly MeasureFlag ZloopL2N = (0x00002000, "L2-N");
        public static readonly MeasureFlag ZloopL3N = (0x00004000, "L3-N");
        public static readonly MeasureFlag ZloopL1Pe = (0x00008000, "L1-Pe");
        public static readonly MeasureFlag ZloopL2Pe = (0x00010000, "L2-Pe");
        public static readonly MeasureFlag ZloopL3Pe = (0x00020000, "L3-Pe");
        public static readonly MeasureFlag ZloopL1L2 = (0x00040000, "L1-L2");
        public static readonly MeasureFlag ZloopL2L3 = (0x00080000, "L2-L3");
        public static readonly MeasureFlag ZloopL1L3 = (0x00100000, "L1-L3");
        public static readonly MeasureFlag ZloopL1PeRcd = (0x00200000, "L1-Pe[Rcd]");
        public static readonly MeasureFlag ZloopL2PeRcd = (0x00400000, "L2-Pe[Rcd]");
        public static readonly MeasureFlag ZloopL3PeRcd = (0x00800000, "L3-Pe[Rcd]");
        public static readonly MeasureFlag ZloopLPeRcdEv = (0x01000000, "Ev");
        #endregion

        #region RxFlags
        /// <summary>
        /// Rx uses bits 8 to 12. RxFlags lists RxNPe before RxL3L1, and list order is the order in
        /// which MeasureTypeText prints them.
        /// </summary>
        public static readonly MeasureFlag RxL1N = (0x00000100, "L1-N");
        public static readonly MeasureFlag RxL1L2 = (0x00000200, "L1-L2");
        public static readonly MeasureFlag RxL2L3 = (0x00000400, "L2-L3");
        public static readonly MeasureFlag RxL3L1 = (0x00000800, "L3-L1");
        public static readonly MeasureFlag RxNPe = (0x00001000, "N-Pe");
        #endregion

        #region RCONT FLAGS
        /// <summary>
        /// Rcont flags copy value and name from the Rx flags, so both groups read the same bits
        /// with the same names. This works only because the Rx fields above are initialized first.
        /// </summary>
        public static readonly MeasureFlag RcontL1N = (RxL1N.Value, RxL1N.Name);
        public static readonly MeasureFlag RcontL1L2 = (RxL1L2.Value, RxL1L2.Name);
        public static readonly MeasureFlag RcontL2L3 = (RxL2L3.Value, RxL2L3.Name);
        public static readonly MeasureFlag RcontL3L1 = (RxL3L1.Value, RxL3L1.Name);
        public static readonly MeasureFlag RcontNPe = (RxNPe.Value, RxNPe.Name);
        #endregion

        #region CableEvFlags
        public static readonly MeasureFlag CableEvIccb = (0x00002000, "CableEvIccb");
        public static readonly MeasureFlag CableEvRcIn = (0x00004000, "CableEvRcIn");
        #endregion

        #region ReFlags
        /// <summary>
        /// Re3P uses bit 16, and the two Re voltage flags use bits 8 and 9.
        /// </summary>
        public static readonly MeasureFlag Re3P = (0x00010000, "Re3P");
        public static readonly MeasureFlag ReUn25V = (0x00000100, "Re25V");
        public static readonly MeasureFlag ReUn50V = (0x00000200, "Re50V");
        #endregion

        #region IFlags

        /// <summary>
        /// Three bits, 0x10, 0x20 and 0x40, hold a delay from 0 to 7 as a binary number with
        /// weights 1, 2 and 4. They are not in IFlags, so MeasureTypeText does not list them;
        /// GetILeakDelay and SetILeakDelay read and write them instead.
        /// </summary>
        public static readonly MeasureFlag IleakDelay1s = (0x00000010, "IleakDelay1s");
        public static readonly MeasureFlag IleakDelay2s = (0x00000020, "IleakDelay2s");
        public static readonly MeasureFlag IleakDelay4s = (0x00000040, "IleakDelay4s");

        /// <summary>
        /// Sums the weight of each delay bit present in flagsType and ignores every other bit.
        /// Example: 0x1050 has 0x10 and 0x40 set, giving 1 + 4 = 5. The != 0 and &gt; 0 comparisons
        /// are the same test here because the operands are unsigned.
        /// </summary>
        public static int GetILeakDelay(ulong flagsType)
        {
                int value = 0;
                value += (flagsType & (ulong)IleakDelay1s) != 0 ? 1 : 0;
                value += (flagsType & (ulong)IleakDelay2s) > 0 ? 2 : 0;
                value += (flagsType & (ulong)IleakDelay4s) > 0 ? 4 : 0;
                return value;
        }
        /// <summary>
        /// Inverse of GetILeakDelay for 0 to 7: delay 5 (binary 101) sets 0x10 and 0x40 and returns
        /// 0x50. Only the low three bits of delay are read, so 9 packs as 1 (0x10) and -1, whose
        /// low bits are all set, packs as 7 (0x70). The result holds only these three bits and has
        /// to be combined with the rest of a word separately.
        /// </summary>
        public static uint SetILeakDelay(int delay)
        {
            uint value= 0;
            value |= ((delay & 1) > 0) ? (uint)IleakDelay1s : 0;
            value |= ((delay & 2) > 0) ? (uint)IleakDelay2s : 0;
            value |= ((delay & 4) > 0) ? (uint)IleakDelay4s : 0;
            return value;
        }
        /// <summary>
        /// Leakage options use bits 12 to 17. Through IFlags, all five leakage measure types
        /// (IDelta, IT, IL, IP, IPe) share them.
        /// </summary>
        public static readonly MeasureFlag IleakLNInvert = (0x00001000, "LN invert");
        public static readonly MeasureFlag IleakPrcd = (0x00002000, "Prcd");
        public static readonly MeasureFlag IleakClamps = (0x00004000, "Clamps");
        public static readonly MeasureFlag IPAdapter = (0x00008000, "Adapter");
        public static readonly MeasureFlag ILW1Only = (0x00010000, "IL W1 Only");
        public static readonly MeasureFlag ILW2Only = (0x00020000, "IL W2 Only");
        #endregion

        #region PowerFlags
        /// <summary>
        /// PowerClamps has the same value as IleakClamps, 0x4000; the measure type selects which
        /// group names it.
        /// </summary>
        public static readonly MeasureFlag PowerClamps = (0x00004000, "Clamps");
        public static readonly MeasureFlag PowerVoltIec = (0x00008000, "Volt Iec");
        public static readonly MeasureFlag PowerVoltT1 = (0x00010000, "Volt T1");
        #endregion

        #region Rcd

        /// <summary>
        /// First RCD layout, one bit per option across all 32 bits, up to RcdWaveBiasMinus at
        /// 0x80000000. RcdFlags uses it for Rcd, Prcd and RcdEvse, and the Mpi arrays below draw on
        /// it as well.
        /// </summary>
        public static readonly MeasureFlag RcdPhase180 = (0x00000001, "PHASE_180");
        public static readonly MeasureFlag RcdTAMul0_5 = (0x00000002, "TA x0.5");
        public static readonly MeasureFlag RcdTAMul1 = (0x00000004, "TA x1");
        public static readonly MeasureFlag RcdTAMul2 = (0x00000008, "TA x2");
        public static readonly MeasureFlag RcdTAMul5 = (0x00000010, "TA x5");
        /// <summary>
        /// Union of the four multiplier bits, 0x2 | 0x4 | 0x8 | 0x10 = 0x1E, which covers every
        /// first-layout multiplier at once.
        /// </summary>
        public static readonly MeasureFlag RcdTA = (RcdTAMul0_5 | RcdTAMul1 | RcdTAMul2 | RcdTAMul5, "TA Mul");
        public static readonly MeasureFlag RcdIA = (0x00000020, "IA");
        public static readonly MeasureFlag RcdtAI = (0x00000040, "tAI");
        public static readonly MeasureFlag RcdRe = (0x00000080, "RcdRe");
        /// <summary>
        /// RcdDc and RcdAc_PAT8x share bit 0x100 with different names. RcdFlags lists RcdDc only,
        /// so MeasureTypeText for Rcd names that bit Dc.
        /// </summary>
        public static readonly MeasureFlag RcdDc = (0x00000100, "Dc");
        public static readonly MeasureFlag RcdAc_PAT8x = (0x00000100, "Ac");
        /// <summary>
        /// RcdGeneral is zero and sets no bit. In MpiRcdTypeFlags it stands beside RcdShortTime and
        /// RcdSelective.
        /// </summary>
        public static readonly MeasureFlag RcdGeneral = ((ulong)0, "General");
        public static readonly MeasureFlag RcdPrcd = (0x00000200, "Prcd");
        public static readonly MeasureFlag RcdPrcdS = (0x00000400, "Prcd-S");
        public static readonly MeasureFlag RcdShortTime = (0x00000800, "ShortTime");
        public static readonly MeasureFlag RcdSelective = (0x00001000, "Selective");
        public static readonly MeasureFlag RcdAutoFullA = (0x00002000, "AutoFullA");
        public static readonly MeasureFlag RcdAutoFullAc = (0x00004000, "AutoFullAc");
        public static readonly MeasureFlag RcdL1 = (0x00008000, "L1");
        public static readonly MeasureFlag RcdInvFail = (0x00010000, "Inv fail");
        public static readonly MeasureFlag RcdAutoStdrSin = (0x00020000, "AutoStdrSin");
        public static readonly MeasureFlag RcdAutoStdrPulse = (0x00040000, "AutoStdrPulse");
        public static readonly MeasureFlag RcdL2 = (0x00080000, "L2");
        public static readonly MeasureFlag RcdUl12_5V = (0x00100000, "Ul 12,5V");
        public static readonly MeasureFlag RcdUl25V = (0x00200000, "Ul 25V");
        public static readonly MeasureFlag RcdUl50V = (0x00400000, "Ul 50V");
        public static readonly MeasureFlag RcdL3 = (0x00800000, "L3");
        public static readonly MeasureFlag Rcd10mA = (0x01000000, "10mA");
        public static readonly MeasureFlag Rcd15mA = (0x02000000, "15mA");
        public static readonly MeasureFlag Rcd30mA = (0x04000000, "30mA");
        public static readonly MeasureFlag Rcd100mA = (0x08000000, "100mA");
        public static readonly MeasureFlag Rcd300mA = (0x10000000, "300mA");
        public static readonly MeasureFlag Rcd500mA = (0x20000000, "500mA");
        public static readonly MeasureFlag RcdWaveBiasPlus = (0x40000000, "Bias Plus");
        public static readonly MeasureFlag RcdWaveBiasMinus = (0x80000000, "Bias Minus");


        /// <summary>
        /// Second RCD layout (_V2), used by RcdIa, RcdTa and RcdRe and their Prcd and External
        /// variants. It reuses the low bits with new meanings: 0x100 is 300mA here but Dc in the
        /// first layout. A word must therefore be read with the table of its own layout. RcdSin_V2
        /// is zero and sets no bit.
        /// </summary>
        public static readonly MeasureFlag RcdSin_V2 = (0x00000000, "Sin Plus");
        public static readonly MeasureFlag RcdPhase180_V2 = (0x00000001, "PHASE_180");
        public static readonly MeasureFlag RcdDcPlus_V2 = (0x00000002, "Dc Plus");
        public static readonly MeasureFlag RcdWaveBiasPlus_V2 = (0x00000004, "Bias Plus");
        public static readonly MeasureFlag RcdWaveBiasMinus_V2 = (0x00000008, "Bias Minus");
        public static readonly MeasureFlag Rcd10mA_V2 = (0x00000010, "10mA");
        public static readonly MeasureFlag Rcd15mA_V2 = (0x00000020, "15mA");
        public static readonly MeasureFlag Rcd30mA_V2 = (0x00000040, "30mA");
        public static readonly MeasureFlag Rcd100mA_V2 = (0x00000080, "100mA");
        public static readonly MeasureFlag Rcd300mA_V2 = (0x00000100, "300mA");
        public static readonly MeasureFlag Rcd500mA_V2 = (0x00000200, "500mA");
        public static readonly MeasureFlag RcdL1_V2 = (0x00000400, "L1");
        public static readonly MeasureFlag RcdL2_V2 = (0x00000800, "L2");
        public static readonly MeasureFlag RcdL3_V2 = (0x00001000, "L3");
        public static readonly MeasureFlag RcdDcMinus_V2 = (0x00002000, "Dc Minus");
        public static readonly MeasureFlag NormEv62955_V2 = (0x00004000, "6mA EV 62955");
        public static readonly MeasureFlag NormEv62752_V2 = (0x00008000, "6mA EV 62752");
        public static readonly MeasureFlag RcdShortTime_V2 = (0x00010000, "ShortTime");
        public static readonly MeasureFlag RcdSelective_V2 = (0x00020000, "Selective");
        public static readonly MeasureFlag RcdWaveBiasPlusWithOffset_V2 = (0x00040000, "Bias Plus + Offset");
        public static readonly MeasureFlag RcdWaveBiasMinusWithOffset_V2 = (0x00080000, "Bias Minus + Offset");
        public static readonly MeasureFlag Rcd1000mA_V2 = (0x00100000, "1000mA");
        public static readonly MeasureFlag RcdGeneral_V2 = ((ulong)0, "General");

        /// <summary>
        /// Base for the fields packed above bit 20; shifting it by 1 to 7 gives bits 21 to 27
        /// (0x200000 to 0x8000000). Its own value, bit 20, equals Rcd1000mA_V2. It must stay
        /// declared before its users, because moved below them they would read it while still 0 and
        /// every shifted flag would become 0.
        /// </summary>
        private static readonly ulong RcdCommonOffset = 0x00100000;

        /// <summary>
        /// The seven TA multipliers occupy bits 21 to 27, and RcdTA_V2 is their union, 0x0FE00000.
        /// RcdTaFlags lists only x0.5 to x5, while RcdMultipliersFlags holds all seven.
        /// </summary>
        public static readonly MeasureFlag RcdTAMul0_5_V2 = (RcdCommonOffset << 1, "TA x0.5");
        public static readonly MeasureFlag RcdTAMul1_V2 = (RcdCommonOffset << 2, "TA x1");
        public static readonly MeasureFlag RcdTAMul2_V2 = (RcdCommonOffset << 3, "TA x2");
        public static readonly MeasureFlag RcdTAMul5_V2 = (RcdCommonOffset << 4, "TA x5");
        public static readonly MeasureFlag RcdTAMul10_V2 = (RcdCommonOffset << 5, "TA x10");
        public static readonly MeasureFlag RcdTAMul33_V2 = (RcdCommonOffset << 6, "TA x33");
        public static readonly MeasureFlag RcdTAMul50_V2 = (RcdCommonOffset << 7, "TA x50");
        public static readonly MeasureFlag RcdTA_V2 = (RcdTAMul0_5_V2 | RcdTAMul1_V2 | RcdTAMul2_V2 | RcdTAMul5_V2 | RcdTAMul10_V2 |
                                                       RcdTAMul33_V2 | RcdTAMul50_V2, "TA Mul");

        /// <summary>
        /// tAI and the three Ul limits reuse the multiplier bits: RcdtAI_V2 and RcdUl12_5V_V2 both
        /// equal RcdTAMul0_5_V2 (0x200000), Ul25V equals x1 (0x400000) and Ul50V equals x2
        /// (0x800000). Each set lands in a different table (RcdIaFlags, RcdReFlags, RcdTaFlags), so
        /// the measure type decides which meaning a bit has.
        /// </summary>
        public static readonly MeasureFlag RcdtAI_V2 = (RcdCommonOffset << 1, "tAI");
        public static readonly MeasureFlag RcdUl12_5V_V2 = (RcdCommonOffset << 1, "Ul 12,5V");
        public static readonly MeasureFlag RcdUl25V_V2 = (RcdCommonOffset << 2, "Ul 25V");
        public static readonly MeasureFlag RcdUl50V_V2 = (RcdCommonOffset << 3, "Ul 50V");

        /// <summary>
        /// Union of the shape, phase-selection and tAI bits of the second layout: 0x1 | 0x2 | 0x4 |
        /// 0x8 | 0x400 | 0x800 | 0x1000 | 0x2000 | 0x200000 = 0x203C0F.
        /// </summary>
        public static readonly MeasureFlag PhaseWaveTypeMaskIa = (
            RcdPhase180_V2 |
            RcdDcPlus_V2 | RcdDcMinus_V2 | RcdWaveBiasPlus_V2 | RcdWaveBiasMinus_V2 |
            RcdL1_V2 | RcdL2_V2 | RcdL3_V2 |
            RcdtAI_V2);
        #endregion

        #region IecFlags
        /// <summary>
        /// Iec options use bits 16 and 17.
        /// </summary>
        public static readonly MeasureFlag IecInvFail = (0x00010000, "IecInvFail");
        public static readonly MeasureFlag IecPrcd = (0x00020000, "Prcd");
        #endregion

        #region TimeDischargeUr
        /// <summary>
        /// U0 options use one bit each: bits 8 to 10 for the EMC and load choices, bits 12 to 16
        /// for the voltage limits. They are not in TimeDischargeUrFlags; the limit bits are reached
        /// through UWeldLimitFlags.
        /// </summary>
        public static readonly MeasureFlag U0Emc = (0x00000100, "U0Emc");
        public static readonly MeasureFlag U0DummyLoadNo = (0x00000200, "U0DummyLoadNo");
        public static readonly MeasureFlag U0DummyLoad100mA = (0x00000400, "U0DummyLoad100mA");
        public static readonly MeasureFlag U0LimitAC68V48V = (0x00001000, "U0LimitAC68V48V");
        public static readonly MeasureFlag U0LimitAC113V80V = (0x00002000, "U0LimitAC113V80V");
        public static readonly MeasureFlag U0LimitAC141V100V = (0x00004000, "U0LimitAC141V100V");
        public static readonly MeasureFlag U0LimitDC113V = (0x00008000, "U0LimitDC113V");
        public static readonly MeasureFlag U0LimitDC141V = (0x00010000, "U0LimitDC141V");


        /// <summary>
        /// These low bits, 0x1 to 0x8, are the only flags listed for TimeDischargeUr. The two
        /// limits declared after the dictionary complete the set.
        /// </summary>
        public static readonly MeasureFlag TimeDischUrProbeProbe = (0x00000001, "Probe-Probe");
        public static readonly MeasureFlag TimeDischUrTimeLimitAc34V = (0x00000002, "Time limit 34V AC");

        /// <summary>
        /// Maps each UWeldLimits choice to its single U0 limit bit, with None mapped to 0 so it
        /// adds no bit. The indexer throws KeyNotFoundException for a value that is not in the map.
        /// </summary>
        public static readonly Dictionary<UWeldLimits, ulong> UWeldLimitFlags = new()
        {
            { UWeldLimits.None, 0 },
            { UWeldLimits.AC68V48V, U0LimitAC68V48V },
            { UWeldLimits.AC113V80V, U0LimitAC113V80V },
            { UWeldLimits.AC141V100V, U0LimitAC141V100V },
            { UWeldLimits.DC113V, U0LimitDC113V },
            { UWeldLimits.DC141V, U0LimitDC141V },
        };

        public static readonly MeasureFlag TimeDischUrTimeLimitAc60V = (0x00000004, "Time limit 60V AC");
        public static readonly MeasureFlag TimeDischUrTimeLimitAc120V = (0x00000008, "Time limit 120V AC");
        #endregion
        #region FlashTest
        /// <summary>
        /// Bit 20, the same value as Rcd1000mA_V2. FlashTestFast and FlashTestRamp read it through
        /// FlashTestFlags.
        /// </summary>
        public static readonly MeasureFlag FlashTestInterruptOnBreakdown = (0x00100000, "InterruptOnBreakdown");
        #endregion

        #region ImdFlags

        /// <summary>
        /// IMD options take one bit each, bits 0 to 14. Imd5kR1 to Imd320k occupy bits 7 to 14.
        /// </summary>
        public static readonly MeasureFlag ImdRIValueAutoStart = (0x00000001, "R/I AutoStart");
        public static readonly MeasureFlag ImdL1 = (0x00000002, "L1");
        public static readonly MeasureFlag ImdL2 = (0x00000004, "L2");
        public static readonly MeasureFlag ImdR = (0x00000008, "R");
        public static readonly MeasureFlag ImdI = (0x00000010, "I");
        public static readonly MeasureFlag ImdTStep = (0x00000020, "tStep");
        public static readonly MeasureFlag ImdTmax = (0x00000040, "tMax");
        public static readonly MeasureFlag Imd5kR1 = (0x00000080, "5kR1");
        public static readonly MeasureFlag Imd5kR2 = (0x00000100, "5kR2");
        public static readonly MeasureFlag Imd10k = (0x00000200, "10k");
        public static readonly MeasureFlag Imd20k = (0x00000400, "20k");
        public static readonly MeasureFlag Imd40k = (0x00000800, "40k");
        public static readonly MeasureFlag Imd80k = (0x00001000, "80k");
        public static readonly MeasureFlag Imd160k = (0x00002000, "160k");
        public static readonly MeasureFlag Imd320k = (0x00004000, "320k");

        /// <summary>
        /// ImdR | ImdI | ImdRIValueAutoStart = 0x08 | 0x10 | 0x01 = 0x19, kept as a plain ulong and
        /// not as a MeasureFlag.
        /// </summary>
        public static readonly ulong ImdMask = ImdR | ImdI | ImdRIValueAutoStart;
        #endregion

        #region EVSE

        /// <summary>
        /// EVSE base flags are VirtualFlags of bits 0 to 10, so they occupy bits 32 to 42 of the
        /// word. EvseCable is 0x1_0000_0000 and SupplySocket is 0x400_0000_0000.
        /// </summary>
        public static readonly MeasureFlag EvseCable = (VirtualFlags(1UL << 0), "EvseCable");
        public static readonly MeasureFlag EvseIccb = (VirtualFlags(1UL << 1), "EvseIccb");
        public static readonly MeasureFlag EvseEvsc = (VirtualFlags(1UL << 2), "EvseEvsc");
        public static readonly MeasureFlag EvseAev100 = (VirtualFlags(1UL << 3), "EvseAev100");

        public static readonly MeasureFlag EvseChargerOut = (VirtualFlags(1UL << 4), "EvseChargerOut");
        public static readonly MeasureFlag EvseChargerIn = (VirtualFlags(1UL << 5), "EvseChargerIn");
        public static readonly MeasureFlag EvseChargerInOut = (VirtualFlags(1UL << 6), "EvseChargerInOut");
        public static readonly MeasureFlag EvseChargerOutWithMains = (VirtualFlags(1UL << 7), "EvseChargerOutWithMains");
        public static readonly MeasureFlag EvseChargerInWithMains = (VirtualFlags(1UL << 8), "EvseChargerInWithMains");
        public static readonly MeasureFlag MpiSocket = (VirtualFlags(1UL << 9), "MpiSocket");
        public static readonly MeasureFlag SupplySocket = (VirtualFlags(1UL << 10), "SupplySocket");

        /// <summary>
        /// Sub-flags use bits 43 and up and, in this block, include their base bit. The same
        /// sub-bit therefore means different things under different bases: bit 43 with
        /// EvseChargerOut (bit 36) is RcontPePP, with EvseChargerIn (bit 37) it is RisoPeToL1L2L3N.
        /// Example: EvseChargerOutRcontPePP = 0x800_0000_0000 | 0x10_0000_0000 = 0x810_0000_0000.
        /// </summary>
        public static readonly MeasureFlag EvseChargerOutRcontPePP = (VirtualFlags(1UL << 11) | EvseChargerOut.Value, "EvseChargerOutRcontPePP");
        public static readonly MeasureFlag EvseChargerOutRcontL1N = (VirtualFlags(1UL << 12) | EvseChargerOut.Value, "EvseChargerOutRcontL1N");
        public static readonly MeasureFlag EvseChargerOutRisoPeToL1L2L3N = (VirtualFlags(1UL << 12) | EvseChargerOut.Value, "EvseChargerOutRisoPeToL1L2L3N");
        public static readonly MeasureFlag EvseChargerOutRisoL1L2 = (VirtualFlags(1UL << 13) | EvseChargerOut.Value, "EvseChargerOutRisoL1L2");
        public static readonly MeasureFlag EvseChargerOutRisoL1L3 = (VirtualFlags(1UL << 14) | EvseChargerOut.Value, "EvseChargerOutRisoL1L3");
        public static readonly MeasureFlag EvseChargerOutRisoL1N = (VirtualFlags(1UL << 15) | EvseChargerOut.Value, "EvseChargerOutRisoL1N");
        public static readonly MeasureFlag EvseChargerOutRisoL1Pe = (VirtualFlags(1UL << 16) | EvseChargerOut.Value, "EvseChargerOutRisoL1Pe");
        public static readonly MeasureFlag EvseChargerOutRisoL2L3 = (VirtualFlags(1UL << 17) | EvseChargerOut.Value, "EvseChargerOutRisoL2L3");
        public static readonly MeasureFlag EvseChargerOutRisoL2N = (VirtualFlags(1UL << 18) | EvseChargerOut.Value, "EvseChargerOutRisoL2N");
        public static readonly MeasureFlag EvseChargerOutRisoL2Pe = (VirtualFlags(1UL << 19) | EvseChargerOut.Value, "EvseChargerOutRisoL2Pe");
        public static readonly MeasureFlag EvseChargerOutRisoL3N = (VirtualFlags(1UL << 20) | EvseChargerOut.Value, "EvseChargerOutRisoL3N");
        public static readonly MeasureFlag EvseChargerOutRisoL3Pe = (VirtualFlags(1UL << 21) | EvseChargerOut.Value, "EvseChargerOutRisoL3Pe");
        public static readonly MeasureFlag EvseChargerOutRisoNPe = (VirtualFlags(1UL << 22) | EvseChargerOut.Value, "EvseChargerOutRisoNPe");

        public static readonly MeasureFlag EvseChargerInRisoPeToL1L2L3N = (VirtualFlags(1UL << 11) | EvseChargerIn.Value, "EvseChargerInRisoPeToL1L2L3N");
        public static readonly MeasureFlag EvseChargerInRcontPePP = (VirtualFlags(1UL << 12) | EvseChargerIn.Value, "EvseChargerInRcontPePP");

        /// <summary>
        /// Mains input sub-flags, bits 43 to 51, combined with EvseChargerInWithMains (bit 40).
        /// </summary>
        public static readonly MeasureFlag EvseChargerInWithMainsL1PeSwapped = (VirtualFlags(1UL << 11) | EvseChargerInWithMains.Value, "EvseChargerInWithMainsL1PeSwapped");
        public static readonly MeasureFlag EvseChargerInWithMainsL2PeSwapped = (VirtualFlags(1UL << 12) | EvseChargerInWithMains.Value, "EvseChargerInWithMainsL2PeSwapped");
        public static readonly MeasureFlag EvseChargerInWithMainsL3PeSwapped = (VirtualFlags(1UL << 13) | EvseChargerInWithMains.Value, "EvseChargerInWithMainsL3PeSwapped");
        public static readonly MeasureFlag EvseChargerInWithMainsPhaseOnPe = (VirtualFlags(1UL << 14) | EvseChargerInWithMains.Value, "EvseChargerInWithMainsPhaseOnPe");
        public static readonly MeasureFlag EvseChargerInWithMainsPeOpen = (VirtualFlags(1UL << 15) | EvseChargerInWithMains.Value, "EvseChargerInWithMainsPeOpen");
        public static readonly MeasureFlag EvseChargerInWithMainsNOpen = (VirtualFlags(1UL << 16) | EvseChargerInWithMains.Value, "EvseChargerInWithMainsNOpen");
        public static readonly MeasureFlag EvseChargerInWithMainsL1Open = (VirtualFlags(1UL << 17) | EvseChargerInWithMains.Value, "EvseChargerInWithMainsL1Open");
        public static readonly MeasureFlag EvseChargerInWithMainsL2Open = (VirtualFlags(1UL << 18) | EvseChargerInWithMains.Value, "EvseChargerInWithMainsL2Open");
        public static readonly MeasureFlag EvseChargerInWithMainsL3Open = (VirtualFlags(1UL << 19) | EvseChargerInWithMains.Value, "EvseChargerInWithMainsL3Open");

        /// <summary>
        /// These three carry no base bit. Below they are combined with EvseChargerOutWithMains (bit
        /// 39) or EvseChargerOut (bit 36), forming the entries listed in EvseChargerErrorFlags.
        /// </summary>
        public static readonly MeasureFlag EvseChargerErrorShortDiode = (VirtualFlags(1UL << 11), "EvseChargerErrorShortDiode");
        public static readonly MeasureFlag EvseChargerErrorShortCpToPe = (VirtualFlags(1UL << 12), "EvseChargerErrorShortCpToPe");
        public static readonly MeasureFlag EvseChargerErrorOpenPe = (VirtualFlags(1UL << 13), "EvseChargerErrorOpenPe");

        public static readonly MeasureFlag EvseChargerOutWithMainsErrorShortDiode = (EvseChargerErrorShortDiode.Value | EvseChargerOutWithMains.Value, "EvseChargerOutWithMainsErrorShortDiode");
        public static readonly MeasureFlag EvseChargerOutWithMainsErrorShortCpToPe = (EvseChargerErrorShortCpToPe.Value | EvseChargerOutWithMains.Value, "EvseChargerOutWithMainsErrorShortCpToPe");
        public static readonly MeasureFlag EvseChargerOutWithMainsErrorOpenPe = (EvseChargerErrorOpenPe.Value | EvseChargerOutWithMains.Value, "EvseChargerOutWithMainsErrorOpenPe");
        public static readonly MeasureFlag EvseChargerOutErrorShortDiode = (EvseChargerErrorShortDiode.Value | EvseChargerOut.Value, "EvseChargerOutErrorShortDiode");
        public static readonly MeasureFlag EvseChargerOutErrorShortCpToPe = (EvseChargerErrorShortCpToPe.Value | EvseChargerOut.Value, "EvseChargerOutErrorShortCpToPe");
        public static readonly MeasureFlag EvseChargerOutErrorOpenPe = (EvseChargerErrorOpenPe.Value | EvseChargerOut.Value, "EvseChargerOutErrorOpenPe");



        /// <summary>
        /// In/out Rcont sub-flags, bits 43 to 48, combined with EvseChargerInOut (bit 38).
        /// </summary>
        public static readonly MeasureFlag EvseChargerInOutRcontL1 = (VirtualFlags(1UL << 11) | EvseChargerInOut.Value, "EvseChargerInOutRcontL1");
        public static readonly MeasureFlag EvseChargerInOutRcontL2 = (VirtualFlags(1UL << 12) | EvseChargerInOut.Value, "EvseChargerInOutRcontL2");
        public static readonly MeasureFlag EvseChargerInOutRcontL3 = (VirtualFlags(1UL << 13) | EvseChargerInOut.Value, "EvseChargerInOutRcontL3");
        public static readonly MeasureFlag EvseChargerInOutRcontN = (VirtualFlags(1UL << 14) | EvseChargerInOut.Value, "EvseChargerInOutRcontN");
        public static readonly MeasureFlag EvseChargerInOutRcontPe = (VirtualFlags(1UL << 15) | EvseChargerInOut.Value, "EvseChargerInOutRcontPe");
        public static readonly MeasureFlag EvseChargerInOutRcontCp = (VirtualFlags(1UL << 16) | EvseChargerInOut.Value, "EvseChargerInOutRcontCp");

        /// <summary>
        /// Cp timing selectors, bits 43 to 47, with no base. The CpTime flags below combine them
        /// with a charger base and an Evsc or Iccb bit.
        /// </summary>
        public static readonly MeasureFlag CpAC = (VirtualFlags(1UL << 11), "CpAC");
        public static readonly MeasureFlag CpBC = (VirtualFlags(1UL << 12), "CpBC");
        public static readonly MeasureFlag CpAD = (VirtualFlags(1UL << 13), "CpAD");
        public static readonly MeasureFlag CpBD = (VirtualFlags(1UL << 14), "CpBD");
        public static readonly MeasureFlag CpInverted = (VirtualFlags(1UL << 15), "CpInverted");

        /// <summary>
        /// Masks for the CpTime flags: the four Cp bits and CpInverted plus the base and extra bit
        /// of each group. The plain group adds ChargerOut and Evsc (bits 36 and 34); the mains
        /// group adds ChargerOutWithMains and Iccb (bits 39 and 33).
        /// </summary>
        public static readonly ulong CpTimeInvertedMaskOut = CpAC.Value | CpBC.Value | CpAD.Value | CpBD.Value | CpInverted.Value | EvseChargerOut.Value | EvseEvsc.Value;
        public static readonly ulong CpTimeInvertedMaskInOut = CpAC.Value | CpBC.Value | CpAD.Value | CpBD.Value | CpInverted.Value | EvseChargerOutWithMains.Value | EvseIccb.Value;

        /// <summary>
        /// Each normal/inverted pair differs only in CpInverted. The normal value's bits are a
        /// subset of the inverted one's, and because the mask includes CpInverted the two still
        /// differ inside the masked bits. EvseChargerOutCpTimeAC = bit 36 | bit 43 | bit 34 =
        /// 0x814_0000_0000.
        /// </summary>
        public static readonly MeasureFlag EvseChargerOutCpTimeAC = (EvseChargerOut.Value | CpAC.Value | EvseEvsc.Value, "EvseChargerOutCpTimeAC", CpTimeInvertedMaskOut);
        public static readonly MeasureFlag EvseChargerOutCpTimeACInverted = (EvseChargerOut.Value | CpAC.Value | CpInverted.Value | EvseEvsc.Value, "EvseChargerOutCpTimeACInverted", CpTimeInvertedMaskOut);

        public static readonly MeasureFlag EvseChargerOutCpTimeBC = (EvseChargerOut.Value | CpBC.Value | EvseEvsc.Value, "EvseChargerOutCpTimeBC", CpTimeInvertedMaskOut);
        public static readonly MeasureFlag EvseChargerOutCpTimeBCInverted = (EvseChargerOut.Value | CpBC.Value | CpInverted.Value | EvseEvsc.Value, "EvseChargerOutCpTimeBCInverted", CpTimeInvertedMaskOut);

        public static readonly MeasureFlag EvseChargerOutCpTimeAD = (EvseChargerOut.Value | CpAD.Value | EvseEvsc.Value, "EvseChargerOutCpTimeAD", CpTimeInvertedMaskOut);
        public static readonly MeasureFlag EvseChargerOutCpTimeADInverted = (EvseChargerOut.Value | CpAD.Value | CpInverted.Value | EvseEvsc.Value, "EvseChargerOutCpTimeADInverted", CpTimeInvertedMaskOut);

        public static readonly MeasureFlag EvseChargerOutCpTimeBD = (EvseChargerOut.Value | CpBD.Value | EvseEvsc.Value, "EvseChargerOutCpTimeBD", CpTimeInvertedMaskOut);
        public static readonly MeasureFlag EvseChargerOutCpTimeBDInverted = (EvseChargerOut.Value | CpBD.Value | CpInverted.Value | EvseEvsc.Value, "EvseChargerOutCpTimeBDInverted", CpTimeInvertedMaskOut);

        /// <summary>
        /// Same scheme for the mains group, with EvseIccb in place of EvseEvsc and
        /// CpTimeInvertedMaskInOut as the mask.
        /// </summary>
        public static readonly MeasureFlag EvseChargerOutWithMainsCpTimeAC = (EvseChargerOutWithMains.Value | CpAC.Value | EvseIccb.Value, "EvseChargerOutWithMainsCpTimeAC", CpTimeInvertedMaskInOut);
        public static readonly MeasureFlag EvseChargerOutWithMainsCpTimeACInverted = (EvseChargerOutWithMains.Value | CpAC.Value | CpInverted.Value | EvseIccb.Value, "EvseChargerOutWithMainsCpTimeACInverted", CpTimeInvertedMaskInOut);

        public static readonly MeasureFlag EvseChargerOutWithMainsCpTimeBC = (EvseChargerOutWithMains.Value | CpBC.Value | EvseIccb.Value, "EvseChargerOutWithMainsCpTimeBC", CpTimeInvertedMaskInOut);
        public static readonly MeasureFlag EvseChargerOutWithMainsCpTimeBCInverted = (EvseChargerOutWithMains.Value | CpBC.Value | CpInverted.Value | EvseIccb.Value, "EvseChargerOutWithMainsCpTimeBCInverted", CpTimeInvertedMaskInOut);

        public static readonly MeasureFlag EvseChargerOutWithMainsCpTimeAD = (EvseChargerOutWithMains.Value | CpAD.Value | EvseIccb.Value, "EvseChargerOutWithMainsCpTimeAD", CpTimeInvertedMaskInOut);
        public static readonly MeasureFlag EvseChargerOutWithMainsCpTimeADInverted = (EvseChargerOutWithMains.Value | CpAD.Value | CpInverted.Value | EvseIccb.Value, "EvseChargerOutWithMainsCpTimeADInverted", CpTimeInvertedMaskInOut);

        public static readonly MeasureFlag EvseChargerOutWithMainsCpTimeBD = (EvseChargerOutWithMains.Value | CpBD.Value | EvseIccb.Value, "EvseChargerOutWithMainsCpTimeBD", CpTimeInvertedMaskInOut);
        public static readonly MeasureFlag EvseChargerOutWithMainsCpTimeBDInverted = (EvseChargerOutWithMains.Value | CpBD.Value | CpInverted.Value | EvseIccb.Value, "EvseChargerOutWithMainsCpTimeBDInverted", CpTimeInvertedMaskInOut);

        /// <summary>
        /// MPI socket Zloop sub-flags, bits 43 to 54, combined with MpiSocket (bit 41).
        /// </summary>
        public static readonly MeasureFlag MpiSocketZloopL1N = (VirtualFlags(1UL << 11) | MpiSocket.Value, "MpiSocketZloopL1N");
        public static readonly MeasureFlag MpiSocketZloopL2N = (VirtualFlags(1UL << 12) | MpiSocket.Value, "MpiSocketZloopL2N");
        public static readonly MeasureFlag MpiSocketZloopL3N = (VirtualFlags(1UL << 13) | MpiSocket.Value, "MpiSocketZloopL3N");
        public static readonly MeasureFlag MpiSocketZloopL1Pe = (VirtualFlags(1UL << 14) | MpiSocket.Value, "MpiSocketZloopL1Pe");
        public static readonly MeasureFlag MpiSocketZloopL2Pe = (VirtualFlags(1UL << 15) | MpiSocket.Value, "MpiSocketZloopL2Pe");
        public static readonly MeasureFlag MpiSocketZloopL3Pe = (VirtualFlags(1UL << 16) | MpiSocket.Value, "MpiSocketZloopL3Pe");
        public static readonly MeasureFlag MpiSocketZloopL1L2 = (VirtualFlags(1UL << 17) | MpiSocket.Value, "MpiSocketZloopL1L2");
        public static readonly MeasureFlag MpiSocketZloopL1L3 = (VirtualFlags(1UL << 18) | MpiSocket.Value, "MpiSocketZloopL1L3");
        public static readonly MeasureFlag MpiSocketZloopL2L3 = (VirtualFlags(1UL << 19) | MpiSocket.Value, "MpiSocketZloopL2L3");
        public static readonly MeasureFlag MpiSocketZloopLN = (VirtualFlags(1UL << 20) | MpiSocket.Value, "MpiSocketZloopLN");
        public static readonly MeasureFlag MpiSocketZloopLL = (VirtualFlags(1UL << 21) | MpiSocket.Value, "MpiSocketZloopLL");
        public static readonly MeasureFlag MpiSocketZloopLPe = (VirtualFlags(1UL << 22) | MpiSocket.Value, "MpiSocketZloopLPe");

        /// <summary>
        /// MPI socket Riso sub-flags reuse bits 43 to 53 under the same MpiSocket base, so
        /// MpiSocketRisoLNPe equals MpiSocketZloopL1N in value. They sit in different tables,
        /// EvseChargerRisoFlags and ZloopEvseFlags, and GetFlags never returns both for one measure
        /// type.
        /// </summary>
        public static readonly MeasureFlag MpiSocketRisoLNPe = (VirtualFlags(1UL << 11) | MpiSocket.Value, "MpiSocketRisoLNPe");
        public static readonly MeasureFlag MpiSocketRisoL1L2 = (VirtualFlags(1UL << 12) | MpiSocket.Value, "MpiSocketRisoL1L2");
        public static readonly MeasureFlag MpiSocketRisoL1L3 = (VirtualFlags(1UL << 13) | MpiSocket.Value, "MpiSocketRisoL1L3");
        public static readonly MeasureFlag MpiSocketRisoL1N = (VirtualFlags(1UL << 14) | MpiSocket.Value, "MpiSocketRisoL1N");
        public static readonly MeasureFlag MpiSocketRisoL1Pe = (VirtualFlags(1UL << 15) | MpiSocket.Value, "MpiSocketRisoL1Pe");
        public static readonly MeasureFlag MpiSocketRisoL2L3 = (VirtualFlags(1UL << 16) | MpiSocket.Value, "MpiSocketRisoL2L3");
        public static readonly MeasureFlag MpiSocketRisoL2N = (VirtualFlags(1UL << 17) | MpiSocket.Value, "MpiSocketRisoL2N");
        public static readonly MeasureFlag MpiSocketRisoL2Pe = (VirtualFlags(1UL << 18) | MpiSocket.Value, "MpiSocketRisoL2Pe");
        public static readonly MeasureFlag MpiSocketRisoL3N = (VirtualFlags(1UL << 19) | MpiSocket.Value, "MpiSocketRisoL3N");
        public static readonly MeasureFlag MpiSocketRisoL3Pe = (VirtualFlags(1UL << 20) | MpiSocket.Value, "MpiSocketRisoL3Pe");
        public static readonly MeasureFlag MpiSocketRisoNPe = (VirtualFlags(1UL << 21) | MpiSocket.Value, "MpiSocketRisoNPe");
        #endregion
        #region MeasureFlagsType

        //GENERAL
        private static readonly MeasureFlag[] RisoFlags =
            { Riso100V, Riso250V, Riso500V, Riso1000V, RisoLNPe, RisoProbeProbe, RisoIec, RisoProbe, RisoPairL1Space, RisoPairL2Space, RisoPairL3Space, RisoPairNSpace, RisoPairPeSpace, RisoPairPeNSpace, RisoPairSpaceL1, RisoPairSpaceL2, RisoPairSpaceL3, RisoPairSpaceN, RisoPairSpacePe , RisoPairSpacePeN};
        /// <summary>
        /// Spd gets the Riso list plus RisoAc and RisoDc. In every array here, entry order is the
        /// order MeasureTypeText prints matches in.
        /// </summary>
        private static readonly MeasureFlag[] SpdFlags =
            { Riso100V, Riso250V, Riso500V, Riso1000V, RisoLNPe, RisoProbeProbe, RisoIec, RisoProbe, RisoPairL1Space, RisoPairL2Space, RisoPairL3Space, RisoPairNSpace, RisoPairPeSpace, RisoPairPeNSpace, RisoPairSpaceL1, RisoPairSpaceL2, RisoPairSpaceL3, RisoPairSpaceN, RisoPairSpacePe, RisoPairSpacePeN, RisoAc, RisoDc };
        /// <summary>
        /// FlashTest entries add the EVSE base flags to this single bit in FlagsByMeasure.
        /// </summary>
        private static readonly MeasureFlag[] FlashTestFlags =
            { FlashTestInterruptOnBreakdown };

        /// <summary>
        /// The U0 limit and load bits are deliberately absent; only the four low TimeDischargeUr
        /// bits are named in text.
        /// </summary>
        private static readonly MeasureFlag[] TimeDischargeUrFlags =
            { TimeDischUrProbeProbe, TimeDischUrTimeLimitAc34V, TimeDischUrTimeLimitAc60V, TimeDischUrTimeLimitAc120V, };
        //EVSE
        private static readonly MeasureFlag[] RisoEvseFlags =
            { Riso50V, Riso100V, Riso250V, Riso500V, Riso1000V, RisoLNPe, RisoProbeProbe, RisoIec, RisoProbe, RisoPairL1Space, RisoPairL2Space, RisoPairL3Space, RisoPairNSpace, RisoPairPeSpace, RisoPairPeNSpace, RisoPairSpaceL1, RisoPairSpaceL2, RisoPairSpaceL3, RisoPairSpaceN, RisoPairSpacePe, RisoPairSpacePeN };
        /// <summary>
        /// Serves both Rpe and RpeAutozero.
        /// </summary>
        private static readonly MeasureFlag[] RpeFlags =
            { Rpe200mA, Rpe10A, Rpe25A, RpeProbe, RpeIec, RpeProbeProbe, RpePrcdS };
        /// <summary>
        /// Omits the three delay bits, which only GetILeakDelay and SetILeakDelay interpret.
        /// </summary>
        private static readonly MeasureFlag[] IFlags =
            { IleakPrcd, IleakClamps, IPAdapter, ILW1Only, ILW2Only, IleakLNInvert };
        private static readonly MeasureFlag[] PowerFlags =
           { PowerClamps, PowerVoltIec, PowerVoltT1 };
        /// <summary>
        /// Used alone for ZLoop and ZloopDebug, and extended with ZloopEvseFlags for ZLoopEvse.
        /// </summary>
        private static readonly MeasureFlag[] ZLoopFlags =
            { ZloopLN, ZloopLPe, ZloopLPeRcd, ZloopLPeRcdNPeOnly ,ZloopL1N, ZloopL2N, ZloopL3N,
              ZloopL1Pe , ZloopL2Pe, ZloopL3Pe, ZloopL1L2, ZloopL2L3, ZloopL1L3,
              ZloopL1PeRcd, ZloopL2PeRcd, ZloopL3PeRcd, ZloopLPeRcdEv };
        private static readonly MeasureFlag[] RxFlags =
        { RxL1N, RxL1L2, RxL2L3, RxNPe, RxL3L1 };
        /// <summary>
        /// Holds the copied Rx values, so RCont text matches Rx text bit for bit.
        /// </summary>
        private static readonly MeasureFlag[] RcontFlags =
        { RcontL1N, RcontL1L2, RcontL2L3, RcontNPe, RcontL3L1 };
        private static readonly MeasureFlag[] ReFlags =
            { Re3P, ReUn25V, ReUn50V };

        /// <summary>
        /// IecInvFail is not listed, so bit 16 never appears in Iec text.
        /// </summary>
        private static readonly MeasureFlag[] IecFlags =
            { IecPrcd };
        private static readonly MeasureFlag[] ISubFlags =
            { ISubLnPe, ISubProbe };
        //RCD
        private static readonly MeasureFlag[] RcdFlags = new[]
        {
             RcdPhase180, RcdTAMul0_5, RcdTAMul1, RcdTAMul2, RcdTAMul5, RcdIA,
             RcdtAI, RcdRe, RcdUl12_5V, RcdUl25V, RcdUl50V, RcdDc, RcdPrcd,
             RcdPrcdS, RcdShortTime, RcdSelective, RcdAutoFullA, RcdAutoFullAc,RcdAutoStdrSin, RcdAutoStdrPulse, RcdInvFail,
             Rcd10mA, Rcd15mA, Rcd30mA, Rcd100mA, Rcd300mA, Rcd500mA, RcdWaveBiasPlus, RcdWaveBiasMinus,
             RcdL1, RcdL2, RcdL3,
        };

        /// <summary>
        /// The public Rcd*Flags arrays group the _V2 flags by kind: shape, current, multiplier,
        /// type and Ul. None of them is a FlagsByMeasure entry. The zero RcdSin_V2 is the first
        /// shape.
        /// </summary>
        public static readonly MeasureFlag[] RcdShapeFlags =
        {
            RcdSin_V2, RcdPhase180_V2, RcdDcPlus_V2, RcdDcMinus_V2, RcdWaveBiasPlus_V2, RcdWaveBiasMinus_V2, RcdWaveBiasPlusWithOffset_V2, RcdWaveBiasMinusWithOffset_V2
        };

        /// <summary>
        /// Holds the seven currents and, alongside them, the two 6mA EV norm flags, which use bits
        /// 14 and 15.
        /// </summary>
        public static readonly MeasureFlag[] RcdCurrentFlags =
       {
            Rcd10mA_V2, Rcd15mA_V2, Rcd30mA_V2, Rcd100mA_V2, Rcd300mA_V2, Rcd500mA_V2, Rcd1000mA_V2, NormEv62955_V2, NormEv62752_V2 
        };
        /// <summary>
        /// Lists all seven multipliers, including x10, x33 and x50, which RcdTaFlags does not list.
        /// </summary>
        public static readonly MeasureFlag[] RcdMultipliersFlags =
        {
            RcdTAMul0_5_V2, RcdTAMul1_V2, RcdTAMul2_V2, RcdTAMul5_V2, RcdTAMul10_V2, RcdTAMul33_V2, RcdTAMul50_V2
        };
        /// <summary>
        /// Type choices, with the zero-valued RcdGeneral_V2 beside the ShortTime and Selective bits
        /// 16 and 17.
        /// </summary>
        public static readonly MeasureFlag[] RcdTypeFlags =
        {
              RcdGeneral_V2, RcdShortTime_V2, RcdSelective_V2
        };
        /// <summary>
        /// Ul values share bits 21 to 23 with the first three multipliers.
        /// </summary>
        public static readonly MeasureFlag[] RcdReUlFlags =
        {
            RcdUl12_5V_V2, RcdUl25V_V2, RcdUl50V_V2
        };
        /// <summary>
        /// Mixes layouts: the zero-valued RcdSin_V2 with the first-layout Phase180 (0x1) and bias
        /// bits (0x40000000, 0x80000000). The other Mpi arrays take first-layout flags only.
        /// </summary>
        public static readonly MeasureFlag[] MpiRcdShapeFlags =
        {
            RcdSin_V2, RcdPhase180, RcdWaveBiasPlus, RcdWaveBiasMinus
        };

        /// <summary>
        /// First-layout currents, bits 24 to 29.
        /// </summary>
        public static readonly MeasureFlag[] MpiRcdCurrentFlags =
{
            Rcd10mA, Rcd15mA, Rcd30mA, Rcd100mA, Rcd300mA, Rcd500mA,
        };

        /// <summary>
        /// First-layout Ul values, bits 20 to 22.
        /// </summary>
        public static readonly MeasureFlag[] MpiRcdReUlFlags =
        {
            RcdUl12_5V, RcdUl25V, RcdUl50V
        };
        /// <summary>
        /// First-layout types, with the zero-valued RcdGeneral.
        /// </summary>
        public static readonly MeasureFlag[] MpiRcdTypeFlags =
        {
            RcdGeneral, RcdShortTime, RcdSelective
        };

        /// <summary>
        /// Combines the three single measurement bits (IA, tAI, Re) with the four first-layout
        /// multipliers.
        /// </summary>
        public static readonly MeasureFlag[] MpiRcdMeasTypeFlags =
        {
            RcdIA, RcdtAI, RcdRe,
            RcdTAMul0_5, RcdTAMul1, RcdTAMul2, RcdTAMul5,
        };


        /// <summary>
        /// The Ia, Ta and Re tables share the shape, current, phase-selection, type and norm bits
        /// and differ only in the upper field. That field holds tAI here, the TA multipliers in
        /// RcdTaFlags and the Ul limits in RcdReFlags, so one word prints differently per type.
        /// </summary>
        private static readonly MeasureFlag[] RcdIaFlags =
        {
            RcdPhase180_V2, RcdtAI_V2, RcdDcPlus_V2, RcdDcMinus_V2, RcdShortTime_V2, RcdSelective_V2, NormEv62955_V2, NormEv62752_V2, Rcd10mA_V2, Rcd15mA_V2, Rcd30mA_V2, Rcd100mA_V2, Rcd300mA_V2, Rcd500mA_V2, RcdWaveBiasPlus_V2, RcdWaveBiasMinus_V2, Rcd1000mA_V2, RcdL1_V2, RcdL2_V2, RcdL3_V2, RcdWaveBiasPlusWithOffset_V2, RcdWaveBiasMinusWithOffset_V2
        };
        /// <summary>
        /// Only x0.5 to x5 appear, so a word carrying bits 25 to 27 prints no multiplier for RcdTa.
        /// </summary>
        private static readonly MeasureFlag[] RcdTaFlags =
        {
            RcdPhase180_V2, RcdTAMul0_5_V2, RcdTAMul1_V2, RcdTAMul2_V2, RcdTAMul5_V2, RcdShortTime_V2, RcdSelective_V2, RcdDcPlus_V2, RcdDcMinus_V2, NormEv62955_V2, NormEv62752_V2, Rcd10mA_V2, Rcd15mA_V2, Rcd30mA_V2, Rcd100mA_V2, Rcd300mA_V2, Rcd500mA_V2, RcdWaveBiasPlus_V2, RcdWaveBiasMinus_V2, Rcd1000mA_V2, RcdL1_V2, RcdL2_V2, RcdL3_V2, RcdWaveBiasPlusWithOffset_V2, RcdWaveBiasMinusWithOffset_V2
        };
        /// <summary>
        /// Reads bits 21 to 23 as Ul limits instead of multipliers.
        /// </summary>
        private static readonly MeasureFlag[] RcdReFlags =
        {
            RcdPhase180_V2, RcdUl12_5V_V2, RcdUl25V_V2, RcdUl50V_V2,  RcdDcPlus_V2, RcdDcMinus_V2, Rcd10mA_V2, Rcd15mA_V2, Rcd30mA_V2, Rcd100mA_V2, Rcd300mA_V2, Rcd500mA_V2, RcdWaveBiasPlus_V2, RcdWaveBiasMinus_V2, NormEv62955_V2, NormEv62752_V2, Rcd1000mA_V2, RcdL1_V2, RcdL2_V2, RcdL3_V2, RcdShortTime_V2, RcdSelective_V2
        , RcdWaveBiasPlusWithOffset_V2, RcdWaveBiasMinusWithOffset_V2
        };
        /// <summary>
        /// Every entry carries its base bit except EvseIccb and EvseEvsc. That base bit keeps the
        /// same error bit under different chargers apart.
        /// </summary>
        private static readonly MeasureFlag[] EvseChargerErrorFlags =
        {
            EvseChargerInWithMainsL1PeSwapped, EvseChargerInWithMainsL2PeSwapped, EvseChargerInWithMainsL3PeSwapped, EvseChargerInWithMainsPhaseOnPe, EvseChargerInWithMainsPeOpen, EvseChargerInWithMainsNOpen, EvseChargerInWithMainsL1Open, EvseChargerInWithMainsL2Open, EvseChargerInWithMainsL3Open,

            EvseChargerOutWithMainsErrorShortDiode, EvseChargerOutWithMainsErrorShortCpToPe, EvseChargerOutWithMainsErrorOpenPe,
            EvseChargerOutErrorShortDiode, EvseChargerOutErrorShortCpToPe, EvseChargerOutErrorOpenPe,
            EvseIccb, EvseEvsc,
        };

        /// <summary>
        /// Both CpTime groups, each with its mask, followed by the two plain flags EvseIccb and
        /// EvseEvsc.
        /// </summary>
        private static readonly MeasureFlag[] EvseChargerCpTimeFlags =
        {
            EvseChargerOutCpTimeACInverted, EvseChargerOutCpTimeAC, EvseChargerOutCpTimeBCInverted, EvseChargerOutCpTimeBC, EvseChargerOutCpTimeAD, EvseChargerOutCpTimeADInverted, EvseChargerOutCpTimeBDInverted, EvseChargerOutCpTimeBD,
            EvseChargerOutWithMainsCpTimeACInverted, EvseChargerOutWithMainsCpTimeAC, EvseChargerOutWithMainsCpTimeBCInverted, EvseChargerOutWithMainsCpTimeBC, EvseChargerOutWithMainsCpTimeAD, EvseChargerOutWithMainsCpTimeADInverted, EvseChargerOutWithMainsCpTimeBDInverted, EvseChargerOutWithMainsCpTimeBD,
            EvseIccb, EvseEvsc
        };
        /// <summary>
        /// All eleven EVSE base flags. Many EVSE measure types use this list alone or appended to a
        /// general group.
        /// </summary>
        private static readonly MeasureFlag[] EvseChargerFlags =
        {
            EvseChargerOut,
            EvseChargerIn,
            EvseChargerInOut,
            EvseChargerOutWithMains,
            EvseChargerInWithMains,

            EvseCable,
            EvseIccb,
            EvseEvsc,
            EvseAev100,

            MpiSocket,
            SupplySocket,
        };

        /// <summary>
        /// Adds EVSE base flags and MPI socket loops to the general Zloop list for ZLoopEvse.
        /// </summary>
        private static readonly MeasureFlag[] ZloopEvseFlags =
        {
            EvseChargerOut, EvseEvsc, EvseAev100,
            MpiSocketZloopL1N, MpiSocketZloopL2N, MpiSocketZloopL3N, MpiSocketZloopL1Pe, MpiSocketZloopL2Pe, MpiSocketZloopL3Pe,
            MpiSocketZloopL1L2, MpiSocketZloopL1L3, MpiSocketZloopL2L3, MpiSocketZloopLN, MpiSocketZloopLL, MpiSocketZloopLPe
        };

        /// <summary>
        /// Used alone for RcEvse and appended to RcontFlags for RContEvse.
        /// </summary>
        private static readonly MeasureFlag[] EvseChargerRcontFlags =
        {
            EvseChargerOutRcontPePP, EvseChargerInRcontPePP, EvseChargerOutRcontL1N, EvseChargerInOutRcontL1, EvseChargerInOutRcontL2, EvseChargerInOutRcontL3, EvseChargerInOutRcontN, EvseChargerInOutRcontPe, EvseChargerInOutRcontCp,
            EvseCable, EvseIccb, EvseEvsc, EvseAev100
        };
        /// <summary>
        /// Appended to RisoEvseFlags for RisoEvse; it holds both charger and MPI socket insulation
        /// sub-flags.
        /// </summary>
        private static readonly MeasureFlag[] EvseChargerRisoFlags =
        {
            EvseChargerOutRisoPeToL1L2L3N, EvseChargerInRisoPeToL1L2L3N, EvseChargerOutRisoL1L2, EvseChargerOutRisoL1L3, EvseChargerOutRisoL1N, EvseChargerOutRisoL1Pe, EvseChargerOutRisoL2L3, EvseChargerOutRisoL2N, EvseChargerOutRisoL2Pe, EvseChargerOutRisoL3N, EvseChargerOutRisoL3Pe, EvseChargerOutRisoNPe,
            EvseCable, EvseIccb, EvseEvsc, EvseAev100,

            MpiSocketRisoLNPe, MpiSocketRisoL1L2, MpiSocketRisoL1L3, MpiSocketRisoL1N, MpiSocketRisoL1Pe, MpiSocketRisoL2L3, MpiSocketRisoL2N, MpiSocketRisoL2Pe, MpiSocketRisoL3N, MpiSocketRisoL3Pe, MpiSocketRisoNPe,
        };
        //IMD
        private static readonly MeasureFlag[] ImdFlags =
        {
            ImdRIValueAutoStart, ImdL1, ImdL2, ImdR, ImdI, ImdTStep, ImdTmax, Imd5kR1, Imd5kR2, Imd10k, Imd20k, Imd40k, Imd80k, Imd160k, Imd320k
        };
        #endregion

        /// <summary>
        /// Selects the flag group per measure type; GetFlags returns an empty array for a type
        /// missing here. Combined entries are built once by MeasureFlag.Add during type
        /// initialization. Several types share one array instance; for example, all five leakage
        /// types share IFlags. It must stay the last static initializer, because it reads every
        /// array above it.
        /// </summary>
        private static readonly Dictionary<MeasureType, MeasureFlag[]> FlagsByMeasure = new()
        {
            //###### Generic PAT rules ####
            { MeasureType.Riso, RisoFlags },
            { MeasureType.RisoWelderLNW, RisoFlags },
            { MeasureType.RisoWelderPeW, RisoFlags },
            { MeasureType.Rpe, RpeFlags },
            { MeasureType.RpeAutozero, RpeFlags },
            { MeasureType.IDelta, IFlags },
            { MeasureType.IT, IFlags },
            { MeasureType.IL, IFlags },
            { MeasureType.IP, IFlags },
            { MeasureType.IPe, IFlags },
            { MeasureType.Power, PowerFlags },
            { MeasureType.Rcd, RcdFlags },
            { MeasureType.Prcd, RcdFlags },
            { MeasureType.ZLoop, ZLoopFlags },
            { MeasureType.Re, ReFlags },
            { MeasureType.Iec, IecFlags },
            { MeasureType.ISub, ISubFlags },
            { MeasureType.Rx, RxFlags },
            { MeasureType.RCont, RcontFlags },

            //###### EVSE rules ####
            { MeasureType.ZLoopEvse, MeasureFlag.Add(ZLoopFlags, ZloopEvseFlags) },
            { MeasureType.ZloopDebug,  ZLoopFlags  },
            { MeasureType.UEvse, EvseChargerFlags },
            { MeasureType.RContEvse, MeasureFlag.Add(RcontFlags, EvseChargerRcontFlags)  },
            { MeasureType.DirectionPhaseEvse, EvseChargerFlags  },
            { MeasureType.MotorRotationDirection, EvseChargerFlags },
            { MeasureType.ReEvse, MeasureFlag.Add(ReFlags, EvseChargerFlags) },
            { MeasureType.RisoEvse, MeasureFlag.Add(RisoEvseFlags, EvseChargerRisoFlags)  },
            { MeasureType.RcdEvse, MeasureFlag.Add(RcdFlags, EvseChargerFlags) },
            { MeasureType.ErrorsEvse, EvseChargerErrorFlags  },
            { MeasureType.CpTimeEvse, EvseChargerCpTimeFlags },
            { MeasureType.DiagnosticEvse, EvseChargerFlags },
            { MeasureType.RcEvse, EvseChargerRcontFlags  },
            { MeasureType.RcdIa, MeasureFlag.Add(RcdIaFlags, EvseChargerFlags) },
            { MeasureType.RcdTa, MeasureFlag.Add(RcdTaFlags, EvseChargerFlags) },
            { MeasureType.RcdRe, MeasureFlag.Add(RcdReFlags, EvseChargerFlags) },

            { MeasureType.TimeDischargeUr, TimeDischargeUrFlags },
            { MeasureType.PrcdIa, MeasureFlag.Add(RcdIaFlags, EvseChargerFlags) },
            { MeasureType.PrcdTa, MeasureFlag.Add(RcdTaFlags, EvseChargerFlags) },
            { MeasureType.RcdIaExternal, MeasureFlag.Add(RcdIaFlags, EvseChargerFlags) },
            { MeasureType.RcdTaExternal, MeasureFlag.Add(RcdTaFlags, EvseChargerFlags) },
            { MeasureType.RcdReExternal, MeasureFlag.Add(RcdReFlags, EvseChargerFlags) },
            { MeasureType.FlashTestFast, MeasureFlag.Add(FlashTestFlags, EvseChargerFlags) },
            { MeasureType.FlashTestRamp, MeasureFlag.Add(FlashTestFlags, EvseChargerFlags) },
            { MeasureType.Spd,  SpdFlags },
            { MeasureType.Imd, ImdFlags},
        };
    }
}
