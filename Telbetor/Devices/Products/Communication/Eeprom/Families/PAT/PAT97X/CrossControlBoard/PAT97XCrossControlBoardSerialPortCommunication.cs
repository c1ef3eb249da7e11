/*
 * Serial-port layer for the cross-control board. Each relay or input/output method sends a
 * predefined adjustment event, reads the measurement reply and passes it to IsErrors. Every call
 * is a full send-then-read exchange. The check methods then compare the identifier the reply
 * echoes with the one requested, and require a positive overall result.
 */
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT97X.CrossControlBoard.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT97X.CrossControlBoard;

public class PAT97XCrossControlBoardSerialPortCommunication<TFrameBuilder> : ElvaLixSerialPortCommunication<TFrameBuilder>
    where TFrameBuilder : PAT97XCrossControlBoardFrameBuilder, new()
{
    /// <summary>
    /// The delay before each port write is the cross-control entry of the PAT9XR timing table.
    /// </summary>
    protected override int DelayMsBeforeSerialPortWrite => PAT9XRCommunicationTimeouts.PAT9XRCCInterFrameSeparation;

    internal void SetRelay(RelayId relayId, bool state)
    {
        if (state)
            SetEvent(new ElvaLix.Containers.PredefinedEventContainer.AdjustmentSetRelayOn((byte)relayId));
        else
            SetEvent(new ElvaLix.Containers.PredefinedEventContainer.AdjustmentSetRelayOff((byte)relayId));

        var measurements = GetMeasurements();

        IsErrors(measurements);
    }

    internal bool CheckRelay(RelayId relayId)
    {
        SetEvent(new ElvaLix.Containers.PredefinedEventContainer.AdjustmentSetRelayCheck((byte)relayId));

        var measurements = GetMeasurements();

        IsErrors(measurements);

        var actual_relay_id = (RelayId)measurements.GetValue<byte>(IdValueEnum.RelayId);
        var actual_flag = measurements.GetValue<byte>(IdValueEnum.OverallResult);

        // Example: a check of relay 3 whose reply names relay 3 with overall result 0 returns
        // false. A reply naming another relay also returns false.
        if (actual_relay_id != relayId || actual_flag <= 0)
            return false;

        return true;
    }

    internal void SetState(StateId stateId, bool state)
    {
        if (state)
            SetEvent(new ElvaLix.Containers.PredefinedEventContainer.AdjustmentSetIoOn((byte)stateId));
        else
            SetEvent(new ElvaLix.Containers.PredefinedEventContainer.AdjustmentSetIoOff((byte)stateId));

        var measurements = GetMeasurements();

        IsErrors(measurements);
    }

    internal bool CheckState(StateId stateId)
    {
        SetEvent(new ElvaLix.Containers.PredefinedEventContainer.AdjustmentSetIoCheck((byte)stateId));

        var measurements = GetMeasurements();
        IsErrors(measurements);

        // The state identifier is read from the reply's RelayId field, the same field the relay
        // check uses.
        var actual_state_id = (StateId)measurements.GetValue<byte>(IdValueEnum.RelayId);

        var actual_flag = measurements.GetValue<byte>(IdValueEnum.OverallResult);

        if (actual_state_id != stateId || actual_flag <= 0)
            return false;
        return true;
    }
}
