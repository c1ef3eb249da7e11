/*
 * Decodes a fixed-layout binary frame into a measure object. The constructor re-reads the frame
 * from byte zero and fills, in a fixed order, the shared header fields, two time counters, the two
 * limits and seven DeciPat values. The display lists pair IT, S and the inherited Time with short
 * labels. AddEmcMeasureResults appends IT, UMainsLN and IN to the caller's three parallel lists
 * and hands them to EmcMeasureResults.AddResult as one row stamped with the local time.
 */
using System.Collections.Generic;
using System.IO;
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    public class ITMeasure : MeasurePrototypeTimeLimit
    {
        /// <summary>
        /// The frame also goes to the base constructor, and the body below parses it again, on its
        /// own, from the first byte.
        /// </summary>
        public ITMeasure(byte[] frame) : base(frame)
        {
            // The frame is copied into a MemoryStream so that BinaryReader can walk it field by
            // field.
            var stream = new MemoryStream();
            var reader = new BinaryReader(stream);
            new BinaryWriter(stream).Write(frame);
            // Writing leaves the position at the end, so without this rewind the first ReadUInt16
            // would throw EndOfStreamException.
            stream.Position = 0;

            // The header is 14 bytes, read little-endian: a 2-byte type, then three 4-byte words.
            // Each later field is found only by the order of reads, so moving any line shifts
            // every field after it.
            MeasureType = (MeasureType)reader.ReadUInt16();
            FlagsGlobal = reader.ReadUInt32();
            FlagsType = reader.ReadUInt32();
            Results = reader.ReadUInt32();
            // The two 16-bit time counters follow the header directly, and both limits are read
            // without checking the frame size.
            TimeCurrent = reader.ReadUInt16();
            TimeTotal = reader.ReadUInt16();
            LimitSetledUp = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            LimitSetledDown = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            IT = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            ITMaximum = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            UMainsLN = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            IN = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            S = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
        }
        public override int FrameShortLength => 90;

        /// <summary>
        /// Values and names are parallel lists in the same order, and each access builds new lists.
        /// </summary>
        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>() { IT, S, Time };
        public override List<string> MeasuresNamesToShow => new List<string>() { "IT", "S", "t" };
        
        #region Fundamental IT

        public DeciPat IT { get; private set; }

        #endregion
        #region I t Maximum = Is S

        public DeciPat ITMaximum { get; private set; }

        #endregion
        #region U mains L-N TRUE RMS at t=4s 

        public DeciPat UMainsLN { get; private set; }

        #endregion

        #region I N = true RMS 


        public DeciPat IN { get; private set; }

        #endregion
        #region S = U N x I T 


        public DeciPat S { get; private set; }

        #endregion

        /// <summary>
        /// Logs current, mains voltage and neutral current as one row, like IdeltaMeasure.
        /// </summary>
        public override void AddEmcMeasureResults(EmcMeasureResults measures, List<double> results, List<string> resultsText, List<string> measureNames)
        {
            // Only IT, UMainsLN and IN are logged, not ITMaximum, S or the limits. The three lists
            // grow in step, so index i in each refers to the same quantity, and any entries the
            // caller already added are kept.
            results.Add(IT.Value);
            results.Add(UMainsLN.Value);
            results.Add(IN.Value);

            resultsText.Add(IT.TextValue);
            resultsText.Add(UMainsLN.TextValue);
            resultsText.Add(IN.TextValue);

            measureNames.Add("IT");
            measureNames.Add("UMainsLN");
            measureNames.Add("IN");

            // AddResult receives the whole lists, including earlier entries, with DateTime.Now as
            // the timestamp rather than a time taken from the frame.
            measures.AddResult(results, resultsText, measureNames, System.DateTime.Now);
        }
    }
}
