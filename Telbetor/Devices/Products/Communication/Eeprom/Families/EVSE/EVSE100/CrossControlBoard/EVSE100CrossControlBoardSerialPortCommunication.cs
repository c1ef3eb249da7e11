/*
 * Sends cross control board adjustment commands over the ElvaLix serial protocol, using this
 * board's inter-frame delay and read timeout. Every command follows the same order. SetEvent sends
 * the request, GetMeasurements reads the reply, and IsErrors is run on that reply. Only after that
 * are response values pulled out of the reply. Swapping the first two steps would read a reply
 * before the command had been sent.
 */
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard
{
    public class
        EVSE100CrossControlBoardSerialPortCommunication<TFrameBuilder> : ElvaLixSerialPortCommunication<TFrameBuilder>
        where TFrameBuilder : EVSE100CrossControlBoardFrameBuilder, new()
    {
        /// <summary>
        /// These overrides replace the base class timing with the EVSE100 values for every frame
        /// this class sends.
        /// </summary>
        protected override int DelayMsBeforeSerialPortWrite => EVSE100CommunicationTimeouts.EVSE100CCInterFrameSeparation;
        protected override uint ReadTotalTimeoutConstant => EVSE100CommunicationTimeouts.EVSE100CCICommunicationTimeout;

        /// <summary>
        /// The relay number is sent as its byte value, so a RelayId above 255 would be truncated by
        /// the cast.
        /// </summary>
        internal void SetRelay(RelayId relayId, bool state)
        {
            if (state)
            {
                SetEvent(new PredefinedEventContainer.AdjustmentSetRelayOn((byte)relayId));
            }
            else
            {
                SetEvent(new PredefinedEventContainer.AdjustmentSetRelayOff((byte)relayId));
            }

            // The reply is read even for a plain switch command, so the exchange completes before
            // the next command is sent.
            MeasurementsContainer measurementsContainer = GetMeasurements();
            IsErrors(measurementsContainer);
        }

        internal bool CheckRelay(RelayId relayId)
        {
            SetEvent(new PredefinedEventContainer.AdjustmentSetRelayCheck((byte)relayId));
            MeasurementsContainer measurementsContainer = GetMeasurements();
            IsErrors(measurementsContainer);
            byte relayIdResponse =
                measurementsContainer.GetValue<byte>((IdValueEnum)AdjustmentGetValuesEvents.RelayIdResponse);
            byte relayStateResponse =
                measurementsContainer.GetValue<byte>((IdValueEnum)AdjustmentGetValuesEvents.RelayStateResponse);

            // A relay counts as on only when the echoed id matches and the state byte is non-zero;
            // because the byte is unsigned, "<= 0" means "== 0". For relay 3, a reply of id 3 with
            // state 1 gives true, id 3 with state 0 gives false, and id 2 with state 1 gives
            // false.
            if (relayIdResponse != (byte)relayId || relayStateResponse <= 0)
            {
                return false;
            }

            return true;
        }

        internal void SetState(StateId stateId, bool state)
        {
            if (state)
            {
                SetEvent(new PredefinedEventContainer.AdjustmentSetIoOn((byte)stateId));
            }
            else
            {
                SetEvent(new PredefinedEventContainer.AdjustmentSetIoOff((byte)stateId));
            }

            MeasurementsContainer measurementsContainer = GetMeasurements();
            IsErrors(measurementsContainer);
        }

        internal bool CheckState(StateId stateId)
        {
            SetEvent(new PredefinedEventContainer.AdjustmentSetIoCheck((byte)stateId));
            MeasurementsContainer measurementsContainer = GetMeasurements();
            IsErrors(measurementsContainer);
            // The IO check reads the same RelayIdResponse and RelayStateResponse fields as
            // CheckRelay and applies the same match rule.
            byte stateIdResponse =
                measurementsContainer.GetValue<byte>((IdValueEnum)AdjustmentGetValuesEvents.RelayIdResponse);
            byte stateStateResponse =
                measurementsContainer.GetValue<byte>((IdValueEnum)AdjustmentGetValuesEvents.RelayStateResponse);

            if (stateIdResponse != (byte)stateId || stateStateResponse <= 0)
            {
                return false;
            }

            return true;
        }

        internal RmsAvgResult MeasureNoScaleRmsAvg(Ranges range)
        {
            SetEvent(new PredefinedEventContainer.AdjustmentMeasNoScale((byte)range));
            MeasurementsContainer measurementsContainer = GetMeasurements();
            IsErrors(measurementsContainer);

            // The scaled and unscaled measurements differ only in the event that is sent; both
            // return the Rms and VoltageL1L2Norm values from the reply.
            return new RmsAvgResult(
                measurementsContainer.GetValue<float>((IdValueEnum)AdjustmentGetValuesEvents.Rms),
                measurementsContainer.GetValue<float>((IdValueEnum)AdjustmentGetValuesEvents.VoltageL1L2Norm));
        }

        internal RmsAvgResult CheckMeasureRmsAvg(Ranges range)
        {
            SetEvent(new PredefinedEventContainer.AdjustmentMeasScale((byte)range));
            MeasurementsContainer measurementsContainer = GetMeasurements();
            IsErrors(measurementsContainer);

            return new RmsAvgResult(
                measurementsContainer.GetValue<float>((IdValueEnum)AdjustmentGetValuesEvents.Rms),
                measurementsContainer.GetValue<float>((IdValueEnum)AdjustmentGetValuesEvents.VoltageL1L2Norm));
        }
    }
}
