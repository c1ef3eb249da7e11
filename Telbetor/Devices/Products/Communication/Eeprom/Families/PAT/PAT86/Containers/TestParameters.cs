using System;
using System.IO;
using System.Runtime.CompilerServices;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;

/// <summary>
/// A Flag wrapper whose operators combine raw values. Results built by | and &amp; use the default
/// name and mask.
/// </summary>
public class StatusFlag(ulong value, [CallerMemberName] string name = "", ulong? mask = null) : Flag<StatusFlag>(value, name, mask)
{
    // Define as override explicit cast operators for Flag<T> derived classes
    public static StatusFlag operator |(StatusFlag left, StatusFlag right) => new(left.Value | right.Value);

    /// <summary>
    /// Like |, the result keeps only the combined Value, not the operands' names or masks.
    /// </summary>
    public static StatusFlag operator &(StatusFlag left, StatusFlag right) => new(left.Value & right.Value);

    /// <summary>
    /// The implicit conversion lets a StatusFlag be used directly in ulong bit arithmetic.
    /// </summary>
    public static implicit operator ulong(StatusFlag flag) => flag.Value;

    /// <summary>
    /// The cast is explicit because any ulong becomes a flag, including bit patterns with no name.
    /// </summary>
    public static explicit operator StatusFlag(ulong value) => new(value);
}

/// 1.0.0
public class TestParameters : ICloneable
{
    /// <summary>
    /// Sum of the fields the Frame getter writes: 2 + 4 + 4 + 2 + 2 + 2 + 4 × 6 = 40. The byte[]
    /// constructor rejects any other length.
    /// </summary>
    public const int FrameLength = 40; //40 bytes

    /// <summary>
    /// Измеряемая величина
    /// </summary>
    public MeasureType MeasureType { get; set; }

    /// <summary>
    ///     Имя измерения.
    /// </summary>
    public string MeasureName => MeasureFlagsType.MeasureTypeText(FlagsType, MeasureType);

    /// <summary>
    ///     Флаги для промежуточного элемента ВЫПОЛНЯЕМЫЕ ВО ВСЕХ ИЗМЕРЕНИЯХ
    /// </summary>
    public ulong FlagsGlobal { get; set; }

    /// <summary>
    ///     Флаги для промежуточного элемента характерные для конкретного измерения
    /// </summary>
    public ulong FlagsType { get; set; }

    /// <summary>
    ///     0.1с Максимальное время проверки прибором ожидание готовности (разомкнуть/замкнуть) и ожидания совпадения
    /// показаний.
    /// </summary>
    public ushort TimeMax { get; set; }

    /// <summary>
    ///     0.1с Минимальное время проверки прибором ожидание готовности (разомкнуть/замкнуть) и ожидания совпадения показаний.
    /// </summary>
    public ushort TimeMin { get; set; }

    /// <summary>
    ///     0.1с Время необходимое для удержания измерения в пределах SetLed.
    /// </summary>
    public ushort TimeSetled { get; set; }
    
    /// <summary>
    ///     Максимальное значение измерения.
    /// </summary>
    public DeciPat LimitMax { get; set; }

    /// <summary>
    ///     Минимальное значение измерения.
    /// </summary>
    public DeciPat LimitMin { get; set; }

    /// <summary>
    ///     Максимальное значение для удержания измерения при SetLed.
    /// </summary>
    public DeciPat LimitSetledUp { get; set; }

    /// <summary>
    ///     Минимальное значение для удержания измерения при SetLed.
    /// </summary>
    public DeciPat LimitSetledDown { get; set; }
    /// <summary>
    /// These Parameter and Time2/Time3 fields are never written to Frame or read from it, so they
    /// are lost on a round trip through bytes.
    /// </summary>
    public DeciPat ParameterMax = new();
    public DeciPat ParameterMin = new();
    public DeciPat ParameterSetled = new();
    public ushort Time2Max;
    public ushort Time2Min;
    public ushort Time2Setled;
    public ushort Time3Max;
    public ushort Time3Min;
    public ushort Time3Setled;

