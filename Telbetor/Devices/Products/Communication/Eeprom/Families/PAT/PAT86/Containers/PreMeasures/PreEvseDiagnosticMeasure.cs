using System.Diagnostics;
using System.Xml.Serialization;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures;

/// <summary>
/// The EVSE fields are settable and start empty. They are not decoded from the frame, so callers
/// must fill them in.
/// </summary>
[Serializable]
[DebuggerDisplay("{ToString()}")]
public class PreEvseDiagnosticMeasure(byte[] frame) : PreMeasurePrototype(frame)
{
    public DeciPat CpPlus
    {
        get; set;

    } = new();
    public DeciPat CpMinus
    {
        get;
        set;
    } = new();
    public DeciPat Duty
    {
        get;
        set;
    } = new();
    public DeciPat FEvse
    {
        get;
        set;
    } = new();
    public DeciPat IEvse
    {
        get;
        set;
    } = new();
    /// <summary>
    /// CpState stays UNDEFINED until a caller assigns it.
    /// </summary>
    public CpStateOptions CpState
    {
        get;
        set;
    } = CpStateOptions.UNDEFINED;
    /// <summary>
    /// CurveCpX and CurveCpY are paired point lists and are expected to have equal lengths.
    /// </summary>
    public List<float> CurveCpX
    {
        get;
        set;
    } = [];
    public List<float> CurveCpY
    {
        get;
        set;
    } = [];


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
    public override List<DeciPat> MeasuresValuesToShow => [UL1N, UL2N, UL3N, NPe, Frequency, CpPlus, CpMinus, Duty, FEvse, IEvse];

    /// <summary>
    ///     Имена значений для сериализации
    /// </summary>
    [XmlArray("ValuesNames")]
    [XmlArrayItem("ValueName")]
    public override List<string> MeasuresNamesToShow =>
    [
        "UL1N", "UL2N", "UL3N", "NPe", "f", "CpPlus", "CpMinus", "Duty", "FEvse", "IEvse"
    ];
}
