using Telbetor.Devices.Specialized.Testers.TesterPx.Enums;
using Telbetor.Utilities;

namespace Telbetor.Devices.Specialized.Testers.TesterPx;

/// <summary>
/// Контейнер с методами тестера для управления клавиатурой
/// </summary>
public static class KeyboardHelper
{
    /// <summary>
    /// Время короткого нажатия кнопки. ms
    /// </summary>
    public static ushort TimeShortPressMs => 100;
    /// <summary>
    /// Время длинного нажатия кнопки. ms
    /// </summary>
    public static ushort TimeLongPressMs => 3000;
    /// <summary>
    /// Соответствие клавиш и реле на панели тестера
    /// </summary>
    public static Dictionary<Keys, Ports> Key => new Dictionary<Keys, Ports>()
    {
        {Keys.RCD_Test_L1, Ports.S1},
        {Keys.RCD_Test_L2, Ports.S2},
        {Keys.Function, Ports.S3},
        {Keys.Hold, Ports.S4},
    };

    /// <summary>
    /// Задержки до сброса разных видов нажатий клавиш. ms
    /// </summary>
    public static Dictionary<KeyAction, ushort> WaitMs => new Dictionary<KeyAction, ushort>()
    {
        {KeyAction.ShortPress, TimeShortPressMs },
        {KeyAction.LongPress, TimeLongPressMs },
    };

    /// <summary>
    /// Все существующие клавиши
    /// </summary>
    public static List<Keys> AllKeys => Key.Keys.ToList();

    /// <summary>
    /// Все существующие выходы реле клавиатуры
    /// </summary>
    public static List<Ports> AllPorts => Key.Values.ToList();

    /// <summary>
    /// Получить коды портов реле клавиатуры для указанных клавиш
    /// </summary>
    /// <param name="keys">Клавиши</param>
    /// <returns>Порты</returns>
    public static List<Ports> Convert(List<Keys> keys)
    {
        // The output keeps the input order and any duplicates. A key missing from Key throws
        // KeyNotFoundException, and a null list throws.
        return keys.Select(x => Key[x]).ToList();
    }
}
