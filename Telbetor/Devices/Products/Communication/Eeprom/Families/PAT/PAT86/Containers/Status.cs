/*
 * Decodes a PAT86 meter status frame into typed values and formats them as text. The frame length
 * alone picks protocol V1, V2 or V3. The constructor reads a fixed header, then version-specific
 * mains or pre-measure data, then a measurement block. It hands the pre-measure and measure bytes
 * to two factory switches, which pick a parser class from the block's leading measurement-type
 * word. Status bits are stored in one 32-bit Flags value: bits common to all versions keep their
 * wire position, V1-only bits stay in the low half and V2/V3-only bits move to the high half, so
 * one static flag table serves both layouts. Battery and charging-error bytes are turned into a
 * percentage and a charging status for the text properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Utilities;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;
using System.IO;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers
{
    /// <summary>
    /// Instances are mutable: the constructor fills them from a frame or with idle defaults, and
    /// the public setters, SetStatusFlags and SetMainsVoltages change them afterwards.
    /// </summary>
    public class Status
    {
        /// <summary>
        /// Total frame sizes in bytes; the constructor compares the frame length against these, and
        /// only an exact match selects a version.
        /// </summary>
        public const int FrameLengthV1 = 118;
        public const int FrameLengthV2 = 132;
        public const int FrameLengthV3 = 146;
        const UInt16 _statusFlagsOffsetV2V3 = 16; // przemianowanie flag dla wersji PAT 2 3 - 16 starszy bajt 0 młodrzy
        const UInt16 _statusFlagsOffsetV1 = 0; // przemianowanie flag dla wersji PAT 2 3 - 16 starszy bajt 0 młodrzy

        /// <summary>
        /// Flags at the same bit in every protocol version; they are never shifted, and the
        /// constructor keeps exactly these bits in place when it remaps V2/V3 flags.
        /// </summary>
        public static readonly StatusFlag FlagLNIinverted = new StatusFlag(0x0004);
        public static readonly StatusFlag FlagReady = new StatusFlag(0x0008);
        public static readonly StatusFlag FlagPowerKeyShortPressed = new StatusFlag(0x0020);
        public static readonly StatusFlag FlagResultMeasured = new StatusFlag(0x0400);
        public static readonly StatusFlag FlagPowerKeyPressed = new StatusFlag(0x0800);
        /// <summary>
        /// Masks combine flags through StatusFlag's operators; static fields initialize in textual
        /// order, so every mask and list must stay below the flags it reads, or it would see fields
        /// not yet assigned.
        /// </summary>
        public static readonly StatusFlag FlagsStatusCommonMask = new StatusFlag((UInt64)(FlagPowerKeyPressed | FlagResultMeasured | FlagPowerKeyShortPressed | FlagReady | FlagLNIinverted));
        public static readonly StatusFlag FlagsStatusCommonMaskWithoutLnInverted = new StatusFlag((UInt64)(FlagPowerKeyPressed | FlagResultMeasured | FlagPowerKeyShortPressed | FlagReady));
                
        /// <summary>
        /// V1-only flags at their raw wire positions, because the V1 offset is zero; a decoded
        /// V2/V3 frame has no non-common bits in the low half, so these test false for V2/V3
        /// statuses.
        /// </summary>
        public static readonly StatusFlag FlagRtcNotSetled = new StatusFlag(FlagsWithOffset(0x0002, _statusFlagsOffsetV1));
        public static readonly StatusFlag FlagPrevoltageReady = new StatusFlag(FlagsWithOffset(0x0010, _statusFlagsOffsetV1));
        public static readonly StatusFlag FlagMainsMeasuredV1 = new StatusFlag(FlagsWithOffset(0x0040, _statusFlagsOffsetV1));
        public static readonly StatusFlag FlagFreqMeasuredV1 = new StatusFlag(FlagsWithOffset(0x0080, _statusFlagsOffsetV1));
        public static readonly StatusFlag FlagMainsITOn = new StatusFlag(FlagsWithOffset(0x0100, _statusFlagsOffsetV1));
        public static readonly StatusFlag FlagPrcdIecInverted = new StatusFlag(FlagsWithOffset(0x0200, _statusFlagsOffsetV1));
        /// <summary>
        /// Two raw bits that together form the V1 measure counter, decoded in the constructor.
        /// </summary>
        public static readonly StatusFlag FlagMeasureCounter0 = new StatusFlag(FlagsWithOffset(0x1000, _statusFlagsOffsetV1));
        public static readonly StatusFlag FlagMeasureCounter1 = new StatusFlag(FlagsWithOffset(0x4000, _statusFlagsOffsetV1));
        public static readonly StatusFlag FlagSwitchedPowerOff = new StatusFlag(FlagsWithOffset(0x8000, _statusFlagsOffsetV1));
        public static readonly StatusFlag FlagsStatusV1Mask = new StatusFlag((UInt64)(FlagRtcNotSetled | FlagPrevoltageReady | FlagMainsMeasuredV1 | FlagFreqMeasuredV1 | FlagMainsITOn | FlagPrcdIecInverted | FlagMeasureCounter0 | FlagMeasureCounter1 | FlagSwitchedPowerOff));  

        
        /// <summary>
        /// V2/V3-only flags, moved up 16 bits so a raw bit shared with a V1 meaning stays distinct:
        /// raw 0x0002 is FlagRtcNotSetled in V1 but becomes 0x00020000, FlagShowResult, after a V2
        /// remap.
        /// </summary>
        public static readonly StatusFlag FlagKnobAcvtive = new StatusFlag(FlagsWithOffset(0x0001, _statusFlagsOffsetV2V3));
        public static readonly StatusFlag FlagShowResult = new StatusFlag(FlagsWithOffset(0x0002, _statusFlagsOffsetV2V3));
        public static readonly StatusFlag FlagWriteMemory = new StatusFlag(FlagsWithOffset(0x0010, _statusFlagsOffsetV2V3));
        public static readonly StatusFlag FlagMemoryCellActive = new StatusFlag(FlagsWithOffset(0x0040, _statusFlagsOffsetV2V3));
        public static readonly StatusFlag FlagMainsMeasured = new StatusFlag(FlagsWithOffset(0x0080, _statusFlagsOffsetV2V3));
        public static readonly StatusFlag FlagFreqMeasured = new StatusFlag(FlagsWithOffset(0x0100, _statusFlagsOffsetV2V3));
        public static readonly StatusFlag FlagShowTestResult = new StatusFlag(FlagsWithOffset(0x0200, _statusFlagsOffsetV2V3));
        public static readonly StatusFlag FlagMeasureUnsecured = new StatusFlag(FlagsWithOffset(0x1000, _statusFlagsOffsetV2V3));
        public static readonly StatusFlag FlagHighTemperature = new StatusFlag(FlagsWithOffset(0x2000, _statusFlagsOffsetV2V3));
        public static readonly StatusFlag FlagBluetoothReady = new StatusFlag(FlagsWithOffset(0x4000, _statusFlagsOffsetV2V3));
        public static readonly StatusFlag FlagAdapterReady = new StatusFlag(FlagsWithOffset(0x8000, _statusFlagsOffsetV2V3));
        public static readonly StatusFlag FlagsStatusV2V3Mask = new StatusFlag((UInt64)(FlagKnobAcvtive | FlagShowResult | FlagWriteMemory | FlagMemoryCellActive | FlagMainsMeasured | FlagShowTestResult | FlagMeasureUnsecured | 
        FlagHighTemperature | FlagBluetoothReady | FlagAdapterReady));
                
        /// <summary>
        /// Flags that StatusFlagsText can name; each entry keeps only the low 16 bits of its flag,
        /// which already hold all of them since these are common or V1 flags.
        /// </summary>
        public static readonly List<StatusFlag> StatusFlags = new List<StatusFlag>()
        {
            CovertStatusFlagsToFakeV1(FlagPowerKeyShortPressed),
            CovertStatusFlagsToFakeV1(FlagLNIinverted),
            CovertStatusFlagsToFakeV1(FlagReady),
            CovertStatusFlagsToFakeV1(FlagMainsITOn),
            CovertStatusFlagsToFakeV1(FlagPowerKeyPressed),
            CovertStatusFlagsToFakeV1(FlagMeasureCounter0),
            CovertStatusFlagsToFakeV1(FlagMeasureCounter1),
            CovertStatusFlagsToFakeV1(FlagSwitchedPowerOff)
        };       

        /// <summary>
        /// Holds FlagHighTemperature mapped back to its raw V2/V3 position, 0x20000000 becoming
        /// 0x2000.
        /// </summary>
        public static readonly List<StatusFlag> StatusFlagsEvseFake = new List<StatusFlag>()
        {
            CovertStatusFlagsToFakeV2V3(FlagHighTemperature)
        };

        /// <summary>
        /// Bits of the charging-error byte read from the frame; Convert tests them in the order
        /// listed here.
        /// </summary>
        private const byte ERROR_CHARGING_BATTERY_DEAD = 0x01;
        private const byte ERROR_CHARGING_TEMPERATURE_TOO_LOW = 0x02;
        private const byte ERROR_CHARGING_TEMPERATURE_TOO_HIGH = 0x04;     

        /// <summary>
        /// The shift runs on 32 bits before widening to 64, so a 16-bit flag with offset 16 still
        /// fits: 0x8000 becomes 0x80000000.
        /// </summary>
        private static UInt64 FlagsWithOffset(UInt32 flag, UInt16 offset)
        {
           return flag << offset;            
        }       
               
        /// <summary>
        /// Writes into the passed instance and returns that same instance, so calls can be chained;
        /// as a member of the class it can use the private setters.
        /// </summary>
        public static Status SetMainsVoltages(Status status, DeciPat uMainsLN, DeciPat uMainsNPe, DeciPat frequancy)
        {
            status.UMainsLN = uMainsLN;
            status.UMainsNPe = uMainsNPe;
            status.MainsFrequency = frequancy;
            return status;
        }
        
        private static StatusFlag CovertStatusFlagsToFakeV1(StatusFlag statusFlag)
        {
            return new StatusFlag((UInt16)statusFlag.Value, statusFlag.Name);            
        }

        private static StatusFlag CovertStatusFlagsToFakeV2V3(StatusFlag statusFlag)
        {            
            // Keeps the common bits in place, shifts the rest down 16 bits and truncates to 16
            // bits, which undoes the remap the constructor applies to V2/V3 flags.
            return new StatusFlag((UInt16)((statusFlag.Value & (UInt16)FlagsStatusCommonMask.Value) | (statusFlag.Value >> _statusFlagsOffsetV2V3)), statusFlag.Name);         
        }
        

        /// <summary>
        /// Returns the names of the StatusFlags entries whose Is test accepts the given value,
        /// joined with " ;"; V2/V3 flags have no entry here, so only common and V1 flags are ever
        /// named.
        /// </summary>
        public static string StatusFlagsText(StatusFlag flags)
        {
            return StatusFlags
                .Where(x => x.Is(flags.Value))
                .Select(x => x.Name)
                .Map(
                    x =>
                        {
                            // Aggregate without a seed throws on an empty sequence, so no match
                            // yields an empty string instead; two names A and B give "A ;B".
                            if (!x.Any())
                                return string.Empty;
                            return x.Aggregate((y, z) => y + " ;" + z);
                        }
                );
        }

        /// <summary>
        /// Any version other than V1, V2 or V3 falls back to the V1 length.
        /// </summary>
        public static int GetFrameLength(PatProtocolVersion patProtocolVersion)
        {
            switch (patProtocolVersion)
            {
                case PatProtocolVersion.V1: return FrameLengthV1;
                case PatProtocolVersion.V2: return FrameLengthV2;
                case PatProtocolVersion.V3: return FrameLengthV3;
                default: return FrameLengthV1;
            }
        }
        

        /// <summary>
        /// These start empty; the private setter means callers add entries to these instances
        /// rather than replacing them.
        /// </summary>
        public Dictionary<ExtraDoubleValues, double> ExtraDoubleValues { get; private set; } = new Dictionary<ExtraDoubleValues, double>();

        public Dictionary<ExtraTextValues, string> ExtraTextValues { get; private set; } = new Dictionary<ExtraTextValues, string>();

        public Status(byte[] frame = null, MeterTypeDeciPat? meterType = null)
        {            
            // Placeholder state: unknown battery (NaN), no charging, zero errors and flags, empty
            // mains values, and None pre-measure and measure over zeroed buffers;
            // PatProtocolVersion, ErrorDisplay and MeasureCounter keep their type defaults.
            if (frame == null)
            {
                MeterState = MeterState.Idle;
                BatteryStateValue = Double.NaN;
                ChargingStatus = SmsContainerChargingStatus.BATT_CHRG_SMS_NO_CHARGING;
                MainError = 0;
                Flags = 0;
                UMainsLN = new DeciPat();
                UMainsNPe = new DeciPat();
                MainsFrequency = new DeciPat();
                
                // The zeroed pre-measure buffer is sized for the V3 layout.
                PreMeasure = new NonePreMeasure(new byte[PreMeasurePrototype.FrameLengthV3]);                
                Measure = new NoneMeasure(new byte[MeasurePrototype.FrameLength]);
                return;
            }

            // The version comes only from the exact frame length. Any other length leaves the
            // default version and is rejected after the header is read; a frame shorter than the
            // ten header bytes fails earlier, with EndOfStreamException from the reader.
            bool isV1 = frame.Length == FrameLengthV1;
            bool isV2 = frame.Length == FrameLengthV2;
            bool isV3 = frame.Length == FrameLengthV3;
            PatProtocolVersion = isV1 ? PatProtocolVersion.V1 : isV2 ? PatProtocolVersion.V2 : isV3 ? PatProtocolVersion.V3 : default(PatProtocolVersion);


            // Writer and reader share one stream: the frame is written in, the position is reset
            // to zero, and the fields are read back in order; BinaryReader reads multi-byte values
            // little-endian.
            using (MemoryStream stream = new MemoryStream())
            using (BinaryReader reader = new BinaryReader(stream))
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    writer.Write(frame);
                    stream.Position = 0;

                    // The header is the same for all versions: state, battery, charging error and
                    // error display as single bytes, then main error, its program index and raw
                    // flags as 16-bit words.
                    MeterState = (MeterState)reader.ReadByte();

                    // Both battery bytes are read before converting, because the charging status
                    // needs the state and the error byte together.
                    var batteryStatePat86 = (BatteryStatePat86)reader.ReadByte();
                    var chargingError = reader.ReadByte();
                    BatteryStateValue = Convert(batteryStatePat86);
                    ChargingStatus = Convert(batteryStatePat86, chargingError);

                    ErrorDisplay = (ErrorDisplay)reader.ReadByte();

                    MainError = reader.ReadUInt16();
                    MainErrorProgramIndex = reader.ReadUInt16();
                    Flags = reader.ReadUInt16();


                    // V1 carries mains LN, N-PE and frequency right after the header and has no
                    // pre-measure block, so PreMeasure becomes a NonePreMeasure over a zeroed
                    // buffer.
                    if (isV1)
                    {
                        UMainsLN = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                        UMainsNPe = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                        MainsFrequency = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                        getPreMeasurePrototype((MeasureType.None), new byte[PreMeasurePrototype.FrameLengthV3]);                        
                        Flags = (UInt16)Flags;
                        // The counter is built from two flag bits: 0x1000 adds 1 and 0x4000 adds
                        // 2, so raw flags 0x5000 give 3.
                        MeasureCounter = ((Flags & (UInt16)FlagMeasureCounter0.Value) == 0) ? 0x0000 : 0x0001;
                        MeasureCounter += ((Flags & (UInt16)FlagMeasureCounter1.Value) == 0) ? 0x0000 : 0x0002;
                    }
                    else if(isV2 || isV3)
                    {
                        // Only V3 puts a 16-bit measure counter before the pre-measure block; in
                        // V2 the counter stays 0.
                        if (isV3)
                        {
                            MeasureCounter = reader.ReadUInt16();
                        }

                        // Common bits stay and all other bits move up 16. For example, raw 0x4C08
                        // keeps 0x0C08 and moves 0x4000 to 0x40000000 (FlagBluetoothReady), giving
                        // 0x40000C08.
                        Flags = (Flags & (UInt32)FlagsStatusCommonMask.Value) | ((Flags & (UInt32)~FlagsStatusCommonMask.Value) << _statusFlagsOffsetV2V3);
                        // V2/V3 frames carry no mains values here, so these start empty;
                        // SetMainsVoltages can fill them later.
                        UMainsLN = new DeciPat();
                        UMainsNPe = new DeciPat();
                        MainsFrequency = new DeciPat();
                        // This is a peek: the block's leading word names the measurement type, and
                        // rewinding two bytes keeps that word inside the bytes handed to the
                        // parser.
                        var preMeasureType = (MeasureType)reader.ReadUInt16();
                        stream.Position -= 2;
                        // The pre-measure block length depends on the version.
                        var preMeasureFrame = reader.ReadBytes(isV2 ? PreMeasurePrototype.FrameLengthV2 : PreMeasurePrototype.FrameLengthV3);
                        getPreMeasurePrototype(preMeasureType, preMeasureFrame);
                    }
                    else
                    {
                        throw new ArgumentOutOfRangeException();
                    }
                                        
                    // The same peek and rewind applies to the measure block, which follows the V1
                    // mains values or the pre-measure block and has one length in all versions.
                    var measureType = (MeasureType)reader.ReadUInt16();
                    stream.Position -= 2;
                    var measureFrame = reader.ReadBytes(MeasurePrototype.FrameLength);
                    getMeasurePrototype(measureType, measureFrame);                    
                }
            }
        }

        public MeterState MeterState { get; set; }

        public double BatteryStateValue { get; set; }

        public SmsContainerChargingStatus ChargingStatus { get; set; }   

        /// <summary>
        /// Example: 50 percent while charging gives "Bateria: 50 " plus Units.Percent plus "
        /// (CHARGING)", because the enum name is appended and its BATT_CHRG_SMS_ prefix is then
        /// removed once.
        /// </summary>
        public string BatteryStateText
        {            
            get
            {
                // Format "0" rounds to a whole number; a NaN level, as from an idle, charging or
                // disconnected battery, prints as the culture's NaN symbol.
                string batteryInfo = "Bateria: " + BatteryStateValue.ToString("0") + " " + Units.Percent;

                if (ChargingStatus != SmsContainerChargingStatus.BATT_CHRG_SMS_NO_CHARGING)
                    batteryInfo += " (" + ChargingStatus.ToString() + ")";

                string prefix = "BATT_CHRG_SMS_";

                if (batteryInfo.Contains(prefix))
                    batteryInfo = batteryInfo.Remove(batteryInfo.IndexOf(prefix), prefix.Length);
                               
                return batteryInfo;
            }
        }

        public ErrorDisplay ErrorDisplay { get; private set; }

        public UInt16 MainError { get; private set; }

        public UInt16 MainErrorProgramIndex { get; set; }

        /// <summary>
        /// Decoded flag layout: common bits at raw positions, V1-only bits in the low half,
        /// V2/V3-only bits in the high half.
        /// </summary>
        public UInt32 Flags { get; private set; }
        /// <summary>
        /// Comes from two flag bits in V1 and from the frame in V3; it is zero in V2 and for
        /// placeholder statuses.
        /// </summary>
        public Int32 MeasureCounter { get; set; }

        public DeciPat UMainsLN { get; private set; }

        public DeciPat UMainsNPe  { get; private set; }

        public DeciPat MainsFrequency { get; private set; }

        /// <summary>
        /// A common flag, so it is valid for every version.
        /// </summary>
        public bool LNIinverted => (Flags & (UInt64)FlagLNIinverted) != 0;

        /// <summary>
        /// A V2/V3 flag in the high half; a V1 frame yields only 16 bits, so this is false there
        /// unless set through SetStatusFlags.
        /// </summary>
        public bool AdapterReady
        {
            get { return (Flags & (UInt64)FlagAdapterReady) != 0; }
        }

        public bool Ready
        {
            get { return (Flags & (UInt64)FlagReady) != 0; }
        }

        public bool PowerKeyPressed
        {
            get { return (Flags & (UInt64)FlagPowerKeyPressed) != 0; }
        }

        public bool PowerKeyPressedShort
        {
            get { return (Flags & (UInt64)FlagPowerKeyShortPressed) != 0; }
        }

        /// <summary>
        /// A V1 flag in the low half; it is false for decoded V2/V3 frames, whose non-common bits
        /// are moved up.
        /// </summary>
        public bool MainPowerSwitched
        {
            get { return (Flags & (UInt64)FlagSwitchedPowerOff) != 0; }
        }

        public bool IsITMains
        {
            get { return (Flags & (UInt64)FlagMainsITOn) != 0; }
        }

        /// <summary>
        /// Polish labels for IT and TN mains, chosen by the V1 flag tested in IsITMains.
        /// </summary>
        public string MainsTypeText
        {
            get { return IsITMains ? "Sieć IT" : "Sieć TN"; }
        }

        /// <summary>
        /// A V2/V3 high-half flag, read the same way as AdapterReady.
        /// </summary>
        public bool ThermalProtection => (Flags & (UInt64)FlagHighTemperature) != 0;

        /// <summary>
        /// Keeps its default value when the status is built without a frame.
        /// </summary>
        public PatProtocolVersion PatProtocolVersion { get; private set; }

        public PreMeasurePrototype PreMeasure { get; set; }

        public MeasurePrototype Measure { get; set; }        
        
        /// <summary>
        /// Gives the hex code padded to four digits and a space, then the name of each ErrorFlags
        /// entry whose Is test accepts MainError, each followed by ";".
        /// </summary>
        public string MainErrorText
        {
            get
            {
                StringBuilder builder = new StringBuilder(this.MainError.ToString("X4") + " ");
                ErrorFlags.ListAll.Where(x => x.Is(this.MainError)).ToList().ForEach(x =>
                {
                    builder.Append(x.ToString() + ";");
                });

                return builder.ToString();
            }            
        }

        /// <summary>
        /// Maps a measurement type to the parser for its pre-measure block; several types share a
        /// parser, and None or any unlisted type gets NonePreMeasure over the same bytes.
        /// </summary>
        public static PreMeasurePrototype GeneratePreMeasurePrototype(MeasureType functionType, byte[] preMeasureContestFrame)
        {
            switch (functionType)
            {
                case MeasureType.Riso:
                case MeasureType.RisoEvse:
                case MeasureType.Spd:
                    return new PreRisoMeasure(preMeasureContestFrame);                    
                case MeasureType.Rcd:
                    return new PreRcdMeasure(preMeasureContestFrame);                    
                case MeasureType.ZLoop:
                    return new PreLoopMeasure(preMeasureContestFrame);                    
                case MeasureType.ZLoopEvse:
                case MeasureType.RcdEvse:
                case MeasureType.RcdIa:
                case MeasureType.RcdTa:
                case MeasureType.RcdRe:
                case MeasureType.ZloopDebug:
                case MeasureType.PrcdIa:
                case MeasureType.PrcdTa:
                case MeasureType.RcdIaExternal:
                case MeasureType.RcdTaExternal:
                case MeasureType.RcdReExternal:                
                case MeasureType.Imd:
                    return new PreEvseRcdLoopMeasure(preMeasureContestFrame);                    
                case MeasureType.U:
                    return new PreUMeasure(preMeasureContestFrame);                    
                case MeasureType.RCont:
                case MeasureType.Rx:
                case MeasureType.RxRcontAutozero:
                    return new PreRbeepMeasure(preMeasureContestFrame);                    
                case MeasureType.RContEvse:
                case MeasureType.RcEvse:
                    return new PreRcontMeasure(preMeasureContestFrame);                    
                case MeasureType.DirectionPhase:
                case MeasureType.DirectionPhaseEvse:
                    return new PrePhaseDirectionMeasure(preMeasureContestFrame);                    
                case MeasureType.MotorRotationDirection:
                    return new PreMotorRotationDirectionMeasure(preMeasureContestFrame);                    
                case MeasureType.Re:
                case MeasureType.ReEvse:
                    return new PreReMeasure(preMeasureContestFrame);                    
                case MeasureType.UEvse:
                case MeasureType.ErrorsEvse:
                case MeasureType.CpTimeEvse:
                    return new PreEvseU1U2U3FreqMeasure(preMeasureContestFrame);                    
                case MeasureType.DiagnosticEvse:
                    return new PreEvseDiagnosticMeasure(preMeasureContestFrame);                    
                case MeasureType.FlashTestFast:
                case MeasureType.FlashTestRamp:
                    return new PreFlashTestMeasure(preMeasureContestFrame);                    
                default:
                    return new NonePreMeasure(preMeasureContestFrame);                    
            }            
        }        

        /// <summary>
        /// Maps a measurement type to its result parser; None and any unlisted type give
        /// NoneMeasure.
        /// </summary>
        public static MeasurePrototype GenerateMeasurePrototype(MeasureType functionType, byte[] measureContestFrame)
        {
            MeasurePrototype measurePrototype;

            switch (functionType)
            {
                case MeasureType.Rpe:
                case MeasureType.RpeAutozero:
                    measurePrototype = new RpeMeasure(measureContestFrame);
                    break;
                case MeasureType.Riso:
                case MeasureType.RisoWelderLNW:
                case MeasureType.RisoWelderPeW:
                case MeasureType.RisoEvse:
                    measurePrototype = new RisoMeasure(measureContestFrame);
                    break;
                case MeasureType.ISub:
                    measurePrototype = new ISubMeasure(measureContestFrame);
                    break;
                case MeasureType.IDelta:
                    measurePrototype = new IdeltaMeasure(measureContestFrame);
                    break;
                case MeasureType.IT:
                case MeasureType.IL:
                    measurePrototype = new ITMeasure(measureContestFrame);
                    break;
                case MeasureType.IPe:
                case MeasureType.IP:
                    measurePrototype = new IPeMeasure(measureContestFrame);
                    break;
                case MeasureType.Iec:
                    measurePrototype = new IecMeasure(measureContestFrame);
                    break;
                // These types do not fix the RCD variant. The frame is first parsed as
                // RcdIAMeasure only to read its measure flags, then parsed again by the class
                // those flags choose; the first matching test wins, and no matching flag gives
                // NoneMeasure.
                case MeasureType.Rcd:
                case MeasureType.Prcd:
                case MeasureType.RcdEvse:
                    measurePrototype = new RcdIAMeasure(measureContestFrame);
                    if (measurePrototype.Is(MeasureFlagsType.RcdIA) || measurePrototype.Is(MeasureFlagsType.RcdtAI))
                    {
                        measurePrototype = new RcdIAMeasure(measureContestFrame);
                    }
                    else if (measurePrototype.Is(MeasureFlagsType.RcdTAMul0_5) || measurePrototype.Is(MeasureFlagsType.RcdTAMul1) || measurePrototype.Is(MeasureFlagsType.RcdTAMul2) || measurePrototype.Is(MeasureFlagsType.RcdTAMul5))
                    {
                        measurePrototype = new RcdTAMeasure(measureContestFrame);
                    }
                    else if (measurePrototype.Is(MeasureFlagsType.RcdRe))
                    {
                        measurePrototype = new RcdReMeasure(measureContestFrame);
                    }
                    else
                    {
                        measurePrototype = new NoneMeasure(measureContestFrame);
                    }
                    break;
                case MeasureType.RcdTa:
                case MeasureType.PrcdTa:
                case MeasureType.RcdTaExternal:                
                    measurePrototype = new RcdTAMeasure(measureContestFrame);
                    break;
                case MeasureType.RcdRe:
                case MeasureType.RcdReExternal:
                    measurePrototype = new RcdReMeasure(measureContestFrame);
                    break;
                case MeasureType.RcdIa:
                case MeasureType.PrcdIa:
                case MeasureType.RcdIaExternal:                
                    measurePrototype = new RcdIAMeasure(measureContestFrame);
                    break;
                case MeasureType.RLN:
                case MeasureType.CheckObject:
                    measurePrototype = new RLNMeasure(measureContestFrame);
                    break;
                case MeasureType.Power:
                    measurePrototype = new PowerMeasure(measureContestFrame);
                    break;
                case MeasureType.IClamps:
                    measurePrototype = new IClampsMeasure(measureContestFrame);
                    break;
                case MeasureType.WeldU:
                    measurePrototype = new U0Measure(measureContestFrame);
                    break;
                case MeasureType.U0Urms:
                case MeasureType.U0Upeak:
                    measurePrototype = new U0ObsoleteMeasure(measureContestFrame);
                    break;
                case MeasureType.TimeDischargeUr:
                    measurePrototype = new TimeDischargeUrMeasure(measureContestFrame);
                    break;
                case MeasureType.InitTest:
                    measurePrototype = new InitTestMeasure(measureContestFrame);
                    break;
                case MeasureType.Ur:
                case MeasureType.Pelv:
                    measurePrototype = new VoltageTestMeasure(measureContestFrame);
                    break;
                case MeasureType.U:
                    measurePrototype = new UMeasure(measureContestFrame);
                    break;
                case MeasureType.ZLoop:
                case MeasureType.ZLoopEvse:
                case MeasureType.UEvse:
                case MeasureType.ZloopDebug:
                    measurePrototype = new LoopMeasure(measureContestFrame);
                    break;
                case MeasureType.RCont:
                case MeasureType.Rx:
                case MeasureType.RxRcontAutozero:
                case MeasureType.RContEvse:
                case MeasureType.RcEvse:
                    measurePrototype = new RcontRbeepMeasure(measureContestFrame);
                    break;
                case MeasureType.DirectionPhase:
                case MeasureType.DirectionPhaseEvse:
                    measurePrototype = new PhaseDirectionMeasure(measureContestFrame);
                    break;
                case MeasureType.MotorRotationDirection:
                    measurePrototype = new MotorRotationDirectionMeasure(measureContestFrame);
                    break;
                case MeasureType.Re:
                case MeasureType.ReEvse:
                    measurePrototype = new ReMeasure(measureContestFrame);
                    break;
                case MeasureType.ErrorsEvse:
                    measurePrototype = new ErrorsEvseMeasure(measureContestFrame);
                    break;
                case MeasureType.CpTimeEvse:
                    measurePrototype = new CpTimeEvseMeasure(measureContestFrame);
                    break;
                case MeasureType.DiagnosticEvse:
                    measurePrototype = new EvseDiagnosticMeasure(measureContestFrame);
                    break;
                case MeasureType.FlashTestFast:
                    measurePrototype = new FlashTestFastMeasure(measureContestFrame);
                    break;
                case MeasureType.FlashTestRamp:
                    measurePrototype = new FlashTestRampMeasure(measureContestFrame);
                    break;
                case MeasureType.Spd:
                    measurePrototype = new SpdMeasure(measureContestFrame);
                    break;
                case MeasureType.Imd:
                    measurePrototype = new ImdMeasure(measureContestFrame);
                    break;
                case MeasureType.None:
                default:
                    measurePrototype = new NoneMeasure(measureContestFrame);
                    break;
            }

            return measurePrototype;
        }

        /// <summary>
        /// Bargraph0 maps to 5, not 0, so an empty bargraph stays distinct from Dead; states
        /// without a level give NaN.
        /// </summary>
        public static double Convert(BatteryStatePat86 batteryStatePat86)
        {            
            switch (batteryStatePat86)
            {
                case BatteryStatePat86.Dead: return 0;
                case BatteryStatePat86.Bargraph0: return 5;
                case BatteryStatePat86.Bargraph25: return 25;
                case BatteryStatePat86.Bargraph50: return 50;
                case BatteryStatePat86.Bargraph75: return 75;
                case BatteryStatePat86.Bargraph100: return 100;
                case BatteryStatePat86.Idle:
                case BatteryStatePat86.Charging:
                case BatteryStatePat86.Disconnected:
                default:
                    return Double.NaN;                 
            }            
        }

        /// <summary>
        /// Checks run in priority order: Disconnected beats any error bit, and error bits beat
        /// Charging. Among errors, dead comes before low and high temperature, so Charging with
        /// error byte 0x06 returns TEMPERATURE_TOO_LOW.
        /// </summary>
        public static SmsContainerChargingStatus Convert(BatteryStatePat86 batteryStatePat86, byte chargingError)
        {            
            if (batteryStatePat86 == BatteryStatePat86.Disconnected)
            {                
                return SmsContainerChargingStatus.BATT_CHRG_SMS_BATTERY_NOT_CONNECTED;
            }

            if ((chargingError & ERROR_CHARGING_BATTERY_DEAD) > 0)
            {
                return SmsContainerChargingStatus.BATT_CHRG_SMS_BATTERY_ERROR;
            }

            if ((chargingError & ERROR_CHARGING_TEMPERATURE_TOO_LOW) > 0)
            {
                return SmsContainerChargingStatus.BATT_CHRG_SMS_TEMPERATURE_TOO_LOW;
            }

            if ((chargingError & ERROR_CHARGING_TEMPERATURE_TOO_HIGH) > 0)
            {
                return SmsContainerChargingStatus.BATT_CHRG_SMS_TEMPERATURE_TOO_HIGH;
            }            

            if (batteryStatePat86 == BatteryStatePat86.Charging)
            {
                return SmsContainerChargingStatus.BATT_CHRG_SMS_CHARGING;
            }

            return SmsContainerChargingStatus.BATT_CHRG_SMS_NO_CHARGING;
        }
        
        /// <summary>
        /// These wrappers store the factory results on this instance; the constructor calls them
        /// after peeking each block's type.
        /// </summary>
        protected void getPreMeasurePrototype(MeasureType functionType, byte[] preMeasureContestFrame)
        {
            PreMeasure = GeneratePreMeasurePrototype(functionType, preMeasureContestFrame);
        }

        protected void getMeasurePrototype(MeasureType functionType, byte[] measureContestFrame)
        {
            Measure = GenerateMeasurePrototype(functionType, measureContestFrame);
        }

        /// <summary>
        /// Lets derived classes set MainError, whose setter is private.
        /// </summary>
        protected void setMainError(UInt16 uMainErrorValue)
        {
            MainError = uMainErrorValue;
        }        

        public void SetDisplayError(ErrorDisplay errorDisplay)
        {
            this.ErrorDisplay = errorDisplay;
        }

        /// <summary>
        /// Sets or clears the given bits in the decoded layout, so V2/V3-only flags must be passed
        /// in their shifted form. Flags 0x0008 with (0x0400, true) becomes 0x0408, and then
        /// (0x0008, false) leaves 0x0400.
        /// </summary>
        public void SetStatusFlags(UInt32 flag, bool state)
        {
            uint newFlags = state ? Flags | flag : Flags & ~flag;

            Flags = newFlags;
        }

        /// <summary>
        /// Writes one line with the state, named flags and mains values, then the pre-measure and
        /// the measure on their own lines, ending with the measure counter after "ID:"; {0} is the
        /// newline.
        /// </summary>
        public override string ToString()
        {     
            return string.Format("{1} STATUS:[{2}] [LN:{3} NPe:{4} f:{5}]{0}PRE:{6}{0}MEASURE:{7} ID:{8}",
                Environment.NewLine,
                MeterState,
                StatusFlagsText(new StatusFlag(Flags)),
                UMainsLN,
                UMainsNPe,
                MainsFrequency,
                PreMeasure,
                Measure,
                MeasureCounter
            );
        }
    }
}
