/*
 * Decodes a 20-byte record made of the header, a 32-bit limit at offset 4, and IT and ITInv as
 * singles at offsets 8 and 12; the last four bytes are not read. Bad input leaves every parsed
 * field at its default.
 */
using Telbetor.Utilities;

using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Containers.MeasureMemoryContainers
{
    public class ITMeasureType : CheckMeasureType
    {
        #region Constructors
        public ITMeasureType(byte[] memoryArray)
        {
            if (memoryArray is not null && memoryArray.Length is 20)
            {
                var memStream = new MemoryStream();
                var textWriter = new BinaryWriter(memStream);
                var textReader = new BinaryReader(memStream);

                textWriter.Write(memoryArray);
                memStream.Position = 0;

                MeasureType = (Enums.MemoryMeasureType)textReader.ReadByte();
                Flags = textReader.ReadByte();
                Time = textReader.ReadUInt16();
                LimituA = textReader.ReadUInt32();
                IT = textReader.ReadSingle();
                ITInv = textReader.ReadSingle();
            }
            else
            {
                MeasureType = Enums.MemoryMeasureType.None;
                Flags = 0;
                Time = 0;
            }
        }
        #endregion

        #region Public properties
        public uint LimituA { get; private set; }
        /// <summary>
        /// Always uses two decimals after scaling LimituA by 1e6, with no band split.
        /// </summary>
        public string LimituAText => "Limit = " + (new UnitsPrefixMetric(UnitPrefixEnum.mili, LimituA / 1e+6d)).TextValue(Units.Ampere, "{0:F2}");
        public float IT { get; private set; }
        /// <summary>
        /// Values up to 0.004999 print with three decimals; larger ones print that ceiling with
        /// "&gt;", so 0.006 and 0.5 produce the same text.
        /// </summary>
        public string ITText => IT <= 0.004999d ?
             "IT = " + (new UnitsPrefixMetric(UnitPrefixEnum.mili, IT)).TextValue(Units.Ampere, "{0:F3}") :
            "IT > " + (new UnitsPrefixMetric(UnitPrefixEnum.mili, 0.004999d)).TextValue(Units.Ampere, "{0:F3}");
        public float ITInv { get; private set; }
        #endregion
    }
}
