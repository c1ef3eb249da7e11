namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2501;

/// <summary>
/// ID функций для работы с регистрами LM3534
/// </summary>
public interface ISetLedState
{
    /// <summary>
    ///     дуты параметр = enm_led_setting_2 (mic_2501_uart_basis5.h)
    /// </summary>
    /// <param name="stateLed">Состояние светодиода</param>
    /// <param name="stateBacklight">Состояние подсветки экрана</param>
    void SetLedState(byte stateLed, bool stateBacklight);
}
