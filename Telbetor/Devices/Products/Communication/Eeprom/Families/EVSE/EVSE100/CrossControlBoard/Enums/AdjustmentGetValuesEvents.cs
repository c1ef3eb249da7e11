using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums;

/// <summary>
/// Reply fields of the board's adjustment events, as the container identifiers they arrive under:
/// a relay or state check echoes the id and its state, a range measurement gives RMS and average.
/// </summary>
public enum AdjustmentGetValuesEvents
{
    RelayIdResponse = (int)IdValueEnum.ID_VALUE_UINT8_TEMPORARY_INDEX,
    RelayStateResponse = (int)IdValueEnum.ID_VALUE_UINT8_TEMPORARY_STATE,
    Rms = (int)IdValueEnum.ID_VALUE_FLOAT_U_RMS,
    VoltageL1L2Norm = (int)IdValueEnum.ID_VALUE_FLOAT_U_AVG
}
