using System.Diagnostics;
using System.Xml.Serialization;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures.Prototypes;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures;

/// <summary>
/// Only the first decoded value is exposed. Values is null when the frame was null or empty, so U
/// then throws.
/// </summary>
[Serializable]
[DebuggerDisplay("{ToString()}")]
public class PreAutoMeasure(byte[] frame) : PreMeasurePrototype(frame)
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
