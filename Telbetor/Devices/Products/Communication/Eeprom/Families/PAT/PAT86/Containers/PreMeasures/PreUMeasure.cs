using System.Diagnostics;
using System.Xml.Serialization;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures.Prototypes;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures;

/// <summary>
/// F is Values[1], which exists in both frame layouts.
/// </summary>
[Serializable]
[DebuggerDisplay("{ToString()}")]
public class PreUMeasure(byte[] frame) : PreMeasurePrototype(frame)
{
    /// <summary>
    ///     Значение напряжения при измерении
    /// </summary>
    public DeciPat U => Values[0];

    /// <summary>
    ///     Значение частоты при измерении частотометром
    /// </summary>
    public DeciPat F => Values[1];


    /// <summary>
    ///     Измеренные значения, сериализуемые для вывода на экран
    /// </summary>
    [XmlArray("Values")]
    [XmlArrayItem("Val")]
    public override List<DeciPat> MeasuresValuesToShow => [U, F];

    /// <summary>
    ///     Имена значений для сериализации
    /// </summary>
    [XmlArray("ValuesNames")]
    [XmlArrayItem("ValueName")]
    public override List<string> MeasuresNamesToShow =>
    [
        "U", "F"
    ];
}
