/*
 * Turns a loop-impedance measurement frame into header fields and DeciPat values. The constructor
 * copies the frame into a stream and reads the 14-byte header. It then uses the MeasureType it
 * just read to pick the debug or the standard layout. In the standard layout, FrameLengthFull
 * decides whether limits come before the values. The display lists expose five of the values,
 * while AddEmcMeasureResults appends eleven entries to caller-supplied lists and hands them to
 * EmcMeasureResults.AddResult with the current time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    /// <summary>
    /// Decodes a loop impedance frame; the ZloopDebug type carries extra internal impedance fields
    /// and raw floats instead of limits.
    /// </summary>
    public class LoopMeasure : MeasurePrototypeFast
    {
        public LoopMeasure(byte[] frame) : base(frame)
        {
            // The frame is copied into a fresh MemoryStream so BinaryReader can decode it,
            // little-endian. Writing leaves the position at the end, so the rewind below is
            // required or the first ReadUInt16 throws EndOfStreamException.
            var stream = new MemoryStream();
            var reader = new BinaryReader(stream);
            new BinaryWriter(stream).Write(frame);
            stream.Position = 0;

            // MeasureType must be read first because the layout branch below depends on it; the
            // header is 2 + 4 + 4 + 4 = 14 bytes, so the body starts at offset 14.
            MeasureType = (MeasureType)reader.ReadUInt16();
            FlagsGlobal = reader.ReadUInt32();
            FlagsType = reader.ReadUInt32();
            Results = reader.ReadUInt32();
            // In the debug layout no limits follow the header; ten DeciPat fields are read first,
            // then four 4-byte floats.
            if (MeasureType == MeasureType.ZloopDebug)
            {
                // Debug layout size: 14 header bytes + 10 × 6 DeciPat bytes + 4 × 4 float bytes =
                // 90 bytes; LoopZ starts at offset 14 and the first float at 14 + 60 = 74.
                LoopZ = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                LoopR = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                LoopX = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                LoopIk = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                U = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                Frequency = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                IntHFBestR = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                IntHFBestX50Hz = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                IntLFBestR = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                IntLFBestX50Hz = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));

                // ReadSingle decodes each 4-byte little-endian IEEE 754 value in this fixed order,
                // so swapping two lines would swap the stored values.
                IntHFBestDev = reader.ReadSingle();
                IntLFBestDev = reader.ReadSingle();
                LoopRL = reader.ReadSingle();
                LoopRN = reader.ReadSingle();
            }
            else
            {
                // Limits are present only in full-length frames; in short frames both limits share
                // a single default DeciPat instance.
                if (FrameLengthFull)
                {
                    // With limits the standard layout reads 14 + 12 + 36 = 62 bytes, and LoopZ
                    // moves from offset 14 to offset 26.
                    LimitSetledUp = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                    LimitSetledDown = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                }
                else
                {
                    LimitSetledUp = LimitSetledDown = new DeciPat();
                }

                // These six reads are the same whether or not limits were read; only their start
                // offset depends on the check above.
                LoopZ = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                LoopR = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                LoopX = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                LoopIk = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                U = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                Frequency = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                // Non-debug frames carry no internal impedance data, so these fields get default
                // DeciPat values and the floats are set to NaN.
                IntHFBestR = new DeciPat();
                IntHFBestX50Hz = new DeciPat();
                IntLFBestR = new DeciPat();
                IntLFBestX50Hz = new DeciPat();
                // NaN never compares equal to itself, so code testing these floats must use
                // float.IsNaN rather than ==.
                LoopRL = LoopRN = IntLFBestDev = IntHFBestDev = float.NaN;
            }
        }
        /// <summary>
        /// A short non-debug frame is 14 header bytes plus six 6-byte fields: 14 + 36 = 50.
        /// </summary>
        public override int FrameShortLength => 50;
        /// <summary>
        /// Values and names pair by index, so both lists must keep the same length and order;
        /// Frequency is decoded but not displayed.
        /// </summary>
        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>() { LoopZ, LoopR, LoopX, LoopIk, U };
        public override List<string> MeasuresNamesToShow => new List<string>() { "Z", "R", "Xl", "Ik", "U" };

        #region Impedance ZLine

        /// <summary>
        /// LoopZ and the four float properties have protected setters, unlike the other values, so
        /// derived classes can also assign them.
        /// </summary>
        public DeciPat LoopZ { get; protected set; }

        #endregion
        #region Line resistanse RLine

        public DeciPat LoopR { get; private set; }

        #endregion
        #region Line reactance XLine

        public DeciPat LoopX { get; private set; }
        #endregion
        #region Short-circuit current Ik pred

        public DeciPat LoopIk { get; private set; }

        #endregion
        #region Nom voltage K 228 193 +- 5 at t=Beginning

        public DeciPat U { get; private set; }

        #endregion
        #region Frequency Frequency +- 0.1 at all time

        public DeciPat Frequency { get; private set; }

        #endregion
        #region int High frequency test RIntABest Int.Imp 3 Yo HF The most reliable 5 < R/X 183 [2] 

        public DeciPat IntHFBestR { get; private set; }

        #endregion
        #region int High frequency test XIntABest Int.Imp 3 Yo HF The most reliable 5 < R/X 183 [2] 

        public DeciPat IntHFBestX50Hz { get; private set; }

        #endregion
        #region int Low frequency test RIntA The most reliable 5 > R/X 184 [0] 

        public DeciPat IntLFBestR { get; private set; }

        #endregion
        #region int Low frequency test XIntA The most reliable 5 > R/X 184 [0] 

        public DeciPat IntLFBestX50Hz { get; private set; }

        #endregion
        #region int HF Best DEVIATION  Int. Imp.3% HF The Best

        public float IntHFBestDev { get; protected set; }

        #endregion
        #region int LF Best DEVIATION  Int. Imp.3% LF The Best

        public float IntLFBestDev { get; protected set; }

        #endregion
        #region loop RL  Imp. Line.3% RL 

        public float LoopRL { get; protected set; }

        #endregion
        #region loop RN  Imp. Line.3% RN 

        public float LoopRN { get; protected set; }

        #endregion

        /// <summary>
        /// These override the base limit properties with a protected setter, which lets the
        /// constructor assign both limits in the standard layout; the debug branch does not assign
        /// them here.
        /// </summary>
        public override DeciPat LimitSetledUp { get; protected set; }
        public override DeciPat LimitSetledDown { get; protected set; }

        /// <summary>
        /// Appends eleven values in the same order to three parallel lists, so values, texts and
        /// names must stay index-aligned.
        /// </summary>
        public override void AddEmcMeasureResults(EmcMeasureResults measures, List<double> results, List<string> resultsText, List<string> measureNames)
        {
            // Outside debug frames the internal fields come from default DeciPat instances and the
            // floats are NaN, so NaN gets stored and NaN.ToString() text is added.
            results.Add(LoopZ.Value);
            results.Add(LoopR.Value);
            results.Add(LoopX.Value);
            // The stored order is Z, R, X, then the two R values, the two deviations, the two X
            // values, and RL, RN; LoopIk, U and Frequency are not stored.
            results.Add(IntHFBestR.Value);
            results.Add(IntLFBestR.Value);
            results.Add(IntHFBestDev);
            results.Add(IntLFBestDev);
            results.Add(IntHFBestX50Hz.Value);
            results.Add(IntLFBestX50Hz.Value);
            results.Add(LoopRL);
            results.Add(LoopRN);

            resultsText.Add(LoopZ.TextValue);
            resultsText.Add(LoopR.TextValue);
            resultsText.Add(LoopX.TextValue);
            resultsText.Add(IntHFBestR.TextValue);
            resultsText.Add(IntLFBestR.TextValue);
            // float.ToString() follows the current culture, so the decimal separator can differ
            // between machines.
            resultsText.Add(IntHFBestDev.ToString());
            resultsText.Add(IntLFBestDev.ToString());
            resultsText.Add(IntHFBestX50Hz.TextValue);
            resultsText.Add(IntLFBestX50Hz.TextValue);
            resultsText.Add(LoopRL.ToString());
            resultsText.Add(LoopRN.ToString());

            // Stored names differ from the display names above, for example LoopZ here versus Z in
            // MeasuresNamesToShow.
            measureNames.Add("LoopZ");
            measureNames.Add("LoopR");
            measureNames.Add("LoopX");
            measureNames.Add("IntHFBestR");
            measureNames.Add("IntLFBestR");
            measureNames.Add("IntHFBestDev");
            measureNames.Add("IntLFBestDev");
            measureNames.Add("IntHFBestX50Hz");
            measureNames.Add("IntLFBestX50Hz");
            measureNames.Add("LoopRL");
            measureNames.Add("LoopRN");

            // The lists are only appended to, never cleared, so entries the caller already put in
            // them are passed along too; the timestamp is local time at the call, not read from
            // the frame.
            measures.AddResult(results, resultsText, measureNames, DateTime.Now);
        }
    }
}
