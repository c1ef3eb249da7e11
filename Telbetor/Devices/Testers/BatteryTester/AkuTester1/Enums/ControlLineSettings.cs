/*
 * Each Enable value is its matching Disable value plus one. Each line sits in its own block at 0,
 * 0x100 or 0x200.
 */
namespace Telbetor.Devices.Testers.BatteryTester.AkuTester1.Enums;
public enum ControlLineSettings
{
    ConnectBatteryEnable = 1,
    ConnectBatteryDisable = 0,
    CHG_VOLT_A_Enable = 0x100 + 1,
    CHG_VOLT_A_Disable = 0x100,
    CHG_VOLT_B_Enable = 0x200 + 1,
    CHG_VOLT_B_Disable = 0x200
}
