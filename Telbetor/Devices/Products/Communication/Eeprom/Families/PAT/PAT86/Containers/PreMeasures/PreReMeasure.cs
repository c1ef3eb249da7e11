using System.Diagnostics;
using System.Xml.Serialization;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures.Prototypes;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures;

/// <summary>
/// The property is named U but holds Values[0]. The display name "U" matches it.
/// </summary>
[Serializable]
[DebuggerDisplay("{ToString()}")]
public class PreReMeasure : PreMeasurePrototype
{
    /// <summary>
    ///     Сопротивление в Ом
    /// </summary>
    public DeciPat U => Values[0];

    /// <summary>
    /// Only frame-based construction is provided, so Values is set whenever the frame is non-empty.
    /// </summary>
    public PreReMeasure(byte[] frame) : base(frame)
    {
    }


    /// <summary>
    ///     Измеренные значения, сериализуемые для вывода на экран
    /// </summary>
    [XmlArray("Values")]
    [XmlArrayItem("Val")]
    public override List<DeciPat> MeasuresValuesToShow => [U];

    /// <summary>
    ///     Имена значений для сериализации
    /// </summary>
    [XmlArray("ValuesNames")]
    [XmlArrayItem("ValueName")]
    public override List<string> MeasuresNamesToShow =>
    [
        "U"
    ];
}
