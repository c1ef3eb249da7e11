/*
 * Parses a residual current frame into a time header, limits, the residual current and its
 * maximum, mains voltage, neutral current, S, and a trailing current after a reserved block. The
 * display shows Idelta, S and the base time. The log row uses the trailing ICurrent with the
 * voltage and neutral current, so what is shown and what is logged come from different frame
 * fields.
 */
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection.Emit;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    /// <summary>
    /// Residual current result. The limits are always read, whatever the frame length.
    /// </summary>
    public class IdeltaMeasure : MeasurePrototypeTimeLimit
    {
        #region constructor
        public IdeltaMeasure(byte[] frame) : base(frame)
        {
            // Layout: an 18-byte header, two limits, five readings, 24 reserved bytes, then
            // ICurrent. That is 18 + 12 + 30 + 24 + 6 = 90 bytes.
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            System.IO.BinaryReader reader = new(stream);

            System.IO.BinaryWriter writer = new(stream);
            writer.Write(frame);
            // Write leaves the position at the end of the stream. Without this rewind the first
            // ReadUInt16 would throw at end of stream.
            stream.Position = 0;

            MeasureType = (MeasureType)reader.ReadUInt16();
            FlagsGlobal = reader.ReadUInt32();
            FlagsType = reader.ReadUInt32();
            Results = reader.ReadUInt32();
            TimeCurrent = reader.ReadUInt16();
            TimeTotal = reader.ReadUInt16();

            // Offsets: the limits are at 18 and 24, Idelta at 30, IdeltaMaximum at 36, UMainsLN at
            // 42, IN at 48 and S at 54. The reserved block then covers bytes 60 to 83.
            LimitSetledUp = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            LimitSetledDown = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            Idelta = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            IdeltaMaximum = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            UMainsLN = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            IN = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            S = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            // These bytes must be skipped so that ICurrent is read at offset 84.
            reader.ReadBytes(24); // Rezerv
            // BinaryReader.ReadBytes returns a shorter array instead of throwing when the stream
            // ends early. A frame cut short here hands DeciPat fewer than six bytes.
            ICurrent = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
        }
        #endregion

        #region prototype functions override
        /// <summary>
        /// 90 equals where the last read ends: offset 84 plus the 6-byte ICurrent.
        /// </summary>
        public override int FrameShortLength => 90;
        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>() { Idelta, S, Time };
        public override List<string> MeasuresNamesToShow => new List<string>() { "Idelta", "S", "t" };

        /// <summary>
        /// Setters are private, so only the constructor assigns these. The display reads Idelta and
        /// S, while the logging method reads ICurrent, UMainsLN and IN.
        /// </summary>
        public DeciPat Idelta { get; private set; }
        public DeciPat IdeltaMaximum { get; private set; }
        public DeciPat UMainsLN { get; private set; }
        public DeciPat IN { get; private set; }
        public DeciPat S { get; private set; }
        public DeciPat ICurrent { get; private set; }

        /// <summary>
        /// Logs ICurrent under the label "Idelta". The displayed Idelta property itself is not
        /// logged.
        /// </summary>
        public override void AddEmcMeasureResults(EmcMeasureResults measures, List<double> results, List<string> resultsText, List<string> measureNames)
        {
            // Values are appended grouped by list, not by reading. Index i of each list still
            // refers to the same reading, in the order ICurrent, UMainsLN, IN.
            results.Add(ICurrent.Value);
            results.Add(UMainsLN.Value);
            results.Add(IN.Value);

            resultsText.Add(ICurrent.TextValue);
            resultsText.Add(UMainsLN.TextValue);
            resultsText.Add(IN.TextValue);

            measureNames.Add("Idelta");
            measureNames.Add("UMainsLN");
            measureNames.Add("IN");
            
            measures.AddResult(results, resultsText, measureNames, DateTime.Now);
        }
        #endregion
    }
}
