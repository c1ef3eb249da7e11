/*
 * A request is 0, and the two response kinds are 1 and 2.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.LoRa.Enums;

public enum RequestResponseType
{
    Request = 0,
    Response_1 = 1,
    Response_2 = 2
}
