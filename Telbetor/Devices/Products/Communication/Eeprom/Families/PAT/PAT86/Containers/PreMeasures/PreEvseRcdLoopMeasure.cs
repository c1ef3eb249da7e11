/*
 * Wraps a pre-measurement frame and exposes its first three decoded values as named voltages for
 * display and XML serialization. The value list and the name list are rebuilt on each read and
 * pair by position, so entry i of one labels entry i of the other.
 */
using System.Diagnostics;
using System.Xml.Serialization;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures;

[Serializable]
[DebuggerDisplay("{ToString()}")]
public class PreEvseRcdLoopMeasure : PreMeasurePrototype
{
    public PreEvseRcdLoopMeasure(byte[] frame) : base(frame)
    {
    }

    public PreEvseRcdLoopMeasure(MeasureType measureType, ulong flagsGlobal, ulong flagsType, uint results)
        : base(measureType, flagsGlobal, flagsType, results)
    {
    }

    /// <summary>
    /// Indices 0 to 2 exist for both frame lengths the base accepts: a 32-byte frame yields three
    /// values and a 44-byte frame yields five.
    /// </summary>
    public DeciPat U => Values[0];
    public DeciPat ULxPe => Values[1];
    public DeciPat UNPe => Values[2];


    /// <summary>
    ///     Измеренные значения, сериализуемые для вывода на экран
    /// </summary>
    [XmlArray("Values")]
    [XmlArrayItem("Val")]
    public override List<DeciPat> MeasuresValuesToShow =>
    [
        U, ULxPe, UNPe
    ];

    /// <summary>
    ///     Имена значений для сериализации
    /// </summary>
    [XmlArray("ValuesNames")]
    [XmlArrayItem("ValueName")]
    public override List<string> MeasuresNamesToShow =>
    [
        "U(Lx-Ly/N)", "U(Lx-Pe)", "U(NPe)"
    ];
}
