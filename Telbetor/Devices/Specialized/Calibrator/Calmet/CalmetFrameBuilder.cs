using Telbetor.Devices.Communication;
using System.Globalization;
using System.Text;

namespace Telbetor.Devices.Specialized.Calibrator.Calmet;

/// <summary>
/// Реализляет модель построения данных для связи с устройством.
/// </summary>
public class CalmetFrameBuilder : DeviceCommunicationFrameBuilder
{
    /// <summary>
    /// Создает данные по построению пакета задания значения напряжения постоянного тока для CALMET.
    /// </summary>
    /// <param name="scope">Диаппазон</param>
    /// <param name="voltage">Значеиние напряжения.</param>
    /// <returns>Возвращает сфоормированные данные.</returns>
    internal byte[] CreateSetDCVoltageFrame(ushort scope, double voltage)
    {
        // The empty seed is only a starting point for the concatenation and adds no bytes.
        var frameBytes = Array.Empty<byte>();

        // The parts are concatenated in list order, so the frequency selector goes before the
        // range and the range before the value.
        var framesData = new List<byte[]>()
        {
            CreateSetFrequencyPartFrame(CalibratorFrequency.None),
            CreateSetVoltageScopePartFrame(scope),
            CreateSetVoltagePartFrame(voltage)
        };

        frameBytes = frameBytes.Concat(framesData.SelectMany(x => x)).ToArray();

        // The result is 0x02, then the concatenated parts, then 0x03; for example range 2 and 10 V
        // gives 0x02 "F0" "Z2" "N10" 0x03.
        return CreateCompleteFrame(ref frameBytes);
    }

    /// <summary>
    /// Создает данные по построению пакета задания значения напряжения переменного тока для CALMET.
    /// </summary>
    /// <param name="scope">Диапазон.</param>
    /// <param name="voltage">Значеиние напряжения.</param>
    /// <param name="frequency">Заданная частота, отличная от стандартных.</param>
    /// <returns>Возвращает сфоормированные данные.</returns>
    internal byte[] CreateSetACVoltageFrame(ushort scope, double voltage, double frequency)
    {
        var frameBytes = Array.Empty<byte>();

        // The SetByUser selector is placed before the numeric frequency part, so the user
        // frequency follows the mode switch within the same frame.
        var framesData = new List<byte[]>()
        {
            CreateSetFrequencyPartFrame(CalibratorFrequency.SetByUser),
            CreateSetFrequencyPartFrame(frequency),
            CreateSetVoltageScopePartFrame(scope),
            CreateSetVoltagePartFrame(voltage)
        };

        frameBytes = frameBytes.Concat(framesData.SelectMany(x => x)).ToArray();

        return CreateCompleteFrame(ref frameBytes);
    }

    /// <summary>
    /// Создает данные по построению пакета задания значения напряжения переменного тока для CALMET.
    /// </summary>
    /// <param name="scope">Диапазон.</param>
    /// <param name="voltage">Значеиние напряжения.</param>
    /// <param name="frequency">Код частоты переменного тока.</param>
    /// <returns>Возвращает сформированные данные.</returns>
    internal byte[] CreateSetACVoltageFrame(ushort scope, double voltage, CalibratorFrequency frequency)
    {
        var frameBytes = Array.Empty<byte>();

        // The frequency code is checked to lie in 0..4 before any other part is built, so a bad
        // code throws before the range or value is checked.
        var framesData = new List<byte[]>()
        {
            CreateSetFrequencyPartFrame(frequency),
            CreateSetVoltageScopePartFrame(scope),
            CreateSetVoltagePartFrame(voltage)
        };

        frameBytes = frameBytes.Concat(framesData.SelectMany(x => x)).ToArray();

        return CreateCompleteFrame(ref frameBytes);
    }

    /// <summary>
    /// Создает данные по построению пакета задания значения силы переменного тока для CALMET.
    /// </summary>
    /// <param name="scope">Диапазон.</param>
    /// <param name="current">Значеиние силы тока.</param>
    /// <param name="frequency">Код частоты переменного тока.</param>
    /// <returns>Возвращает сфоормированные данные.</returns>
    internal byte[] CreateSetACCurrentFrame(ushort scope, double current, CalibratorFrequency frequency)
    {
        var frameBytes = Array.Empty<byte>();

        // The current range must be 5..9; a voltage range such as 2 throws here even though both
        // ranges use the same 'Z' prefix.
        var framesData = new List<byte[]>()
        {
            CreateSetFrequencyPartFrame(frequency),
            CreateSetCurrentScopePartFrame(scope),
            CreateSetCurrentPartFrame(current)
        };

        frameBytes = frameBytes.Concat(framesData.SelectMany(x => x)).ToArray();

        return CreateCompleteFrame(ref frameBytes);
    }

