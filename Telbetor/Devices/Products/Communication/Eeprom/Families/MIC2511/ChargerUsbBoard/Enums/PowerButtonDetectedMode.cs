/*
 * Power button event codes, with 0 meaning not pressed. Codes 1 to 3 distinguish press kinds; 4
 * and 5 name system and mains switch events.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard.Enums;

public enum PowerButtonDetectedMode
{
    NotPressed = 0,
    NormalPressedPowerOnPowerOFF = 1,  
    ShortPressedNoPowerAction = 2,     
    LongPressedPowerCut = 3,           
    PowerOffEventFromSystem = 4,
    MainsSwitchPressedOnPowerOff = 5
}
