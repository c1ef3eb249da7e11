/*
 * Reads a PE current measure from a frame. The frame holds a 14-byte header and two ushort times,
 * then the upper and lower limits, read whether or not the frame is full. Five readings follow:
 * IPe, IPeMaximum, UMainsLN, IN and S. The readers' setters are private, so only the constructor
 * fills them. The display shows IPe, S and time, while AddEmcMeasureResults logs IPe, UMainsLN and
 * IN as one timestamped row.
 */
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    public class IPeMeasure : MeasurePrototypeTimeLimit
    {
        #region constructor
        public IPeMeasure(byte[] frame) : base(frame)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            System.IO.BinaryReader reader = new(stream);

            System.IO.BinaryWriter writer = new(stream);
            writer.Write(frame);
            // Rewinds so the reads begin at the header rather than past the written frame.
            stream.Position = 0;

            MeasureType = (MeasureType)reader.ReadUInt16();
            FlagsGlobal = reader.ReadUInt32();
            FlagsType = reader.ReadUInt32();
            Results = reader.ReadUInt32();
            // The times follow the 14-byte header, so the limits start at offset 18.
            TimeCurrent = reader.ReadUInt16();
            TimeTotal = reader.ReadUInt16();

            // Unlike the flash tests, the limits here are read without checking FrameLengthFull.
            LimitSetledUp = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            LimitSetledDown = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            // Five readings of six bytes each follow the limits: 18 + 12 + 30 = 60 bytes are read
            // in all.
            IPe = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            IPeMaximum = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            UMainsLN = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            IN = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            S = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
        }
        #endregion

        #region prototype functions
        public override int FrameShortLength => 90;

        /// <summary>
        /// IPeMaximum, UMainsLN and IN are parsed but not displayed, and the three values pair with
        /// the names below by index.
        /// </summary>
        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>() { IPe, S, Time };

        public override List<string> MeasuresNamesToShow => new List<string>() { "IPe", "S", "t" };

        /// <summary>
        /// Private setters: these are null until the constructor assigns them.
        /// </summary>
        public DeciPat IPe { get; private set; }
        public DeciPat IPeMaximum { get; private set; }
        public DeciPat UMainsLN { get; private set; }
        public DeciPat IN { get; private set; }
        public DeciPat S { get; private set; }
        /// <summary>
        /// Logs current, mains voltage and neutral current as one row, like IdeltaMeasure.
        /// </summary>
        public override void AddEmcMeasureResults(EmcMeasureResults measures, List<double> results, List<string> resultsText, List<string> measureNames)
        {
            // Fills values, texts and names in the same order, IPe, UMainsLN and IN, so index i
            // refers to one measurement in all three lists.
            results.Add(IPe.Value);
            results.Add(UMainsLN.Value);
            results.Add(IN.Value);

            resultsText.Add(IPe.TextValue);
            resultsText.Add(UMainsLN.TextValue);
            resultsText.Add(IN.TextValue);

            measureNames.Add("IPe");
            measureNames.Add("UMainsLN");
            measureNames.Add("IN");

            // The lists are appended to, not cleared, so whatever the caller passed in stays in
            // the row.
            measures.AddResult(results, resultsText, measureNames, System.DateTime.Now);
        }
        #endregion
    }
}
