/*
 * Exposes the measurement-channel, relay and high-voltage generator commands by forwarding each
 * call to its SerialCommunication object of type TSerialPortCommunication. That object builds the
 * frame with TFrameBuilder, sends it and checks the reply. The controller keeps no state of its
 * own, and the battery coefficient properties report empty strings for this family.
 */
using System;
using Telbetor.Devices.Products;
using Telbetor.Devices.Products.Communication.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX;
using System.ComponentModel.Design;
using Telbetor.Devices.Eeprom;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX
{
    public abstract class PATSerialController<TSerialPortCommunication, TFrameBuilder> : EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
        where TSerialPortCommunication : PATSerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : PATFrameBuilder, new()
    {

        #region Дополнительная информация о ПНР

        public override string CoeffABattery { get { return string.Empty; } }

        public override string CoeffBBattery { get { return string.Empty; } }

        #endregion

        public void SetMeasureChannel(byte Range, byte CalibratedValue)
        {
            this.SerialCommunication.SetMeasureChannel( Range,  CalibratedValue);
        }

        public void SetHVGenerator( HVUISO Voltage)
        {
            this.SerialCommunication.SetHVGenerator(Voltage);
        }

        public void SetRelay( byte CalibratedValue)
        {
            this.SerialCommunication.SetRelay( CalibratedValue);
        }

        public void SetOneTestRelay( byte relayNumber)
        {
            this.SerialCommunication.SetOneTestRelay(relayNumber);
        }

        public void SetOff(byte CalibratedValue)
        {
            this.SerialCommunication.SetOff(CalibratedValue);
        }

        public void SetOffAllRelay()
        {
            // All relays are switched off by passing byte.MaxValue (0xFF) as the value to SetOff;
            // this method adds nothing beyond that call.
            this.SetOff(byte.MaxValue);
        }
    }
}
