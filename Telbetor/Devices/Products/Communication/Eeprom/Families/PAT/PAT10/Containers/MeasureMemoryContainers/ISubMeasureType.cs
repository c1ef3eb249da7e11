/*
 * Decodes a 20-byte record laid out like the residual-current one: the header, a 32-bit limit at
 * offset 4, then ISub and USub as singles at offsets 8 and 12, with the last four bytes unread.
 * Invalid input keeps the base defaults and leaves the limit and both values at zero.
 */
using Telbetor.Utilities;

using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Containers.MeasureMemoryContainers;

public class ISubMeasureType : CheckMeasureType
{
    #region Constructors
    public ISubMeasureType(byte[] memoryArray)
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
            ISub = textReader.ReadSingle();
            USub = textReader.ReadSingle();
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
    /// Uses the same scaling as the other limit texts: LimituA / 1e6, two decimals up to 3990 and
    /// one decimal above.
    /// </summary>
    public string LimituAText => LimituA <= 3990 ?
        "Limit = " + (new UnitsPrefixMetric(UnitPrefixEnum.mili, LimituA / 1e+6d)).TextValue(Units.Ampere, "{0:F2}") :
        "Limit = " + (new UnitsPrefixMetric(UnitPrefixEnum.mili, LimituA / 1e+6d)).TextValue(Units.Ampere, "{0:F1}");
    public float ISub { get; private set; }
    /// <summary>
    /// There is no lower floor here: anything below 0.004, including zero or negatives, prints with
    /// two decimals; values up to 0.0199 use one decimal; anything above prints the 0.0199 ceiling
    /// with "&gt;".
    /// </summary>
    public string ISubText => ISub < 0.004d ?
            "ISub = " + (new UnitsPrefixMetric(UnitPrefixEnum.mili, ISub)).TextValue(Units.Ampere, "{0:F2}") :
            ISub <= 0.0199d ?
            "ISub = " + (new UnitsPrefixMetric(UnitPrefixEnum.mili, ISub)).TextValue(Units.Ampere, "{0:F1}") :
            "ISub > " + (new UnitsPrefixMetric(UnitPrefixEnum.mili, 0.0199d)).TextValue(Units.Ampere, "{0:F1}");
    public float USub { get; private set; }
    #endregion
}
