/*
 * Base of the PAT86 measure records, each built from one byte frame. The constructor stores the
 * frame and accepts only FrameLength or the subclass's FrameShortLength. Subclass constructors
 * then decode MeasureType, the flag words and the values. The Fast, Limit and TimeLimit prototypes
 * decide which time and limit members are real, and concrete measures choose what they show and
 * what they report as EMC results.
 */
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes
{
    public abstract class MeasurePrototype
    {
        public const int FrameLength = 90;
        public abstract int FrameShortLength { get; }

        /// <summary>
        /// FrameShortLength is read here, before any subclass constructor body runs, so overrides
        /// must return a constant. A null frame skips the check and leaves Frame null. For UMeasure
        /// a 26 or 90 byte frame passes, while a 40-byte frame throws ArgumentOutOfRangeException.
        /// </summary>
        public MeasurePrototype(byte[] frame)
        {
            Frame = frame;
            if (frame is null) return;
            if (frame.Length != FrameLength && frame.Length != FrameShortLength) throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// True only for a 90-byte frame; SpdMeasure and UMeasure use it to decide whether the
        /// limits are present.
        /// </summary>
        public bool FrameLengthFull => Frame.Length == FrameLength;
        public MeasureType MeasureType { get; protected set; }
        public string MeasureName => MeasureFlagsType.MeasureTypeText(FlagsType, MeasureType);

        public abstract List<DeciPat> MeasuresValuesToShow { get; }
        public abstract List<string> MeasuresNamesToShow { get; }
        public abstract ushort TimeCurrent { get; protected set; }
        public abstract ushort TimeTotal { get; protected set; }
        public abstract DeciPat LimitSetledUp { get; protected set; }
        public abstract DeciPat LimitSetledDown { get; protected set; }

        public bool Is(MeasureFlag flag) => Flag<MeasureFlag>.Is(flag, FlagsType);
        public bool Is(GlobalFlag flag) => Flag<GlobalFlag>.Is(flag, FlagsGlobal);
        public bool Is(ResultFlag flag) => Flag<ResultFlag>.Is(flag, Results);

        public byte[] Frame { get; protected set; }
        public ulong FlagsGlobal { get; protected set; }
        public ulong FlagsType { get; set; }
        public uint Results { get; set; }
        /// <summary>
        /// Wraps TimeCurrent in a seconds DeciPat, so on classes whose TimeCurrent getter throws,
        /// reading Time throws as well.
        /// </summary>
        public DeciPat Time => new DeciPat(TimeCurrent, DeciPatPrefix.none, DeciPatUnit.Second, 0);

        public DeciPat ParameterSetlled { get; protected set; }

        public abstract void AddEmcMeasureResults(EmcMeasureResults measures, List<double> results, List<string> resultsText, List<string> measureNames);
        public override string ToString()
        {
            string results = ResultsFlags.ResultsText(Results);
            string globalFlags = MeasureFlagsGlobal.GlobalFlagsText(new GlobalFlag(FlagsGlobal, "ToString"));
            string typeFlags = MeasureFlagsType.MeasureTypeText(FlagsType, MeasureType);
            // The Any checks are needed because Aggregate without a seed throws on an empty
            // sequence; empty lists give empty text instead.
            string names = MeasuresNamesToShow.Any() ? MeasuresNamesToShow.Aggregate((x, y) => x + " " + y) : "";
            string showed = MeasuresValuesToShow.Any() ? MeasuresValuesToShow.Select(x => x.ToString()).Aggregate((x, y) => x + " " + y) : "";

            return $"Measure:[{MeasureName}] Results:[{results}] Global:[{globalFlags}] Flags:[{typeFlags}] Show:[{names}] Momentary:[{showed}]";
        }
    }
}
