/*
 * Exposes the first three decoded values of a pre-measurement frame as U, V and W, and lists them
 * in that order with matching names for display and XML serialization.
 */
using System.Diagnostics;
using System.Xml.Serialization;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures.Prototypes;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures;

[Serializable]
[DebuggerDisplay("{ToString()}")]
public class PreMotorRotationDirectionMeasure(byte[] frame) : PreMeasurePrototype(frame)
{
    /// <summary>
    /// Positions 0 to 2 are present whether the base decoded a 32-byte or a 44-byte frame.
    /// </summary>
    public DeciPat U => Values[0];

    public DeciPat V => Values[1];

    public DeciPat W => Values[2];


    /// <summary>
    ///     Измеренные значения, сериализуемые для вывода на экран
    /// </summary>
    [XmlArray("Values")]
    [XmlArrayItem("Val")]
    public override List<DeciPat> MeasuresValuesToShow => [U, V, W];

    /// <summary>
    ///     Имена значений для сериализации
    /// </summary>
    [XmlArray("ValuesNames")]
    [XmlArrayItem("ValueName")]
    public override List<string> MeasuresNamesToShow =>
    [
        "U", "V", "W"
    ];
}