    /// <summary>
    ///     Получить кадр состояния.
    /// Формат 40 байт на промежуточный элемент.
    /// |-2 MeasureType-|-4 FlagsGlobal-|- 4 FlagsType -|-2 TimeMax-|-2 TimeMin-|-2 TimeSetled-|- 24 Limits  -|
    /// |- (4 limit)- -|-Max-|-Min-|-SetledUp-|-SetledDown-|
    /// </summary>
    public byte[] Frame
    {
        // BinaryWriter writes little-endian. Each ulong flag word is cast to uint, so only its low
        // 32 bits reach the frame and any higher bits are dropped.
        get
        {
            var stream = new MemoryStream();
            var rb = new BinaryReader(stream);
            var wb = new BinaryWriter(stream);
            wb.Write((ushort)MeasureType); //2
            wb.Write((uint)FlagsGlobal);   //4
            wb.Write((uint)FlagsType);     //4
            wb.Write(TimeMax);             //2
            wb.Write(TimeMin);             //2
            wb.Write(TimeSetled);          //2
            // Each DeciPat frame is expected to be 6 bytes. A longer frame would push the total
            // past 40 and ReadBytes(40) would cut off the tail.
            wb.Write(LimitMax.Frame);      //6
            wb.Write(LimitMin.Frame);      //6
            wb.Write(LimitSetledUp.Frame); //6
            wb.Write(LimitSetledDown.Frame); //6
            // Rewind so the reader starts at the first written byte rather than at the end of the
            // stream.
            stream.Position = 0;
            return rb.ReadBytes(FrameLength);
        }
    }

    /// <summary>
    ///     Инициализация пакета, идущего через интерфейс.
    /// </summary>
    /// <param name="frame">Кадр с данными - 40 байт.</param>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public TestParameters(byte[] frame)
    {
        // An exact length is required, because the reads below consume exactly 40 bytes in the
        // order the Frame getter writes them.
        if (frame.Length != FrameLength)
        {
            throw new ArgumentOutOfRangeException();
        }

        var stream = new MemoryStream();
        var rb = new BinaryReader(stream);
        var wb = new BinaryWriter(stream);
        wb.Write(frame);
        stream.Position = 0;

        // The read order must mirror the Frame getter field for field, or every later value
        // shifts.
        MeasureType = (MeasureType)rb.ReadUInt16();
        FlagsGlobal = rb.ReadUInt32();
        FlagsType = rb.ReadUInt32();
        TimeMax = rb.ReadUInt16();
        TimeMin = rb.ReadUInt16();
        TimeSetled = rb.ReadUInt16();
        // Each limit occupies 6 bytes, matching the DeciPat frame size written by the getter.
        LimitMax = new(rb.ReadBytes(DeciPat.FrameLength));
        LimitMin = new(rb.ReadBytes(DeciPat.FrameLength));
        LimitSetledUp = new(rb.ReadBytes(DeciPat.FrameLength));
        LimitSetledDown = new(rb.ReadBytes(DeciPat.FrameLength));
    }

    /// <summary>
    ///     Инициализация пакета, идущего через интерфейс.
    /// </summary>
    public TestParameters()
    {
        // These defaults give an empty step: no measure type, all flags cleared, zero times and
        // zero limits.
        MeasureType = MeasureType.None;
        FlagsGlobal = 0x00000000;
        FlagsType = 0x00000000;
        TimeMax = 0;
        TimeMin = 0;
        TimeSetled = 0;
        LimitMax = new();
        LimitMin = new();
        LimitSetledUp = new();
        LimitSetledDown = new();
        
        ParameterMax = new();
        ParameterMin = new();
        ParameterSetled = new();
        Time2Max = 0;
        Time2Min = 0;
        Time2Setled = 0;
        Time3Max = 0;
        Time3Min = 0;
        Time3Setled = 0;
    }

    // Check Flag state methods
    /// <summary>
    ///     Check flag of measure state as bool meaning
    /// </summary>
    /// <param name="flag"></param>
    public bool Is(MeasureFlag flag) => MeasureFlag.Is(flag, FlagsType);

    /// <summary>
    /// Global flags are checked against FlagsGlobal, and type flags against FlagsType.
    /// </summary>
    public bool Is(GlobalFlag flag) => MeasureFlag.Is(flag, FlagsGlobal);

    /// <summary>
    ///     Задержки измерения тока утечки
    /// </summary>
    /// <returns></returns>
    public int ILeakDelay => MeasureFlagsType.GetILeakDelay(FlagsType);

    /// <summary>
    ///     Clone.
    /// </summary>
    /// <returns></returns>
    public object Clone() => MemberwiseClone() as TestParameters;

