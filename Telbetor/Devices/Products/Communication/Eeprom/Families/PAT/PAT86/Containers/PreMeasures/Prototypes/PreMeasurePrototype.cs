using System.Diagnostics;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using System.Linq;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures.Prototypes;

/// <summary>
///     Предварительные измерения.
/// </summary>
[Serializable]
[DebuggerDisplay("{ToString()}")]
public abstract class PreMeasurePrototype
{
    /// <summary>
    ///     Длина фрейма версии 2 (количество байт).
    /// </summary>
    public const int FrameLengthV2 = 32;

    /// <summary>
    ///     Длина фрейма версии 3 (количество байт).
    /// </summary>
    public const int FrameLengthV3 = 44;

    /// <summary>
    ///     Количество значений измерениях в фрейме версии 2.
    /// </summary>
    public const int ValuesCountV2 = 3;

    /// <summary>
    ///     Количество зачений измерениях в фрейме версии 3.
    /// </summary>
    public const int ValuesCountV3 = 5;

    /// <summary>
    ///     Измерения, которые нужно отображать
    /// </summary>
    /// <returns></returns>
    public abstract List<DeciPat> MeasuresValuesToShow { get; }

    /// <summary>
    ///     Имена значений для сериализации
    /// </summary>
    public abstract List<string> MeasuresNamesToShow { get; }

    #region Конструкторы и инициализация.

    /// <summary>
    ///     Запись контейнера происходит в конструкторе.
    /// </summary>
    /// <param name="frame">Кадр с данными с интерфейса USB.</param>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    /// 1.0.0
    public PreMeasurePrototype(byte[] frame)
    {
        // A null or empty frame gives an empty record. Frame and Values stay null, so derived
        // value getters throw.
        if (frame == null || frame.Length == 0)
        {
            MeasureType = MeasureType.None;
            FlagsGlobal = 0x00000000;
            FlagsType = 0x00000000;
            Results = 0x00000000;
            return;
        }

        // Length check
        bool v2frame = frame.Length == FrameLengthV2;
        // Header: 2 + 4 + 4 + 4 = 14 bytes. The v2 layout is 14 + 3 × 6 = 32 and the v3 layout is
        // 14 + 5 × 6 = 44.
        bool v3frame = frame.Length == FrameLengthV3;

        // Any other length is rejected. The second clause can never be true, because the two
        // lengths differ.
        if ((!v2frame && !v3frame) || (v2frame && v3frame))
        {
            throw new ArgumentOutOfRangeException();
        }

        var valuesCount = v2frame ? ValuesCountV2 : ValuesCountV3;
        // The caller's array is stored by reference, not copied.
        Frame = frame;
        var stream = new MemoryStream();
        var rb = new BinaryReader(stream);
        var wb = new BinaryWriter(stream);
        wb.Write(frame);
        stream.Position = 0;
        // Little-endian fields are read in this order: type, global flags, type flags, results,
        // then the 6-byte values.
        MeasureType = (MeasureType)rb.ReadUInt16();
        FlagsGlobal = rb.ReadUInt32();
        FlagsType = rb.ReadUInt32();
        Results = rb.ReadUInt32();
        Values = new DeciPat[valuesCount];
        for (var i = 0; i < valuesCount; i++)
        {
            Values[i] = new(rb.ReadBytes(DeciPat.FrameLength));
        }
    }

    /// <summary>
    /// Конструктор измерений, меняющихся по ходу теста. Создаёт из переданных параметров соответствующий тестовый фрейм.
    /// </summary>
    /// <param name="measureType">Тип измерения.</param>
    /// <param name="flagsGlobal">Глобальные флаги: подключение проводов, напряжение, тип сети, рабочая частота, и т. д.</param>
    /// <param name="flagsType">Типоспецифичные флаги.</param>
    /// <param name="results">Флаги результата измерения.</param>
    /// 1.0.0
    public PreMeasurePrototype(MeasureType measureType, ulong flagsGlobal, ulong flagsType, uint results)
    {
        // No Frame or Values are created here, so Frame is null and the Values getters throw.
        MeasureType = measureType;
        FlagsGlobal = flagsGlobal;
        FlagsType = flagsType;
        Results = results;
    }

    #endregion

    /// <summary>
    ///     Измеряемая величина
    /// </summary>
    public MeasureType MeasureType { get; protected set; }

    /// <summary>
    ///     Имя измерения
    /// </summary>
    public string MeasureName => MeasureFlagsType.MeasureTypeText(FlagsType, MeasureType);

    /// <summary>
    ///     Значения, измеренные в ходе теста. В случае одного значения, используется первый элемент массива.
    /// </summary>
    protected DeciPat[] Values { get; private set; }

    // Check Flag states methods
    public bool Is(MeasureFlag flag) => MeasureFlag.Is(flag, FlagsType);

    // Часто превью тестов идут без указания глобальных флагов. Сложите их, если необходимо.
    public bool Is(GlobalFlag flag) => MeasureFlag.Is(flag, FlagsGlobal);
    /// <summary>
    /// Result flags are tested against the 32-bit Results word.
    /// </summary>
    public bool Is(ResultFlag flag) => MeasureFlag.Is(flag, Results);


    /// <summary>
    ///     Фрейм тестового элемента (для ПК), который был получен с прибора.
    /// </summary>
    public byte[] Frame { get; protected set; }

    /// <summary>
    ///     Глобальные флаги: подключение проводов, напряжение, тип сети, рабочая частота, и т. д.
    /// </summary>
    public ulong FlagsGlobal { get; protected set; }

    /// <summary>
    ///     Типоспецифичные флаги (компенсация R, задержки и т. п.).
    /// </summary>
    public ulong FlagsType { get; set; }

    /// <summary>
    ///     Флаги результата измерения (исправность состояния прибора, соответствие напряжения и т. п.)
    /// </summary>
    public uint Results { get; protected set; }

    /// <summary>
    /// Отдаёт готовый string с данными о тесте: тип измерения: измеренные значения.
    /// Формат:
    /// Measure:[..] Results:[..] Global:[..] Flags:[..] Show:[..] Momentary:[..]
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        // Each part is rendered to text separately before the parts are joined.
        var results = ResultsFlags.ResultsText(Results);
        var global = MeasureFlagsGlobal.GlobalFlagsText(new GlobalFlag(FlagsGlobal));
        var measureType = MeasureFlagsType.MeasureTypeText(FlagsType, MeasureType);

        // Any() guards Aggregate, which throws on an empty sequence, as in NonePreMeasure.
        var namesToShow = MeasuresNamesToShow.Any()
            ? MeasuresNamesToShow.Aggregate((x, y) => x + " " + y)
            : "";
        var valuesToShow = MeasuresValuesToShow.Any()
            ? MeasuresValuesToShow.Select(x => x.ToString()).Aggregate((x, y) => x + " " + y)
            : "";

        return
            $"Measure:[{MeasureName}] Results:[{results}] Global:[{global}] Flags:[{measureType}] Show:[{namesToShow}] Momentary:[{valuesToShow}]";
    }
}
