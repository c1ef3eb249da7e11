/*
 * Presents two values from a pre-measurement frame, Rbeep then Autozero, as the display list, with
 * names in the same order.
 */
using System.Diagnostics;
using System.Xml.Serialization;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures.Prototypes;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures;

[Serializable]
[DebuggerDisplay("{ToString()}")]
public class PreRbeepMeasure(byte[] frame) : PreMeasurePrototype(frame)
{
    /// <summary>
    /// Both read through to the base array on each access, so they reflect whatever the frame
    /// constructor decoded at positions 0 and 1.
    /// </summary>
    public DeciPat Rbeep => Values[0];

    public DeciPat Autozero => Values[1];


    /// <summary>
    ///     Измеренные значения, сериализуемые для вывода на экран
    /// </summary>
    [XmlArray("Values")]
    [XmlArrayItem("Val")]
    public override List<DeciPat> MeasuresValuesToShow => [Rbeep, Autozero];

    /// <summary>
    ///     Имена значений для сериализации
    /// </summary>
    [XmlArray("ValuesNames")]
    [XmlArrayItem("ValueName")]
    public override List<string> MeasuresNamesToShow =>
    [
        "Rbeep", "Autozero"
    ];
}
