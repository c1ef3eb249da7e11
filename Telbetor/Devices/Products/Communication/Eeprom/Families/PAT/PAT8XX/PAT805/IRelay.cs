/*
 * Relay control keyed by the PAT805 CalibratedValue: select a measuring channel with a range byte,
 * switch one value's relays on or off, or switch all relays off.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT805.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT805
{
    public interface IRelay
    {
        void SetMeasureChannel(byte range, CalibratedValue calibratedValue);

        void SetRelay(CalibratedValue CalibratedValue);

        void SetOff(CalibratedValue CalibratedValue);

        void SetOffAllRelay();

    }
}
