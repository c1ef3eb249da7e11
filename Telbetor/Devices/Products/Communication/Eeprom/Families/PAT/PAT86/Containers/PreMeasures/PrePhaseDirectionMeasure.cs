using System.Diagnostics;
using System.Xml.Serialization;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures.Prototypes;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures;

/// <summary>
/// The values are displayed in the order L1–L2, L2–L3, L1–L3, matching the names list.
/// </summary>
[Serializable]
[DebuggerDisplay("{ToString()}")]
public class PrePhaseDirectionMeasure(byte[] frame) : PreMeasurePrototype(frame)
{
    /// <summary>
    ///     Напряжение фаза L1 и фаза L2.
    /// </summary>
    public DeciPat U12 => Values[0];

    /// <summary>
    ///     Напряжение фаза L2 и фаза L3.
    /// </summary>
    public DeciPat U23 => Values[1];

    /// <summary>
    ///     Напряжение фаза L1 и фаза 3.
    /// </summary>
    public DeciPat U13 => Values[2];


    /// <summary>
    ///     Измеренные значения, сериализуемые для вывода на экран
    /// </summary>
    [XmlArray("Values")]
    [XmlArrayItem("Val")]
    public override List<DeciPat> MeasuresValuesToShow => [U12, U23, U13];

    /// <summary>
    ///     Имена значений для сериализации
    /// </summary>
    [XmlArray("ValuesNames")]
    [XmlArrayItem("ValueName")]
    public override List<string> MeasuresNamesToShow =>
    [
        "U12", "U23", "U13"
    ];
}
