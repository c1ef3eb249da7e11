/*
 * Decodes an earthing-resistance frame: the 14-byte header, the two limits when FrameLengthFull
 * holds, then five DeciPat values, Re, Rh, Rs, Err and UN, read back to back. All five appear in
 * the display lists, but AddEmcMeasureResults logs only the first three. It appends them to the
 * caller's lists and adds one row stamped with the current local time.
 */
using System.Collections.Generic;
using System.IO;
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    public class ReMeasure : MeasurePrototypeLimit
    {
        public ReMeasure(byte[] frame) : base(frame)
        {
            var stream = new MemoryStream();
            var reader = new BinaryReader(stream);
            new BinaryWriter(stream).Write(frame);
            stream.Position = 0;

            MeasureType = (MeasureType)reader.ReadUInt16();
            FlagsGlobal = reader.ReadUInt32();
            FlagsType = reader.ReadUInt32();
            Results = reader.ReadUInt32();
            // Without limits, both share one default DeciPat, and the five values start right
            // after the header.
            if (FrameLengthFull)
            {
                LimitSetledUp = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                LimitSetledDown = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            }
            else
            {
                LimitSetledUp = LimitSetledDown = new DeciPat();
            }

            // These five reads fix the field order in the frame; adding or moving a read shifts
            // every later value.
            Re = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            Rh = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            Rs = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            Err = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            UN = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
        }
        public override int FrameShortLength => 44;
        /// <summary>
        /// Names follow the same order as values, so index 3 is Err and index 4 is UN.
        /// </summary>
        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>() { Re, Rh, Rs, Err, UN };
        public override List<string> MeasuresNamesToShow => new List<string>() { "Re", "Rh", "Rs", "Err", "UN" };

        #region Main earthing resistance R 

        public DeciPat Re { get; private set; }
        #endregion
        #region Test resistance personal - (I H) 

        public DeciPat Rh { get; private set; }
        #endregion
        #region Test resistance auxiliary - (rs I) 

        public DeciPat Rs { get; private set; }
        #endregion
        #region Measurement error (estimated erroneousness) 

        public DeciPat Err { get; private set; }
        #endregion
        #region Countered voltage (U N) 

        public DeciPat UN { get; private set; }
        #endregion

        public override void AddEmcMeasureResults(EmcMeasureResults measures, List<double> results, List<string> resultsText, List<string> measureNames)
        {
            // Err and UN are displayed but not logged. Only Re, Rh and Rs go into the row, each at
            // the same index as its name.
            results.Add(Re.Value);
            results.Add(Rh.Value);
            results.Add(Rs.Value);

            resultsText.Add(Re.TextValue);
            resultsText.Add(Rh.TextValue);
            resultsText.Add(Rs.TextValue);

            measureNames.Add("Re");
            measureNames.Add("Rh");
            measureNames.Add("Rs");

            measures.AddResult(results, resultsText, measureNames, System.DateTime.Now);
        }
    }
}
