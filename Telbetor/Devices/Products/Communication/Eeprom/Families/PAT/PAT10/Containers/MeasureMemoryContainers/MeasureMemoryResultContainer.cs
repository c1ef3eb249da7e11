/*
 * Decodes one 262-byte stored test record into typed fields: two 32-bit bit-masks (Measures for
 * the tests run, Results for their outcomes), a counter, a test type, two mains voltages, ten
 * 20-byte measurement slots and a clock block. The constructor reads everything in one pass
 * through a BinaryReader, so fields must be read in exact record order. Each slot's type tag picks
 * the CheckMeasureType subclass that parses it. A record whose EMPTY bit is set stops after the
 * two masks. The text properties only format the already decoded values.
 */
using System;
using System.IO;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Containers.MeasureMemoryContainers
{
    public class MeasureMemoryResultContainer
    {
        #region поля

        /// <summary>
        /// Result* masks apply to the Results word and come in Pass/Fail pairs per test; bits
        /// 0x1000 and 0x2000 have no Result* constant.
        /// </summary>
        public const uint ResultEyePass = (uint)0x0001;

        public const uint ResultEyeFail = (uint)0x0002;

        public const uint ResultRpe200mAPass = (uint)0x0004;

        public const uint ResultRpe200mAFail = (uint)0x0008;

        public const uint ResultRpe10APass = (uint)0x0010;

        public const uint ResultRpe10AFail = (uint)0x0020;

        public const uint ResultRiso250VPass = (uint)0x0040;

        public const uint ResultRiso250VFail = (uint)0x0080;

        public const uint ResultRiso500VPass = (uint)0x0100;

        public const uint ResultRiso500VFail = (uint)0x0200;

        public const uint ResultISUBPass = (uint)0x0400;

        public const uint ResultISUBFail = (uint)0x0800;

        public const uint ResultITPass = (uint)0x4000;

        public const uint ResultITFail = (uint)0x8000;

        public const uint ResultIDeltaPass = (uint)0x00010000;

        public const uint ResultIDeltaFail = (uint)0x00020000;

        public const uint ResultIECPass = (uint)0x00040000;

        public const uint ResultIECFail = (uint)0x00080000;

        public const uint ResultIECLNINV = (uint)0x00100000;

        public const uint ResultIECCONTN = (uint)0x00200000;

        public const uint ResultIECCONTL = (uint)0x00400000;

        public const uint ResultIECCONTLTON = (uint)0x00800000;

        /// <summary>
        /// INPROGRESS and AUTOTEST have no label in ResultsText, so these bits add nothing to its
        /// output.
        /// </summary>
        public const uint ResultINPROGRESS = (uint)0x01000000;

        public const uint ResultAUTOTEST = (uint)0x02000000;

        public const uint ResultPRCDPass = (uint)0x04000000;

        public const uint ResultPRCDFail = (uint)0x08000000;

        public const uint ResultPASS = (uint)0x10000000;

        public const uint ResultFAIL = (uint)0x20000000;

        public const uint ResultLIMIT = (uint)0x40000000;

        /// <summary>
        /// Top bit of Results. When it is set, the constructor stops reading after the two masks
        /// and Empty reports true.
        /// </summary>
        public const uint ResultEMPTY = (uint)0x80000000;


        /// <summary>
        /// ResultMeasure* masks describe bits of the Measures word, not Results. The values skip
        /// 0x0001 and 0x0200, and IT (0x0100) sits above IDELTA (0x0080).
        /// </summary>
        public const int ResultMeasureVisual = 0x0002;

        public const int ResultMeasureRpe200mA = 0x0004;

        public const int ResultMeasureRpe10A = 0x0008;

        public const int ResultMeasureRiso250V = 0x0010;

        public const int ResultMeasureRiso500V = 0x0020;

        public const int ResultMeasureISUB = 0x0040;

        public const int ResultMeasureIT = 0x00000100;

        public const int ResultMeasureIDELTA = 0x0080;

        public const int ResultMeasureIEC = 0x0400;

        public const int ResultMeasurePRcd10mA = 0x0800;

        public const int ResultMeasurePRcd30mA = 0x1000;

        public const int ResultMeasureRLNVisual = 0x2000;

        public const int ResultMeasurePOWER = 0x00004000;

        #endregion

        #region Конструктор

        #region MeasureMemoryResultContainer

        /// <summary>
        /// Input must be exactly 262 bytes: 4+4 masks, 1 counter and 1 test type, then 4+4 voltages
        /// make 18; ten 20-byte slots bring it to 218; 34 reserved bytes to 252; six clock bytes to
        /// 258; a 2-byte expiry to 260; bank and cell to 262. Null or any other length takes the
        /// fallback below without throwing.
        /// </summary>
        public MeasureMemoryResultContainer(byte[] memoryArray)
        {
            //если нужный размер массива не достигнут, придется заполнить данные "ПУСТОТА"
            if (memoryArray == null || memoryArray.Length != 262)
            {
                // The fallback leaves Results at 0, so Empty is false here even though nothing was
                // read. MeasuresArray gets ten null entries rather than zero length, so callers
                // must check each element for null.
                Measures = 0;
                Results = 0;
                Counter = 0;
                TestType = TestTypeEnum.None;
                UMainsLN = Single.NaN;
                UMainsNPe = Single.NaN;
                MeasuresArray = new CheckMeasureType[10];
                Second = 0;
                Minutes = 0;
                Hours = 0;
                Date = 0;
                Month = 0;
                Years = 0;
                ExpirationDateMonthTest = 0;
                Bank = 0;
                Cell = 0;
                return;
            }

            //создаем потоки
            var ms = new MemoryStream();
            // Copying the input into a MemoryStream lets one BinaryReader walk it. BinaryReader
            // reads multi-byte values little-endian, so the stored words are taken in that byte
            // order.
            var bw = new BinaryWriter(ms);
            var br = new BinaryReader(ms);

            bw.Write(memoryArray);
            // Rewind after writing; otherwise the reader starts at the end and the first read
            // throws EndOfStreamException.
            ms.Position = 0;

            //считываем данные
            Measures = br.ReadUInt32();
            Results = br.ReadUInt32();
            // For an EMPTY record the rest of the bytes is ignored. Unlike the length fallback,
            // MeasuresArray is zero-length here, and the clock, bank and cell fields stay at their
            // default 0.
            if ((Results & ResultEMPTY) > 0x00)
            {
                Counter = 0;
                TestType = TestTypeEnum.None;
                UMainsLN = Single.NaN;
                UMainsNPe = Single.NaN;
                MeasuresArray = new CheckMeasureType[0];

                //сбросим биты измерений и результатов
                Results = ResultEMPTY;
                Measures = 0;
                //выходим
                return;
            }

            Counter = br.ReadByte();
            // The test type is a raw byte cast, so a byte with no matching TestTypeEnum member is
            // still stored; see TestTypeText.
            TestType = (TestTypeEnum)br.ReadByte();
            UMainsLN = br.ReadSingle();
            UMainsNPe = br.ReadSingle();

            //теперь надо загрузить измерения
            MeasuresArray = new CheckMeasureType[10];

            // Each pass consumes exactly 20 bytes, 200 in all, which keeps the reserved block and
            // the clock fields that follow aligned.
            for (var i = 0; i < 10; i++)
            {
                var byteArray = br.ReadBytes(20);
                // The slot is first parsed as the base type only to read its type tag; the
                // matching subclass then parses the same 20 bytes again. Paired tests
                // (Rpe200mA/Rpe10A, Riso250V/Riso500V, PRcd10mA/PRcd30mA) share one parser, which
                // keeps the tag so its text properties can tell the pair apart.
                switch (new CheckMeasureType(byteArray).MeasureType)
                {
                    case MemoryMeasureType.None:
                        MeasuresArray[i] = new CheckMeasureType(byteArray);
                        break;

                    case MemoryMeasureType.Visual:
                        MeasuresArray[i] = new VisualMeasureType(byteArray);
                        break;

                    case MemoryMeasureType.Rpe200mA:
                    case MemoryMeasureType.Rpe10A:
                        MeasuresArray[i] = new RpeMeasureType(byteArray);
                        break;


                    case MemoryMeasureType.Riso250V:
                    case MemoryMeasureType.Riso500V:
                        MeasuresArray[i] = new RisoMeasureType(byteArray);
                        break;

                    case MemoryMeasureType.ISUB:
                        MeasuresArray[i] = new ISubMeasureType(byteArray);
                        break;


                    case MemoryMeasureType.IDelta:
                        MeasuresArray[i] = new IDeltaMeasureType(byteArray);
                        break;

                    case MemoryMeasureType.IT:
                        MeasuresArray[i] = new ITMeasureType(byteArray);
                        break;

                    case MemoryMeasureType.IEC:
                        MeasuresArray[i] = new IECMeasureType(byteArray);
                        break;

                    case MemoryMeasureType.PRcd10mA:
                    case MemoryMeasureType.PRcd30mA:
                        MeasuresArray[i] = new PRcdMeasureType(byteArray);
                        break;

                    case MemoryMeasureType.RLNVisual:
                        MeasuresArray[i] = new RLNVisualMeasureType(byteArray);
                        break;

                    case MemoryMeasureType.Power:
                        MeasuresArray[i] = new PowerMeasureType(byteArray);
                        break;

                    // Unknown tags keep the base type, so the slot is still filled but offers no
                    // test-specific fields.
                    default:
                        MeasuresArray[i] = new CheckMeasureType(byteArray);
                        break;
                }
            }

            //сбрасываем 34 байта зарезервированных
            br.ReadBytes(34);
            // Clock bytes are stored as read, with no conversion or range check.
            Second = br.ReadByte();
            Minutes = br.ReadByte();
            Hours = br.ReadByte();
            Date = br.ReadByte();
            Month = br.ReadByte();
            Years = br.ReadByte();
            ExpirationDateMonthTest = br.ReadUInt16();
            Bank = br.ReadByte();
            Cell = br.ReadByte();
        }

        #endregion

        #endregion

        #region Свойства

        #region Empty

        /// <summary>
        /// True only when the EMPTY bit is set in a decoded record; the wrong-length fallback sets
        /// Results to 0 and so reads as not empty.
        /// </summary>
        public bool Empty
        {
            get { return (Results & ResultEMPTY) != 0x00; }
        }

        #endregion

        #region MeasureText

        /// <summary>
        /// Builds a label for each set bit of Measures, in ascending bit order except that IT
        /// (0x0100) is checked before IDelta (0x0080). Several checks use Result* constants whose
        /// values equal the ResultMeasure* bits; for example, ResultRpe10APass is 0x0010 and is
        /// used for RISO 250V. Zero gives an empty string.
        /// </summary>
        public string MeasureText
        {
            get
            {
                var sout = string.Empty;

                if ((Measures & 0x0002) > 0x00)
                    sout += @"Visual; " + System.Environment.NewLine;

                if ((Measures & 0x0004) > 0x00)
                    sout += @"RPE 200mA; " + System.Environment.NewLine;

                if ((Measures & 0x0008) > 0x00)
                    sout += @"RPE 10A; " + System.Environment.NewLine;

                if ((Measures & ResultRpe10APass) > 0x00)
                    sout += @"RISO 250V; " + System.Environment.NewLine;

                if ((Measures & ResultRpe10AFail) > 0x00)
                    sout += @"RISO 500V; " + System.Environment.NewLine;

                if ((Measures & ResultRiso250VPass) > 0x00)
                    sout += @"ISUB; " + System.Environment.NewLine;

                // From here on, labels are appended without a line break. For example, Measures
                // 0x0084 gives "RPE 200mA; " and a newline, then "IDelta; ".
                if ((Measures & ResultRiso500VPass) > 0x00)
                    sout += @"IT; ";

                if ((Measures & ResultRiso250VFail) > 0x00)
                    sout += @"IDelta; ";

                if ((Measures & ResultISUBPass) > 0x00)
                    sout += @"IEC; ";

                if ((Measures & ResultISUBFail) > 0x00)
                    sout += @"PRCD10mA; ";

                if ((Measures & 0x1000) > 0x00)
                    sout += @"PRCD30mA; ";

                // Bit 0x2000 also yields "Visual; ", the same text as bit 0x0002.
                if ((Measures & 0x2000) > 0x00)
                    sout += @"Visual; ";

                if ((Measures & ResultITPass) > 0x00)
                    sout += @"POWER; ";

                return sout;
            }
        }

        #endregion

        #region ResultsText

        /// <summary>
        /// Appends a label plus a line break for every set bit of Results, in ascending bit order.
        /// Bits with no label (0x1000, 0x2000, INPROGRESS, AUTOTEST) add nothing. For example,
        /// 0x10000005 gives VisualPass, RPE_200MAPass and PASS, each on its own line, and an EMPTY
        /// record yields just EMPTY.
        /// </summary>
        public string ResultsText
        {
            get
            {
                var sout = string.Empty;

                if ((Results & ResultEyePass) > 0x00)
                    sout += @"VisualPass; " + System.Environment.NewLine;

                if ((Results & ResultEyeFail) > 0x00)
                    sout += @"VisualFail; " + System.Environment.NewLine;

                if ((Results & ResultRpe200mAPass) > 0x00)
                    sout += @"RPE_200MAPass; " + System.Environment.NewLine;

                if ((Results & ResultRpe200mAFail) > 0x00)
                    sout += @"RPE_200MAFail; " + System.Environment.NewLine;

                if ((Results & ResultRpe10APass) > 0x00)
                    sout += @"RPE_10APass; " + System.Environment.NewLine;

                if ((Results & ResultRpe10AFail) > 0x00)
                    sout += @"RPE_10AFail; " + System.Environment.NewLine;

                if ((Results & ResultRiso250VPass) > 0x00)
                    sout += @"Riso250VPass; " + System.Environment.NewLine;

                if ((Results & ResultRiso250VFail) > 0x00)
                    sout += @"Riso250VFail; " + System.Environment.NewLine;

                if ((Results & ResultRiso500VPass) > 0x00)
                    sout += @"Riso500VPass; " + System.Environment.NewLine;

                if ((Results & ResultRiso500VFail) > 0x00)
                    sout += @"Riso500VFail; " + System.Environment.NewLine;

                if ((Results & ResultISUBPass) > 0x00)
                    sout += @"ISUBPass; " + System.Environment.NewLine;

                if ((Results & ResultISUBFail) > 0x00)
                    sout += @"ISUBFail; " + System.Environment.NewLine;

                if ((Results & ResultITPass) > 0x00)
                    sout += @"ITPass; " + System.Environment.NewLine;

                if ((Results & ResultITFail) > 0x00)
                    sout += @"ITFail; " + System.Environment.NewLine;

                if ((Results & ResultIDeltaPass) > 0x00)
                    sout += @"IDELTAPass; " + System.Environment.NewLine;

                if ((Results & ResultIDeltaFail) > 0x00)
                    sout += @"IDELTAFail; " + System.Environment.NewLine;

                if ((Results & ResultIECPass) > 0x00)
                    sout += @"IECPass; " + System.Environment.NewLine;

                if ((Results & ResultIECFail) > 0x00)
                    sout += @"IECFail; " + System.Environment.NewLine;

                if ((Results & ResultIECLNINV) > 0x00)
                    sout += @"IEC_LN_INV; " + System.Environment.NewLine;

                if ((Results & ResultIECCONTN) > 0x00)
                    sout += @"IEC_CONT_N; " + System.Environment.NewLine;

                if ((Results & ResultIECCONTL) > 0x00)
                    sout += @"IEC_CONT_L; " + System.Environment.NewLine;

                if ((Results & ResultIECCONTLTON) > 0x00)
                    sout += @"IEC_CONT_LTON; " + System.Environment.NewLine;

                if ((Results & ResultPRCDPass) > 0x00)
                    sout += @"PRCDPass; " + System.Environment.NewLine;

                if ((Results & ResultPRCDFail) > 0x00)
                    sout += @"PRCDFail; " + System.Environment.NewLine;

                if ((Results & ResultPASS) > 0x00)
                    sout += @"PASS; " + System.Environment.NewLine;

                if ((Results & ResultFAIL) > 0x00)
                    sout += @"FAIL; " + System.Environment.NewLine;

                if ((Results & ResultLIMIT) > 0x00)
                    sout += @"LIMIT; " + System.Environment.NewLine;

                if ((Results & ResultEMPTY) > 0x00)
                    sout += @"EMPTY; " + System.Environment.NewLine;

                return sout;
            }
        }

        #endregion

        #region Counter

        public byte Counter { get; private set; }

        #endregion

        #region TestType

        public TestTypeEnum TestType { get; private set; }

        #endregion

        #region TestTypeText

        /// <summary>
        /// None maps to an empty string; any other value gives the enum member's name. Enum.GetName
        /// returns null for a stored byte that matches no member.
        /// </summary>
        public String TestTypeText
        {
            get
            {
                switch (TestType)
                {
                    case TestTypeEnum.None:
                        break;
                    default:
                        return Enum.GetName(typeof(TestTypeEnum), TestType);
                }
                return String.Empty;
            }
        }

        #endregion

        #region UMainsLN

        public float UMainsLN { get; private set; }

        #endregion

        #region UMainsLNText

        /// <summary>
        /// Limits the display to a 185–265 V window. NaN (from the fallback or an EMPTY record) and
        /// values below 185 show as "&lt; 185.0 V", values above 265 as "&gt; 265.0 V", and
        /// anything else with one decimal, e.g. 229.96 gives "230.0 V". The explicit IsNaN test is
        /// needed because NaN fails both comparisons. The decimal separator follows the current
        /// culture.
        /// </summary>
        public String UMainsLNText
        {
            get
            {
                if (UMainsLN < 185 || Single.IsNaN(UMainsLN)) return @"< 185.0 V";
                if (UMainsLN > 265) return @"> 265.0 V";

                return String.Format(@"{0:0.0} V", UMainsLN);
            }
        }

        #endregion

        #region UMainsNPe

        public float UMainsNPe { get; private set; }

        #endregion

        #region UMainsNPeText

        /// <summary>
        /// Negative values and NaN both show "0.0 V", values above 50 show "&gt; 50.0 V", and
        /// anything else uses one decimal, e.g. 3.26 gives "3.3 V".
        /// </summary>
        public String UMainsNPeText
        {
            get
            {
                if (UMainsNPe < 0 || Single.IsNaN(UMainsNPe)) return @"0.0 V";
                if (UMainsNPe > 50) return @"> 50.0 V";

                return String.Format(@"{0:0.0} V", UMainsNPe);
            }
        }

        #endregion

        #region MeasuresArray

        /// <summary>
        /// Holds ten entries for a decoded record, zero for an EMPTY one, and ten nulls after the
        /// length fallback. Test-specific fields need a cast to the subclass chosen by each slot's
        /// tag.
        /// </summary>
        public CheckMeasureType[] MeasuresArray { get; private set; }

        #endregion

        #region Second

        public byte Second { get; private set; }

        #endregion

        #region Minutes

        public byte Minutes { get; private set; }

        #endregion

        #region Hours

        public byte Hours { get; private set; }

        #endregion

        #region Date

        public byte Date { get; private set; }

        #endregion

        #region Month

        public byte Month { get; private set; }

        #endregion

        #region Years

        public byte Years { get; private set; }

        #endregion

        #region ExpirationDateMonthTest

        /// <summary>
        /// Read as a little-endian 16-bit value, like the masks.
        /// </summary>
        public ushort ExpirationDateMonthTest { get; private set; }

        #endregion

        #region Bank

        public byte Bank { get; private set; }

        #endregion

        #region Cell

        public byte Cell { get; private set; }

        #endregion

        #region Measures

        /// <summary>
        /// Bit-mask of ResultMeasure* values; forced to 0 for EMPTY records.
        /// </summary>
        public uint Measures { get; private set; }

        #endregion

        #region Results

        /// <summary>
        /// Bit-mask of Result* values; reduced to ResultEMPTY alone for EMPTY records.
        /// </summary>
        public uint Results { get; private set; }

        #endregion

        #endregion
    }
}