    /// <summary>
    ///     Установка напряжения.
    /// </summary>
    /// <param name="voltage"></param>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public void SetMainsVoltage(MainsVoltages voltage)
    {
        // Clear the whole mains-voltage field first, so only one voltage bit remains set after the
        // switch.
        FlagsGlobal &= ~(ulong)MeasureFlagsGlobal.MainsMask;
        switch (voltage)
        {
            case MainsVoltages.Un110V:
                FlagsGlobal |= (ulong)MeasureFlagsGlobal.Mains110V;
                break;
            case MainsVoltages.Un120V:
                FlagsGlobal |= (ulong)MeasureFlagsGlobal.Mains120V;
                break;
            case MainsVoltages.Un220V:
                FlagsGlobal |= (ulong)MeasureFlagsGlobal.Mains220V;
                break;
            case MainsVoltages.Un230V:
                FlagsGlobal |= (ulong)MeasureFlagsGlobal.Mains230V;
                break;
            case MainsVoltages.Un240V:
                FlagsGlobal |= (ulong)MeasureFlagsGlobal.Mains240V;
                break;
            // An unknown voltage throws after the mask has already been cleared, which leaves
            // FlagsGlobal with no voltage selected.
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    ///     Установка длины провода.
    /// </summary>
    /// <param name="wire"></param>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public void SetWireLength(WireLength wire)
    {
        // Clear every wire-length bit before setting one, so the lengths stay mutually exclusive.
        FlagsGlobal &= ~(ulong)MeasureFlagsGlobal.WireMask;
        switch (wire)
        {
            case WireLength.WireL1_2m:
                FlagsGlobal |= (ulong)MeasureFlagsGlobal.WireL1_2m;
                break;
            case WireLength.WireL5m:
                FlagsGlobal |= (ulong)MeasureFlagsGlobal.WireL5m;
                break;
            case WireLength.WireL10m:
                FlagsGlobal |= (ulong)MeasureFlagsGlobal.WireL10m;
                break;
            case WireLength.WireL20m:
                FlagsGlobal |= (ulong)MeasureFlagsGlobal.WireL20m;
                break;
            case WireLength.CableEvL2_2m:
                FlagsGlobal |= (ulong)MeasureFlagsGlobal.CableAev2_2m;
                break;
            case WireLength.SocketEv:
                FlagsGlobal |= (ulong)MeasureFlagsGlobal.SocketAev;
                break;
            // As with the mains voltage, an unknown value throws after the wire bits have been
            // cleared.
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    ///     Установка типа тестируемой сети
    /// </summary>
    /// <param name="mainsType"></param>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public void SetMainsType(MainsType mainsType)
    {
        // Clearing happens before the switch, so an unknown MainsType leaves the mains-type field
        // empty when the exception is thrown.
        FlagsGlobal &= ~(ulong)MeasureFlagsGlobal.MainsTypeMask;
        var maskType = (ulong)(mainsType switch
        {
            MainsType.IT => MeasureFlagsGlobal.MainsIt,
            MainsType.TN => MeasureFlagsGlobal.MainsTn,
            MainsType.TT => MeasureFlagsGlobal.MainsTt,
            _ => throw new ArgumentOutOfRangeException()
        });
        // Exactly one mains-type bit is set within the cleared mask.
        FlagsGlobal |= maskType;
    }

    /// <summary>
    ///     Расчёт Ik от Un (в противном случае - от падения напряжения).
    /// </summary>
    /// <param name="state"></param>
    public void SetIkCalculateUn(bool state) => setFlagsGlobal((ulong)MeasureFlagsGlobal.IkCalcUn, state);

    /// <summary>
    ///     Частота сети 60 Гц.
    /// </summary>
    /// <param name="state"></param>
    public void SetMainsFrequency60Hz(bool state) => setFlagsGlobal((ulong)MeasureFlagsGlobal.Freq60Hz, state);

    /// <summary>
    ///     Задержка для измерения тока утечки.
    /// </summary>
    /// <param name="delay"></param>
    public void SetIleakDelay(int delay)
    {
        // Clear all three leak-delay bits, then set whatever SetILeakDelay maps the delay to. This
        // keeps a previous delay from being OR-ed into the new one.
        setFlagsType((ulong)(MeasureFlagsType.IleakDelay1s | MeasureFlagsType.IleakDelay2s |
                             MeasureFlagsType.IleakDelay4s), false);
        setFlagsType(MeasureFlagsType.SetILeakDelay(delay), true);
    }

    /// <summary>
    ///     Ub < 25 для UOС и UHТ.
    /// </summary>
    /// <param name="uweldLimit"></param>
    public void SetUWeldLimit(UWeldLimits uweldLimit)
    {
        // Clear every U0 limit bit so that only the one chosen from UWeldLimitFlags stays set. If
        // the table has no entry for the key, the lookup throws after the bits have been cleared.
        setFlagsType((ulong)MeasureFlagsType.U0LimitAC68V48V, false);
        setFlagsType((ulong)MeasureFlagsType.U0LimitAC113V80V, false);
        setFlagsType((ulong)MeasureFlagsType.U0LimitAC141V100V, false);
        setFlagsType((ulong)MeasureFlagsType.U0LimitDC113V, false);
        setFlagsType((ulong)MeasureFlagsType.U0LimitDC141V, false);
        setFlagsType(MeasureFlagsType.UWeldLimitFlags[uweldLimit], true);
    }

    /// <summary>
    ///     Флаги типа измерения.
    /// </summary>
    /// <param name="flags"></param>
    /// <param name="state"></param>
    public void SetFlagsType(MeasureFlag flags, bool state) => setFlagsType((ulong)flags, state);

    /// <summary>
    ///     Флаги общих измерений.
    /// </summary>
    /// <param name="flags"></param>
    /// <param name="state"></param>
    public void SetFlagsGlobal(GlobalFlag flags, bool state) => setFlagsGlobal((ulong)flags, state);

    /// <summary>
    ///     Инверсия потенциалов в розетке
    /// </summary>
    /// <param name="state"></param>
    public void SetIecInvFail(bool state) =>
        setFlagsType((ulong)MeasureFlagsType.IecInvFail, state);

    /// <summary>
    ///     Фазовый угол 180 градусов (УЗО, инверсия фазы).
    /// </summary>
    /// <param name="state"></param>
    public void SetRcdPhase180(bool state) =>
        setFlagsType((ulong)MeasureFlagsType.RcdPhase180, state);

    /// <summary>
    ///     Измерение по встроенному программному сигналу.
    /// </summary>
    /// <param name="state"></param>
    public void SetHazard(bool state) => setFlagsGlobal((ulong)MeasureFlagsGlobal.HazardWaitUser, state);

    /// <summary>
    ///     Измерение по встроенному программному сигналу после подключения измерительных проводов.
    /// </summary>
    /// <param name="state"></param>
    public void SetHazardWaitConnectWires(bool state) =>
        setFlagsGlobal((ulong)MeasureFlagsGlobal.HazardWaitConnectWires, state);

    /// <summary>
    ///     Проверять обрывы в объекте (не только в монтажке).
    /// </summary>
    /// <param name="state"></param>
    public void SetCheckObject(bool state) => setFlagsGlobal((ulong)MeasureFlagsGlobal.CheckObject, state);

    /// <summary>
    ///     Игнорирование состояния и кэлибровки (текущая, первичная и вторичная). ВНИМАНИЕ! ДОЛЖЕН БЫТЬ В INI ФАЙЛЕ ТЕСТА.
    /// </summary>
    /// <param name="state"></param>
    public void SetForceReady(bool state) => setFlagsGlobal((ulong)MeasureFlagsGlobal.ForceReady, state);
    /// <summary>
    /// This sets only the WireL1_2m bit and does not clear the other wire bits. SetWireLength is
    /// the method that keeps the lengths exclusive.
    /// </summary>
    public void SetWire1_2m(bool state) => setFlagsGlobal((ulong)MeasureFlagsGlobal.WireL1_2m, state);
    public void SetLeakLNInvert(bool value) => setFlagsType((ulong)MeasureFlagsType.IleakLNInvert, value); // PAT86 only

    /// <summary>
    /// Sets or clears the given bits in FlagsGlobal and leaves all other bits unchanged.
    /// </summary>
    protected void setFlagsGlobal(ulong flag, bool state)
    {
        if (state)
        {
            FlagsGlobal |= flag;
        }
        else
        {
            FlagsGlobal &= ~flag;
        }
    }

    /// <summary>
    /// Same set-or-clear rule as setFlagsGlobal, applied to FlagsType.
    /// </summary>
    protected void setFlagsType(ulong flag, bool state)
    {
        if (state)
        {
            FlagsType |= flag;
        }
        else
        {
            FlagsType &= ~flag;
        }
    }

    /// <summary>
    /// Intended for logs and debugging. The Parameter and Time2/Time3 fields are not included.
    /// </summary>
    public override string ToString()
        =>
            $"{nameof(TestParameters)} {MeasureName} GLOBAL:[{MeasureFlagsGlobal.GlobalFlagsText(new GlobalFlag(FlagsGlobal))}] LIMIT:[ Min:{LimitMin} Max:{LimitMax}] TIME:[ Min:{TimeMin} Max:{TimeMax}] SETLED:[Time:{TimeSetled} LimitUp:{LimitSetledUp} LimitDown:{LimitSetledDown}]";
}
