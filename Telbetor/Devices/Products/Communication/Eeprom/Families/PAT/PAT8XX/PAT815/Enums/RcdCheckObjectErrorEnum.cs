namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815.Enums;

/// <summary>
/// 1, 5 and 6 have no code. START_TEST_OK is 0.
/// </summary>
public enum RcdCheckObjectErrorEnum
{
    /// <summary> В начале измерения при проверке объекта объединенный тест не был запущен</summary>
    START_TEST_OK = 0,

    /// <summary>
    /// No error: the same value as START_TEST_OK.
    /// </summary>
    NoError = START_TEST_OK,
    
    START_TEST_ULN_INVALID = 2,
    
    START_TEST_F_INVALID = 3,
    
    START_TEST_UNPE_INVALID = 4,

    /// <summary> При проверке объекта объединенный тест был остановлен сильным напряжением на входах Ub или Vdc</summary>
    RCD_CHK_OBJ_ULPE_INVALID = 7,

    /// <summary>
    /// Code 8 stops the check object test because the temperature is invalid.
    /// </summary>
    RCD_CHK_OBJ_THEMP_INVALID = 8,

    /// <summary> При проверке объекта объединенный тест был остановлен по прочим причинам</summary>
    RCD_CHK_OBJ_OTHER_ERR = 9,

    RCD_CHK_OBJ_ULN_IEC_INVALID = 10
}
