/*
 * Fixed timing values: a communication timeout and an inter-frame separation for each of three
 * links, plus an upgrade timeout for the first link. The properties return constants, so they
 * cannot change at run time.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100;

public static class EVSE100CommunicationTimeouts
{
    public static uint EVSE100MpiMp1CommunicationTimeout => 1000;
    public static uint EVSE100MpiMp1UpgradeTimeout => 2500;
    public static int EVSE100MpiMp1InterFrameSeparation => 25;
    
    public static int EVSE100CUInterFrameSeparation => 25;
    public static uint EVSE100CUICommunicationTimeout => 250;
    
    public static int EVSE100CCInterFrameSeparation => 25;
    public static uint EVSE100CCICommunicationTimeout => 200;
}
