/*
 * Knob position codes, each a distinct value up to KNOB_ERROR at 0xFF, and a two-way choice
 * between Rbeep and RCont.
 */
namespace Telbetor.Devices.Products.Communication.FS;

public enum KnobPositionsEnum
{
    SHARED = 0x73,
    GLOBALS = 0x47,
    RE3PCLAMPS = 0x43,
    RE3P = 0x33,
    REIMPACT = 0x69,
    RE4P = 0x34,
    CURRENT = 0x49,
    DOUBLECLAMPS = 0x44,
    MENU = 0x4d,
    RE2P = 50, //0x32
    RESISTIVITY = 0x52,
    BATTERY_CHECK = 0x59,
    BATTERY_CHARGER = 0x42,
    LOW_BATTERY = 0x62,
    PCLINK = 0x2a,
    MEMORY = 0x6d,
    PINPORT = 0x70,
    RCONT = 0x72,
    PHASE = 0x50,
    UIPQSFCOSFI = 0x57,
    RISO = 0x53,
    VERSION = 0x56,
    INTEGRATOR = 0x63,
    IACGENERATOR = 0x7a,
    CALIBRATION = 0x4b,
    EXTERNAL_24BIT_ADC = 0x41,
    LOOP = 0x4c,
    RMSMULTI = 0x79,
    RCD_IA = 0x64,
    RCD_TA = 0x74,
    RCD_AUTO = 0x71,
    /// <summary>
    /// RCD_SHARED is written in decimal; 120 is 0x78, one below RMSMULTI at 0x79, and RE2P above it
    /// is likewise decimal 50, that is 0x32.
    /// </summary>
    RCD_SHARED = 120, 
    RBEEP = 0x45,
    PREMEASURES = 0x61,
    ZLPERCD = 0x5a,
    ZLPE = 0x65,
    ZLN_ZLL = 0x6c,
    BLUETOOTH = 0x77,
    TESTER = 0x40,
    POWER_MANAGEMENT = 0x4f,
    AUTOISO1000_ID = 0x31,
    SETTING_SET = 0x5e,
    KNOB_ERROR = 0xff,
}

public enum RBeepRContSettingEnum
{
    /// <summary>
    /// Rbeep is 0 and RCont is 1; IMeasures.MeasureRBeepRContResistance takes this enum as its
    /// setting.
    /// </summary>
    Rbeep,
    RCont
}
