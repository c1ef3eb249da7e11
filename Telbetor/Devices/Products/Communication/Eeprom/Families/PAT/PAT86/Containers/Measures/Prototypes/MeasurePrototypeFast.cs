/*
 * Prototype for measures with no time values and no EMC result support. The time and limit members
 * throw ArgumentOutOfRangeException on any get or set, and AddEmcMeasureResults throws
 * NotSupportedException. The constructor decodes only the common frame header, or zeroes it for a
 * null or empty frame.
 */
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes
{

    public abstract class MeasurePrototypeFast : MeasurePrototype
    {
        public MeasurePrototypeFast(byte[] frame) : base(frame)
        {
            if (frame is null || frame.Length == 0)
            {
                MeasureType = MeasureType.None;
                FlagsGlobal = 0;
                FlagsType = 0;
                Results = 0;
                return;
            }
            // The frame is copied into a MemoryStream and rewound to position 0 so the reader
            // starts at the header. BinaryReader reads the fields little-endian, 14 bytes in all:
            // a 16-bit type, then three 32-bit words.
            MemoryStream ms_frame = new MemoryStream();
            BinaryReader br_frame = new BinaryReader(ms_frame);

            BinaryWriter bw_frame = new BinaryWriter(ms_frame);

            bw_frame.Write(frame);
            ms_frame.Position = 0;

            MeasureType = (MeasureType)br_frame.ReadUInt16();
            FlagsGlobal = br_frame.ReadUInt32();
            FlagsType = br_frame.ReadUInt32();
            Results = br_frame.ReadUInt32();
        }

        /// <summary>
        /// Subclasses that assign limits must override these properties, as SpdMeasure does, or the
        /// assignment throws.
        /// </summary>
        public override DeciPat LimitSetledUp { get => throw new ArgumentOutOfRangeException(); protected set => throw new ArgumentOutOfRangeException(); }

        public override DeciPat LimitSetledDown { get => throw new ArgumentOutOfRangeException(); protected set => throw new ArgumentOutOfRangeException(); }
        public override ushort TimeCurrent { get => throw new ArgumentOutOfRangeException(); protected set => throw new ArgumentOutOfRangeException(); }
        public override ushort TimeTotal { get => throw new ArgumentOutOfRangeException(); protected set => throw new ArgumentOutOfRangeException(); }
        public override void AddEmcMeasureResults(EmcMeasureResults measures, List<double> results, List<string> resultsText, List<string> measureNames)
        {
            throw new NotSupportedException();
        }
    }
}
