using System.Diagnostics;
using System.Xml.Serialization;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures.Prototypes;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures;

/// <summary>
/// NPe is decoded but not included in the display lists. The values list and the names list stay
/// index-aligned: four entries each.
/// </summary>
[Serializable]
[DebuggerDisplay("{ToString()}")]
public class PreEvseU1U2U3FreqMeasure(byte[] frame) : PreMeasurePrototype(frame)
{
    /// <summary>
    /// Значение напряжения L1 (фазное)
    /// </summary>
    public DeciPat UL1N => Values[0];

    /// <summary>
    /// Значение напряжения L2 (фазное)
    /// </summary>
    public DeciPat UL2N => Values[1];

    /// <summary>
    /// Значение напряжения L3 (фазное)
    /// </summary>
    public DeciPat UL3N => Values[2];

    /// <summary>
    /// Значение напряжения N-PE
    /// </summary>
    public DeciPat NPe => Values[3];

    /// <summary>
    /// Значение частоты
    /// </summary>
    public DeciPat Frequency => Values[4];

    /// <summary>
    ///     Измеренные значения, сериализуемые для вывода на экран
    /// </summary>
    [XmlArray("Values")]
    [XmlArrayItem("Val")]
    public override List<DeciPat> MeasuresValuesToShow => [UL1N, UL2N, UL3N, Frequency];

    /// <summary>
    ///     Имена значений для сериализации
    /// </summary>
    [XmlArray("ValuesNames")]
    [XmlArrayItem("ValueName")]
    public override List<string> MeasuresNamesToShow =>
    [
        "U L1-N", "U L2-N", "U L3-N", "f"
    ];
}