    /// <summary>
    /// Создает данные по построению пакета задания значения силы переменного тока для CALMET.
    /// </summary>
    /// <param name="scope">Диапазон.</param>
    /// <param name="current">Значеиние силы тока.</param>
    /// <param name="frequency">Заданная пользоватлем частота.</param>
    /// <returns>Возвращает сфоормированные данные.</returns>
    internal byte[] CreateSetACCurrentFrame(ushort scope, double current, double frequency)
    {
        var frameBytes = Array.Empty<byte>();

        // As in the voltage overload, the SetByUser selector goes before the numeric
        // frequency part.
        var framesData = new List<byte[]>()
        {
            CreateSetFrequencyPartFrame(CalibratorFrequency.SetByUser),
            CreateSetFrequencyPartFrame(frequency),
            CreateSetCurrentScopePartFrame(scope),
            CreateSetCurrentPartFrame(current)
        };

        frameBytes = frameBytes.Concat(framesData.SelectMany(x => x)).ToArray();

        return CreateCompleteFrame(ref frameBytes);
    }

    /// <summary>
    /// Создает данные по построению пакета задания значения напряжения для CALMET.
    /// </summary>
    /// <param name="voltage">Значеиние напряжения.</param>
    /// <returns>Возвращает сфоормированные данные.</returns>
    internal byte[] CreateSetVoltageFrame(double voltage)
    {
        var frameBytes = CreateSetVoltagePartFrame(voltage);

        return CreateCompleteFrame(ref frameBytes);
    }

    /// <summary>
    /// Создает данные по построению пакета задания значения напряжения для CALMET.
    /// </summary>
    /// <param name="voltage">Значеиние напряжения.</param>
    /// <returns>Возвращает сфоормированные данные.</returns>
    private byte[] CreateSetVoltagePartFrame(double voltage)
    {
        var frameBytes = Array.Empty<byte>();

        // Values outside 0..1100 or NaN throw before any bytes are built; infinities also fail
        // this check because they compare outside the bounds.
        if (double.IsNaN(voltage) || voltage < 0 || voltage > 1100)
        {
            throw new ArgumentOutOfRangeException("Calmet: voltage");
        }

        // G6 keeps at most six significant digits, so 123.4567 is sent as "123.457" and 1E-07 as
        // "1E-07"; InvariantCulture already gives a dot, and the Replace covers a comma
        // regardless.
        var voltageStr = voltage.ToString("G6", CultureInfo.InvariantCulture).Replace(',', '.');

        int length = voltageStr.Length;

        // One prefix byte 'N' (0x4e) plus one ASCII byte per character; for "10.5" this is five
        // bytes.
        frameBytes = new byte[1 + length];

        frameBytes[0] = 0x4e;

        Array.Copy(ASCIIEncoding.ASCII.GetBytes(voltageStr), 0, frameBytes, 1, length);

        return frameBytes;
    }

    /// <summary>
    /// Создает данные по построению пакета задания значения силы тока для CALMET.
    /// </summary>
    /// <param name="current">Значеиние силы тока.</param>
    /// <returns>Возвращает сфоормированные данные.</returns>
    internal byte[] CreateSetCurrentFrame(double current)
    {
        var frameBytes = CreateSetCurrentPartFrame(current);

        return CreateCompleteFrame(ref frameBytes);
    }

    /// <summary>
    /// Создает данные по построению пакета задания значения силы тока для CALMET.
    /// </summary>
    /// <param name="current">Значеиние силы тока.</param>
    /// <returns>Возвращает сфоормированные данные.</returns>
    private byte[] CreateSetCurrentPartFrame(double current)
    {
        var frameBytes = Array.Empty<byte>();

        // No range check is made here, so NaN, negative and infinite currents are formatted as
        // they come.
        var currentStr = current.ToString("G6", CultureInfo.InvariantCulture).Replace(',', '.');

        int length = currentStr.Length;

        frameBytes = new byte[1 + length];

        // Current values use the same 'N' prefix as voltage; which quantity is set depends on the
        // range part sent with them.
        frameBytes[0] = 0x4e;

        Array.Copy(ASCIIEncoding.ASCII.GetBytes(currentStr), 0, frameBytes, 1, length);

        return frameBytes;
    }

