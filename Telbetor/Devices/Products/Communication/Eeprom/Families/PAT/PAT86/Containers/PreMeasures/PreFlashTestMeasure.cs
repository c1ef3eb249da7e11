/*
 * Holds a flash-test pre-measurement whose single displayed value is a voltage, listed under the
 * name U.
 */
using System.Diagnostics;
using System.Xml.Serialization;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures;

[Serializable]
[DebuggerDisplay("{ToString()}")]
public class PreFlashTestMeasure : PreMeasurePrototype
{
    /// <summary>
    ///     Напряжение в кВ
    /// </summary>
    public DeciPat U { get; set; } = new();

    /// <summary>
    /// Assigns the first decoded value to U once, at construction, so U then keeps whatever was
    /// last assigned instead of reading Values on each access.
    /// </summary>
    public PreFlashTestMeasure(byte[] frame) : base(frame)
    {
        U = Values[0];
    }

    /// <summary>
    /// Builds from explicit type, flag and result words without a frame, so U keeps its default new
    /// DeciPat.
    /// </summary>
    public PreFlashTestMeasure(MeasureType measureType, ulong flagsGlobal, ulong flagsType, uint results)
        : base(measureType, flagsGlobal, flagsType, results)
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
