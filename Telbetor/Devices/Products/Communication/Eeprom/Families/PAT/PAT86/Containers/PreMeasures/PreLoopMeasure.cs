using System.Diagnostics;
using System.Xml.Serialization;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures.Prototypes;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures;

/// <summary>
/// U is Values[0]. A null or empty frame leaves Values unset, so reading U throws.
/// </summary>
[Serializable]
[DebuggerDisplay("{ToString()}")]
public class PreLoopMeasure(byte[] frame) : PreMeasurePrototype(frame)
{
    /// <summary>
    ///     Значение напряжения
    /// </summary>
    public DeciPat U => Values[0];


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