    /// <summary>
    /// Создает данные по построению пакета выбора диаппазона для CALMET.
    /// </summary>
    /// <param name="voltageScope">Диаппазон.</param>
    /// <returns>Возвращает сфоормированные данные.</returns>
    internal byte[] CreateSetVoltageScopeFrame(ushort voltageScope)
    {
        var frameBytes = CreateSetVoltageScopePartFrame(voltageScope);

        return CreateCompleteFrame(ref frameBytes);
    }

    /// <summary>
    /// Создает данные по построению пакета выбора диаппазона для CALMET.
    /// </summary>
    /// <param name="voltageScope">Диаппазон.</param>
    /// <returns>Возвращает сфоормированные данные.</returns>
    private byte[] CreateSetVoltageScopePartFrame(ushort voltageScope)
    {
        // A ushort is never below zero, so only the upper bound 4 can fail; ranges 0..4 are single
        // digits and each frame is two bytes.
        if (voltageScope < 0 || voltageScope > 4)
        {
            throw new ArgumentOutOfRangeException("Calmet: voltageScope");
        }

        // The prefix 'Z' (0x5a) is followed by the decimal digits of the range.
        var frameBytes = new byte[1 + voltageScope.ToString(CultureInfo.InvariantCulture).Length];

        frameBytes[0] = 0x5a;

        Array.Copy(ASCIIEncoding.ASCII.GetBytes(voltageScope.ToString(CultureInfo.InvariantCulture)), 0, frameBytes, 1, voltageScope.ToString(CultureInfo.InvariantCulture).Length);

        return frameBytes;
    }

    /// <summary>
    /// Создает данные по построению пакета выбора диаппазона для CALMET.
    /// </summary>
    /// <param name="currentScope">Диаппазон.</param>
    /// <returns>Возвращает сфоормированные данные.</returns>
    internal byte[] CreateSetCurrentScopeFrame(ushort currentScope)
    {
        var frameBytes = CreateSetCurrentScopePartFrame(currentScope);

        return CreateCompleteFrame(ref frameBytes);
    }

    /// <summary>
    /// Создает данные по построению пакета выбора диаппазона для CALMET.
    /// </summary>
    /// <param name="currentScope">Диаппазон.</param>
    /// <returns>Возвращает сфоормированные данные.</returns>
    private byte[] CreateSetCurrentScopePartFrame(ushort currentScope)
    {
        // Current ranges are 5..9, also single digits, which keeps them apart from voltage ranges
        // 0..4.
        if (currentScope < 5 || currentScope > 9)
        {
            throw new ArgumentOutOfRangeException("Calmet: currentScope");
        }

        var frameBytes = new byte[1 + currentScope.ToString(CultureInfo.InvariantCulture).Length];

        frameBytes[0] = 0x5a;

        Array.Copy(ASCIIEncoding.ASCII.GetBytes(currentScope.ToString(CultureInfo.InvariantCulture)), 0, frameBytes, 1, currentScope.ToString(CultureInfo.InvariantCulture).Length);

        return frameBytes;
    }

    /// <summary>
    /// Создает данные по построению пакета выбора частоты для CALMET.
    /// </summary>
    /// <param name="frequencyCode">Названия диаппазонов калибраторов.</param>
    /// <returns>Возвращает сфоормированные данные.</returns>
    internal byte[] CreateSetFrequencyFrame(CalibratorFrequency frequencyCode)
    {
        var frameBytes = CreateSetFrequencyPartFrame(frequencyCode);

        return CreateCompleteFrame(ref frameBytes);
    }

    /// <summary>
    /// Создает данные по построению пакета выбора частоты для CALMET.
    /// </summary>
    /// <param name="frequencyCode">Код частоты переменного тока.</param>
    /// <returns>Возвращает сфоормированные данные.</returns>
    private byte[] CreateSetFrequencyPartFrame(CalibratorFrequency frequencyCode)
    {
        // The enum is cast to its numeric code, which becomes the digit after the 'F' (0x46)
        // prefix; codes above 4 throw.
        ushort frequency = (ushort)frequencyCode;

        if (frequency < 0 || frequency > 4)
        {
            throw new ArgumentOutOfRangeException("Calmet: frequencyCode");
        }

        var frameBytes = new byte[1 + frequency.ToString(CultureInfo.InvariantCulture).Length];

        frameBytes[0] = 0x46;

        Array.Copy(ASCIIEncoding.ASCII.GetBytes(frequency.ToString(CultureInfo.InvariantCulture)), 0, frameBytes, 1, frequency.ToString(CultureInfo.InvariantCulture).Length);

        return frameBytes;
    }

