using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using System.Collections.Generic;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    /// <summary>
    /// Self-test result. Its twelve readings are parsed but none are displayed.
    /// </summary>
    public class InitTestMeasure : MeasurePrototypeTimeLimit
    {
        #region constructor
        public InitTestMeasure(byte[] frame) : base(frame)
        {
            // The frame holds an 18-byte header, two limits and ten 6-byte readings, 90 bytes in
            // total. A shorter frame throws.
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            System.IO.BinaryReader reader = new(stream);

            System.IO.BinaryWriter writer = new(stream);
            writer.Write(frame);
            stream.Position = 0;

            MeasureType = (Enums.MeasureType)reader.ReadUInt16();
            FlagsGlobal = reader.ReadUInt32();
            FlagsType = reader.ReadUInt32();
            Results = reader.ReadUInt32();
            TimeCurrent = reader.ReadUInt16();
            TimeTotal = reader.ReadUInt16();

            LimitSetledUp = new DeciPat(reader.ReadBytes(6));
            LimitSetledDown = new DeciPat(reader.ReadBytes(6));
            IsubInternal47k = new DeciPat(reader.ReadBytes(6));
            IsubDisconnected1 = new DeciPat(reader.ReadBytes(6));
            IsubDisconnected2 = new DeciPat(reader.ReadBytes(6));
            IL = new DeciPat(reader.ReadBytes(6));
            RisoI = new DeciPat(reader.ReadBytes(6));
            RisoU = new DeciPat(reader.ReadBytes(6));
            RpeU = new DeciPat(reader.ReadBytes(6));
            RpeI200mA = new DeciPat(reader.ReadBytes(6));
            // IsubUDisconnected1 sits between RpeI200mA and RpeI10A in the frame, not next to the
            // other ISub readings.
            IsubUDisconnected1 = new DeciPat(reader.ReadBytes(6));
            RpeI10A = new DeciPat(reader.ReadBytes(6));

        }
        #endregion

        #region prototype functions
        public override int FrameShortLength => 90;

        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>();

        public override List<string> MeasuresNamesToShow => new List<string>();
        public DeciPat IsubInternal47k { get; private set; }
        public DeciPat IsubDisconnected1 { get; private set; }
        public DeciPat IsubDisconnected2 { get; private set; }
        public DeciPat IsubUDisconnected1 { get; private set; }
        public DeciPat IL { get; private set; }
        public DeciPat RisoI { get; private set; }
        public DeciPat RisoU { get; private set; }
        public DeciPat RpeU { get; private set; }
        public DeciPat RpeI200mA { get; private set; }
        public DeciPat RpeI10A { get; private set; }
        #endregion
    }
}
