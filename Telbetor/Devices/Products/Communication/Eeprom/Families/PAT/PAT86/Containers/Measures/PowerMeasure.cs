/*
 * Decodes a power-analysis frame into header fields, two time counters, two limits and ten DeciPat
 * measurements. The constructor reads every field at a fixed offset in one pass, with no branch on
 * frame length. Ten values, including the inherited Time, are exposed for display.
 * AddEmcMeasureResults passes only four of them, through caller-supplied lists, to
 * EmcMeasureResults.AddResult.
 */
using System.Collections.Generic;
using System.IO;
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    /// <summary>
    /// Decodes a power analysis frame. Limits are always read here, with no FrameLengthFull check.
    /// </summary>
    public class PowerMeasure : MeasurePrototypeTimeLimit
    {
        public PowerMeasure(byte[] frame) : base(frame)
        {
            // The frame is copied into a MemoryStream and rewound to 0; without the rewind the
            // reader would start at the end of the written data.
            var stream = new MemoryStream();
            var reader = new BinaryReader(stream);
            new BinaryWriter(stream).Write(frame);
            stream.Position = 0;

            // Fields decode little-endian in this order: type, three flag words, current time,
            // total time; moving any line shifts every later field.
            MeasureType = (MeasureType)reader.ReadUInt16();
            FlagsGlobal = reader.ReadUInt32();
            FlagsType = reader.ReadUInt32();
            Results = reader.ReadUInt32();
            TimeCurrent = reader.ReadUInt16();
            TimeTotal = reader.ReadUInt16();
            // Twelve 6-byte fields follow the 18-byte header (14 plus two UInt16 timers), so the
            // frame spans 18 + 72 = 90 bytes.
            LimitSetledUp = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            LimitSetledDown = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            // Offsets follow from the read order: limits at 18 and 24, PowerS at 30, then each
            // field 6 bytes on, up to IAux at 84.
            PowerS = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            PowerP = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            PowerQ = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            PF = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            ThdU = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            ThdI = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            Cosfi = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            I = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            U = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            IAux = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
        }
        /// <summary>
        /// This equals the 90 bytes the constructor always consumes, limits included.
        /// </summary>
        public override int FrameShortLength => 90;
        /// <summary>
        /// Time is inherited from the base class and is shown last, after the decoded fields.
        /// </summary>
        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>() { PowerS, PowerP, PowerQ, PF, ThdU, ThdI, Cosfi, I, U, Time };
        /// <summary>
        /// Both lists hold ten entries that pair by index; IAux is decoded but not displayed.
        /// </summary>
        public override List<string> MeasuresNamesToShow => new List<string>() { "S", "P", "Q", "PF", "ThdU", "ThdI", "Cosfi", "I", "U", "t" };

        #region Apparent power (S)

        public DeciPat PowerS { get; private set; }

        #endregion
        #region Active power (P) 

        public DeciPat PowerP { get; private set; }

        #endregion
        #region Fundamental reactive power (Q) 

        public DeciPat PowerQ { get; private set; }

        #endregion
        #region Power factor (PF) 

        public DeciPat PF { get; private set; }

        #endregion
        #region THD U 

        public DeciPat ThdU { get; private set; }

        #endregion
        #region THD I 

        public DeciPat ThdI { get; private set; }

        #endregion
        #region Phase shift between: I and UL1 (cosfi) 

        public DeciPat Cosfi { get; private set; }

        #endregion
        #region I 

        public DeciPat I { get; private set; }

        #endregion
        #region U 

        public DeciPat U { get; private set; }

        #endregion
        #region I Aux 

        public DeciPat IAux { get; private set; }

        #endregion

        /// <summary>
        /// Only U, I, Cosfi and IAux are stored; the power and THD values are shown but not added
        /// to results.
        /// </summary>
        public override void AddEmcMeasureResults(EmcMeasureResults measures, List<double> results, List<string> resultsText, List<string> measureNames)
        {
            // The stored order U, I, Cosfi, IAux differs from the read and display order, and all
            // three lists below follow it.
            results.Add(U.Value);
            results.Add(I.Value);
            results.Add(Cosfi.Value);
            results.Add(IAux.Value);

            resultsText.Add(U.TextValue);
            resultsText.Add(I.TextValue);
            resultsText.Add(Cosfi.TextValue);
            resultsText.Add(IAux.TextValue);

            measureNames.Add("U");
            measureNames.Add("I");
            measureNames.Add("Cosfi");
            // The stored name has a space, unlike the IAux property name.
            measureNames.Add("I Aux");

            // The lists are only appended to, so anything the caller already put in them is
            // included; the timestamp is the local time of this call.
            measures.AddResult(results, resultsText, measureNames, System.DateTime.Now);
        }
    }
}
