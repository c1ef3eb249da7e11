/*
 * Parses a substitute leakage frame into a time header, two limits, a current and its test
 * voltage. It shows the current with the base time and logs the current together with the voltage.
 * The constructor is the only place that sets ISub and USub, so the display lists and the logging
 * method expect an object built from a frame.
 */
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using System;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    /// <summary>
    /// Substitute leakage current result, carrying a current and its test voltage.
    /// </summary>
    public class ISubMeasure : MeasurePrototypeTimeLimit
    {
        #region constructor
        public ISubMeasure(byte[] frame) : base(frame)
        {
            // Only 42 bytes are read: the 18-byte header, two limits, ISub and USub.
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            System.IO.BinaryReader reader = new(stream);

            System.IO.BinaryWriter writer = new(stream);
            writer.Write(frame);
            // After Write the stream sits at its end, so rewinding to zero is what lets the reads
            // below start at the first byte of the frame; without it the first read would hit end
            // of stream.
            stream.Position = 0;

            MeasureType = (MeasureType)reader.ReadUInt16();
            FlagsGlobal = reader.ReadUInt32();
            FlagsType = reader.ReadUInt32();
            Results = reader.ReadUInt32();
            TimeCurrent = reader.ReadUInt16();
            TimeTotal = reader.ReadUInt16();

            // The limits are read whatever the frame length, so ISub always starts at offset 30
            // (18 + 12) and USub at 36.
            LimitSetledUp = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            LimitSetledDown = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            ISub = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            USub = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
        }
        #endregion

        #region prototype functions
        /// <summary>
        /// The constructor's reads do not depend on this value. They need only the first 42 bytes
        /// of the frame.
        /// </summary>
        public override int FrameShortLength => 90;

        /// <summary>
        /// USub is parsed and logged but is not part of the displayed pair.
        /// </summary>
        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>() { ISub, Time };

        public override List<string> MeasuresNamesToShow => new List<string>() { "ISub", "t" };
        public DeciPat ISub { get; private set; }
        public DeciPat USub { get; private set; }

        /// <summary>
        /// Logs current and voltage as one row. The three lists are appended in matching order.
        /// </summary>
        public override void AddEmcMeasureResults(EmcMeasureResults measures, List<double> results, List<string> resultsText, List<string> measureNames)
        {
            // Each list gets two entries, ISub then USub, after whatever the caller already put
            // in. Lists that were the same length stay index-aligned.
            results.Add(ISub.Value);
            results.Add(USub.Value);

            resultsText.Add(ISub.TextValue);
            resultsText.Add(USub.TextValue);

            measureNames.Add("ISub");
            measureNames.Add("USub");
            measures.AddResult(results, resultsText, measureNames, DateTime.Now);
        }
        #endregion
    }
}
