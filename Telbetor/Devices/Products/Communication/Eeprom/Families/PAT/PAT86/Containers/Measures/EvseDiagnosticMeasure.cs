/*
 * Reads an EVSE diagnostic frame made of a 14-byte header and five readings (UL1N, UL2N, UL3N,
 * NPe, Frequency), using a memory stream that is rewound and read in layout order. The CP values,
 * duty, EVSE readings, CP state and the two curve lists are never filled here. The display lists
 * show all ten readings, but AddEmcMeasureResults logs only the five read from the frame and then
 * hands them to the EMC results as one row stamped with the local time. SetMeasureFinish replaces
 * the result word with the Indefinable flag.
 */
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    public class EvseDiagnosticMeasure : MeasurePrototypeFast
    {
        #region fields

        public DeciPat UL1N { get; set; } = new DeciPat();
        public DeciPat UL2N { get; set; } = new DeciPat();
        public DeciPat UL3N { get; set; } = new DeciPat();
        public DeciPat NPe { get; set; } = new DeciPat();
        public DeciPat Frequency { get; set; } = new DeciPat();
        /// <summary>
        /// CpPlus through IEvse are never assigned in this class, so they stay empty unless a
        /// caller sets them.
        /// </summary>
        public DeciPat CpPlus { get; set; } = new DeciPat();
        public DeciPat CpMinus { get; set; } = new DeciPat();
        public DeciPat Duty { get; set; } = new DeciPat();
        public DeciPat FEvse { get; set; } = new DeciPat();
        public DeciPat IEvse { get; set; } = new DeciPat();
        /// <summary>
        /// Not read from the frame, so it defaults to UNDEFINED.
        /// </summary>
        public Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums.CpStateOptions CpState { get; set; } = Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums.CpStateOptions.UNDEFINED;
        /// <summary>
        /// CurveCpX and CurveCpY start empty and nothing here adds points. They are presumably
        /// parallel by index as X and Y coordinates.
        /// </summary>
        public List<float> CurveCpX { get; set; } = new List<float>();
        public List<float> CurveCpY { get; set; } = new List<float>();


        #endregion

        #region constructors

        public EvseDiagnosticMeasure(byte[] frame) : base(frame)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            System.IO.BinaryReader reader = new(stream);

            System.IO.BinaryWriter writer = new(stream);
            writer.Write(frame);
            // Rewinds so the reads start at the first header byte instead of at the end of the
            // stream.
            stream.Position = 0;

            // The header takes 2 + 4 + 4 + 4 = 14 bytes.
            MeasureType = (MeasureType)reader.ReadUInt16();
            FlagsGlobal = reader.ReadUInt32();
            FlagsType = reader.ReadUInt32();
            Results = reader.ReadUInt32();

            // With six-byte readings, 14 + 30 = 44, which matches FrameShortLength.
            UL1N = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            UL2N = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            UL3N = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            NPe = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            Frequency = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
        }
        #endregion

        #region properties
        /// <summary>
        /// The 14-byte header and the five 6-byte mains readings: 14 + 30 = 44.
        /// </summary>
        public override int FrameShortLength => 44;

        /// <summary>
        /// The ten values pair by index with the ten names below.
        /// </summary>
        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>() { UL1N, UL2N, UL3N, NPe, Frequency, CpPlus, CpMinus, Duty, FEvse, IEvse };
        public override List<string> MeasuresNamesToShow => new List<string>() { "UL1N", "UL2N", "UL3N", "NPe", "f", "CpPlus", "CpMinus", "Duty", "FEvse", "IEvse" };

        #endregion

        #region methods
        public void SetMeasureFinish()
        {
            // Discards the result bits parsed from the frame.
            Results = (uint)ResultsFlags.Indefinable.Value;
            
        }
        /// <summary>
        /// Appends to the caller's lists without clearing them, so any entries already there go
        /// into the same row. Each value, its text and its name are added together, which keeps the
        /// three lists aligned by index.
        /// </summary>
        public override void AddEmcMeasureResults(EmcMeasureResults measures, List<double> results, List<string> resultsText, List<string> measureNames)
        {
            results.Add(UL1N.Value);
            resultsText.Add(UL1N.TextValue);
            measureNames.Add("UL1N");

            results.Add(UL2N.Value);
            resultsText.Add(UL2N.TextValue);
            measureNames.Add("UL2N");
            
            results.Add(UL3N.Value);
            resultsText.Add(UL3N.TextValue);
            measureNames.Add("UL3N");
            
            results.Add(NPe.Value);
            resultsText.Add(NPe.TextValue);
            measureNames.Add("NPe");

            results.Add(Frequency.Value);
            resultsText.Add(Frequency.TextValue);
            // Here the name is "Frequency", while the display list uses "f".
            measureNames.Add("Frequency");

            // Stamps the row with DateTime.Now, the local clock at logging time, not a time taken
            // from the frame.
            measures.AddResult(results, resultsText, measureNames, DateTime.Now);
        }
        #endregion
    }
}
