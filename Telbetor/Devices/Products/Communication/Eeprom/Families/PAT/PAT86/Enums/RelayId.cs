namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

/// <summary>
/// Enumeration specifying relay IDs for the PAT85 and PAT86 products
/// </summary>
public enum RelayId : byte
{
    /// <summary>
    /// The enum is backed by a byte, so each ID goes to the device as a single byte. The IDs are
    /// contiguous from 0x00 to 0x1e, and REL_K_5 has no entry.
    /// </summary>
    REL_K_1 = 0x00,         // RDC-DC
    REL_K_2 = 0x01,         // Riso(-) 
    REL_K_3 = 0x02,         // RL1-ISO
    REL_K_4 = 0x03,         // Riso(+) 
    REL_K_6 = 0x04,         // WELD
    REL_K_IEC = 0x05,       // В цепи  IIEC
    REL_K_IECLN = 0x06,     // В цепи IECLN 
    REL_K_IL = 0x07,        // В цепи IL
    REL_K_ILS = 0x08,       // В цепи ILS 
    REL_K_ISO = 0x09,       // В цепи ISO 
    REL_K_IT = 0x0A,        // В цепи IT
    REL_K_LNPE = 0x0B,      // К- перемычке L-PE
    REL_K_RCD = 0x0C,       // UAUX-MAINS(перемычка RCD)
    REL_K_RPE200m = 0x0D,   // UAUX-RPE200(Перемычка V260)
    REL_K_RPE25A = 0x0E,    // UAUX-RPE25A 
    REL_K_RPEB = 0x0F,      // Ub 
    REL_K_RPEI = 0x10,      // К цепи RPEI 
    REL_K_UW = 0x11,        // К цепи UW 
    REL_K_WISO = 0x12,      // К цепи WISO
    REL_K_L = 0x13,         // К цепи L 
    REL_K_PE = 0x14,        // К цепи PE
    REL_K_RCDIEC = 0x15,    // UAUX-MAINS(перемычка RCDIEC)
    REL_K_LNC = 0x16,       // К цепи LNC
    REL_K_UPK = 0x17,       // К цепи UPK
    REL_K_UPP = 0x18,       // Uпп 
    REL_K_ILB = 0x19,       // К цепи ILB
    REL_K_25A = 0x1a,		//Замыкает цепь L на вход 25А
    REL_K_16_25A = 0x1b,	//Закороток 25А прежде чем площадка 16А
    REL_K_22_25A = 0x1c,    //Замыкает цепь PE на вход 25А

    /// <summary>
    /// REL_K_N and REL_K_PG continue the sequence after REL_K_22_25A.
    /// </summary>
    REL_K_N    =  0x1d,
    REL_K_PG   =  0x1e,

    /// <summary>
    /// Numbered names of the same relays (RelayN is the relay with ID N), as the calibration relay
    /// lists name them.
    /// </summary>
    Relay0 = REL_K_1,
    Relay1 = REL_K_2,
    Relay2 = REL_K_3,
    Relay3 = REL_K_4,
    Relay9 = REL_K_ISO,
    Relay10 = REL_K_IT,
    Relay13 = REL_K_RPE200m,
    Relay14 = REL_K_RPE25A,
    Relay15 = REL_K_RPEB,
    Relay16 = REL_K_RPEI,
    Relay17 = REL_K_UW,
    Relay19 = REL_K_L,
    Relay20 = REL_K_PE,
    Relay23 = REL_K_UPK,
    Relay25 = REL_K_ILB,
    Relay27 = REL_K_16_25A,
    Relay29 = REL_K_N,
    Relay30 = REL_K_PG,
}
