namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKN720.Enums;

public enum ChannelAdcEnum : byte
{
    
    /// <summary>
    /// Channels run from 0 to 5 with no gaps, so the value can be used directly as a byte channel
    /// index.
    /// </summary>
    ADC_V_MAINS = 0,    // МС220, pin26
    ADC_T_FUSE = 1,     // МС220, pin28
    ADC_V_BOOST = 2,    // МС220, pin27
    ADC_I_CURRENT_SOURCE = 3, // МС220, pin81
    ADC_V_BAT = 4,      // МС220, pin80
    ADC_KEYB = 5        // МС220
}
