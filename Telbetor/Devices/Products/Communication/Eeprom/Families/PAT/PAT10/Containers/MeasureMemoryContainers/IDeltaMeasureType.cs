/*
 * Decodes a 20-byte record in which the header is followed by a 32-bit limit at offset 4 and two
 * singles at offsets 8 and 12; the last four bytes are not read. The implicit base parameterless
 * constructor runs first, so the header fields start at None/0/0 and are then overwritten here. On
 * bad input, LimituA, IDelta and IDeltaInv keep their zero defaults. The text properties build
 * strings through UnitsPrefixMetric with the milli prefix.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums;
using Telbetor.Utilities;

using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Containers.MeasureMemoryContainers;

public class IDeltaMeasureType : CheckMeasureType
{
    #region Constructors
    public IDeltaMeasureType(byte[] memoryArray)
    {
        if (memoryArray is not null && memoryArray.Length is 20)
        {
            var memStream = new MemoryStream();
            var textWriter = new BinaryWriter(memStream);
            var textReader = new BinaryReader(memStream);

            textWriter.Write(memoryArray);
            memStream.Position = 0;

            MeasureType = (MemoryMeasureType)textReader.ReadByte();
            Flags = textReader.ReadByte();
            Time = textReader.ReadUInt16();
            LimituA = textReader.ReadUInt32();
            IDelta = textReader.ReadSingle();
            IDeltaInv = textReader.ReadSingle();
        }
        else
        {
            MeasureType = MemoryMeasureType.None;
            Flags = 0;
            Time = 0;
        }
    }
    #endregion

    #region Public properties
    public uint LimituA { get; private set; }
    /// <summary>
    /// LimituA is divided by 1e6 before formatting; values up to 3990 use two decimals and larger
    /// values use one.
    /// </summary>
    public string LimituAText => LimituA <= 3990 ?
         "Limit = " + (new UnitsPrefixMetric(UnitPrefixEnum.mili, LimituA / 1e+6d)).TextValue(Units.Ampere, "{0:F2}") :
         "Limit = " + (new UnitsPrefixMetric(UnitPrefixEnum.mili, LimituA / 1e+6d)).TextValue(Units.Ampere, "{0:F1}");
    public float IDelta { get; private set; }
    /// <summary>
    /// Four bands: at or below 0.0001 prints that floor with "&lt;", below 0.004 uses two decimals,
    /// up to 0.0199 uses one, and anything larger prints the 0.0199 ceiling with "&gt;"; for
    /// example, 0.01 lands in the third band.
    /// </summary>
    public string IDeltaText =>
        IDelta <= 0.0001d ? 
            "Idelta < " + (new UnitsPrefixMetric(UnitPrefixEnum.mili, 0.0001d)).TextValue(Units.Ampere, "{0:F2}"):
        IDelta < 0.004d ?
            "Idelta = " + (new UnitsPrefixMetric(UnitPrefixEnum.mili, IDelta)).TextValue(Units.Ampere, "{0:F2}"):
        IDelta <= 0.0199d ?
            "Idelta = " + (new UnitsPrefixMetric(UnitPrefixEnum.mili, IDelta)).TextValue(Units.Ampere, "{0:F1}"):
            "Idelta > " + (new UnitsPrefixMetric(UnitPrefixEnum.mili, 0.0199d)).TextValue(Units.Ampere, "{0:F1}");
    public float IDeltaInv { get; private set; }
    #endregion
}