    /// <summary>
    /// Создает данные по построению пакета выбора частоты для CALMET.
    /// </summary>
    /// <param name="frequency">Значеиние частоты</param>
    /// <returns>Возвращает сфоормированные данные.</returns>
    internal byte[] CreateSetFrequencyFrame(double frequency)
    {
        var frameBytes = CreateSetFrequencyPartFrame(frequency);

        return CreateCompleteFrame(ref frameBytes);
    }

    /// <summary>
    /// Создает данные по построению пакета выбора частоты для CALMET.
    /// </summary>
    /// <param name="frequency">Значеиние частоты</param>
    /// <returns>Возвращает сфоормированные данные.</returns>
    private byte[] CreateSetFrequencyPartFrame(double frequency)
    {
        // Only 45..2000 and non-NaN are accepted.
        if (double.IsNaN(frequency) || frequency < 45 || frequency > 2000)
        {
            throw new ArgumentOutOfRangeException("Calmet: frequency");
        }

        // G4 keeps four significant digits, so 1234.5 becomes "1235" and 50 becomes "50"; the part
        // is prefixed with 'V' (0x56).
        var frequencyStr = frequency.ToString("G4", CultureInfo.InvariantCulture).Replace(',', '.');

        int length = frequencyStr.Length;

        var frameBytes = new byte[1 + length];

        frameBytes[0] = 0x56;

        Array.Copy(ASCIIEncoding.ASCII.GetBytes(frequencyStr), 0, frameBytes, 1, length);

        return frameBytes;
    }

    /// <summary>
    /// Создает данные по построению пакета сброса CALMET в начальное положение.
    /// </summary>
    /// <returns>Возвращает сфоормированные данные.</returns>
    internal byte[] CreateSetInitialSettingFrame()
    {
        return CreateCharFrame('C');
    }

    /// <summary>
    /// Создает данные по построению пакета устнановки режима "Операции" для CALMET.
    /// </summary>
    /// <returns>Возвращает сфоормированные данные.</returns>
    internal byte[] CreateSetOperateFrame()
    {
        return CreateCharFrame('O');
    }

    /// <summary>
    /// Создает данные по построению пакета устнановки режима "Готовности" для CALMET.
    /// </summary>
    /// <returns>Возвращает сфоормированные данные.</returns>
    internal byte[] CreateSetStandbyFrame()
    {
        return CreateCharFrame('S');
    }

    /// <summary>
    /// Создает данные по построению пакета удаления кода ошибки CALMET.
    /// </summary>
    /// <returns>Возвращает сфоормированные данные.</returns>
    internal byte[] CreateClearErrorFrame()
    {
        return CreateCharFrame('K');
    }

    /// <summary>
    /// Создает данные по построению пакета запроса серийного номера CALMET.
    /// </summary>
    /// <returns>Возвращает сфоормированные данные.</returns>
    internal byte[] CreateGetSerialNumberFrame()
    {
        return CreateCharFrame('Q');
    }

    /// <summary>
    /// Создает данные по построению пакета для Calmet.
    /// </summary>
    /// <param name="frameData">Данные пакета</param>
    /// <returns>Возвращает сфоормированные данные.</returns>
    private byte[] CreateCompleteFrame(ref byte[] frameData)
    {
        // Two extra bytes hold the 0x02 start marker and the 0x03 end marker around the payload.
        var initialFrameBytes = new byte[frameData.Length + 2];

        initialFrameBytes[0] = 0x2;

        Array.Copy(frameData, 0, initialFrameBytes, 1, frameData.Length);

        initialFrameBytes[initialFrameBytes.Length - 1] = 0x3;

        return initialFrameBytes;
    }

    /// <summary>
    /// Создает данные по построению пакета к Calmet.
    /// </summary>
    /// <param name="frameChar">Данные пакета</param>
    /// <returns>Возвращает сфоормированные данные.</returns>
    private byte[] CreateCharFrame(char frameChar)
    {
        // A single ASCII command byte is wrapped, giving a three-byte frame such as 0x02 'Q' 0x03.
        var frameBytes = Encoding.ASCII.GetBytes(frameChar.ToString());

        return CreateCompleteFrame(ref frameBytes);
    }
}
