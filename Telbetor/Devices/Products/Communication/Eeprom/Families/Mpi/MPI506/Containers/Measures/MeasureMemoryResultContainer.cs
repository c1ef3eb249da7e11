using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using System;
using System.Collections.Generic;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Containers.Measures
{
    /// <summary>
    /// This container is used to store raw results that has been obtain from MPI-506 measuring function
    /// This container is suitable to reading results from memory
    /// </summary>
    public class MeasureMemoryResultContainer
    {
        /// <summary>
        /// Null input or input of the wrong length leaves Measures empty and throws nothing. The
        /// expected length is 790 bytes: 3 × 264 − 2.
        /// </summary>
        public MeasureMemoryResultContainer(Byte[] memoryArray)
        {
            Measures = new List<MeasurePrototype>();
            if (memoryArray == null)
                return;

            if (memoryArray.Length != CellSize - 2)
                return;

            var memory = new MemoryStream();
            var writer = new BinaryWriter(memory);
            var reader = new BinaryReader(memory);

            writer.Write(memoryArray);
            memory.Position = 0;
            var measureCount = reader.ReadUInt16();

            // The leading UInt16 is the measure count. Anything above 26 is treated as invalid,
            // and the container stays empty.
            if (measureCount > TestCountMax)
                return;

            for (int i = 0; i < measureCount; i++)
            {
                // The type is only peeked, and the position is rewound, so the measure frame that
                // follows still starts with its type.
                var functionType = (MeasureType)reader.ReadUInt16();
                memory.Position -= 2;

                // A fixed 90-byte window is peeked only to learn this type's short frame length.
                // The real read then consumes just that many bytes.
                var linkFrame = reader.ReadBytes(90);
                memory.Position -= linkFrame.Length;
                var linkToMeasure = Status.GenerateMeasurePrototype(functionType, linkFrame);

                var measureFrame = reader.ReadBytes(linkToMeasure.FrameShortLength);
                Measures.Add(Status.GenerateMeasurePrototype(functionType, measureFrame));
            }
        }

        /// <summary>
        /// Size of one cell in emc measure memory
        /// </summary>
        public static int CellSize => 3 * PageSize;

        /// <summary>
        /// Maximum count of measures in one cell
        /// </summary>
        public static int TestCountMax => 26;

        /// <summary>
        /// Measures in one cell 
        /// </summary>
        public List<MeasurePrototype> Measures { get; private set; }

        /// <summary>
        /// Size of one page in AT25DF641
        /// </summary>
        private static int PageSize => 264;

    }
}
