namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums;

/// <summary>
/// Kind of the RCD under test, written to the RCDSwitchType register.
/// </summary>
public enum RCDSwitchType : ushort
{
    GeneralPuprose = 0,
    Selective = 1
}
