/*
 * The stop-key state is read through one property and reset by a separate clear call.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix;

public interface IStopButtonMode
{
    bool IsStopKeyPressed { get; }
    void ClearStopKeyState();
}
