/*
 * Gives callers a float for each Ranges value, an int for each AdditionalParameters value, and a
 * void channel setter, all typed by enums from two PVM1020 EEPROM namespaces.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1020.Enum;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1020.Enums;

namespace Telbetor.Devices.Products.Major.Others.PVM;

public interface IPVMCalibration
{
    float MeasureNoScale(Ranges ranges);
    int GetAdditionalParameter(AdditionalParameters additionalParameter);
    void SetChannel(Channel channel);
}
