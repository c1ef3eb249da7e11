/*
 * Sends adjustment events and framed commands to the test board through the serial-port
 * communication base class, then reads back measurements or a confirmation. Relay and IO commands
 * send an event, fetch the measurement reply and pass it to IsErrors; the check variants also
 * compare the echoed id and state. The range helpers sort a Ranges value into one of four byte
 * bands, which selects the measurement ids to read. The setup block is read in parts of up to 127
 * bytes and joined before parsing. Calibration dates are written as whole days counted from 1
 * January 2000.
 */
using System;
using System.Linq;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.ElvaLix.Exceptions;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01;

public class FT01FlashTestBoardSerialPortCommunication<TFrameBuilder> : ElvaLixSerialPortCommunication<TFrameBuilder>
    where TFrameBuilder : FT01FlashTestBoardFrameBuilder, new()
{
    // Values

    protected const int BufferSize = 128;

    public override ushort SerialNumberAddress => 228;

    // Timeouts

    protected override int DelayMsBeforeSerialPortWrite => FT01CommunicationTimeouts.FT01InterFrameSeparation;

    /// <summary>
    /// Declared with new, so it hides the base member rather than overriding it: base-class code
    /// keeps its own value, and only this class sees the FT01 calibration timeout, which
    /// CheckMeasureFreqAndAngle passes explicitly.
    /// </summary>
    protected new uint CalibrationReadTotalTimeoutConstant => FT01CommunicationTimeouts.FT01CCalibrationTimeout;

    // Functions for equipment tuning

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

        // Setting a relay returns no value, but the reply is still read and passed to IsErrors.
        var receive = GetMeasurements();
        IsErrors(receive);
    }

    internal bool CheckRelay(RelayId relayId)
    {
        SetEvent(new PredefinedEventContainer.AdjustmentSetRelayCheck((byte)relayId));
        var receive = GetMeasurements();
        IsErrors(receive);

        // The relay counts as on only when the echoed id matches the requested one and the state
        // byte is nonzero, since a byte is never negative.
        if (
            receive.GetValue<byte>(IdValueEnum.AdjustmentSetRelayId) != (byte)relayId ||
            receive.GetValue<byte>(IdValueEnum.AdjustmentSetRelayState) <= 0
        )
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

        var receive = GetMeasurements();
        IsErrors(receive);
    }

    internal bool CheckState(StateId stateId)
    {
        SetEvent(new PredefinedEventContainer.AdjustmentSetIoCheck((byte)stateId));
        var receive = GetMeasurements();
        IsErrors(receive);

        // The IO check reads the echoed id and state from the same value ids that the relay check
        // uses.
        if (
            receive.GetValue<byte>(IdValueEnum.AdjustmentSetRelayId) != (byte)stateId ||
            receive.GetValue<byte>(IdValueEnum.AdjustmentSetRelayState) <= 0
        )
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Bounds are inclusive and are compared as bytes against the RangesMinMax limits.
    /// </summary>
    internal bool IsRangeU(Ranges range) => (byte)range is >= (byte)RangesMinMax.UMin and <= (byte)RangesMinMax.UMax;

    internal bool IsRangeI(Ranges range) => (byte)range is >= (byte)RangesMinMax.IMin and <= (byte)RangesMinMax.IMax;

    internal bool IsRangeIAux(Ranges range) => (byte)range is >= (byte)RangesMinMax.IAuxMin and <= (byte)RangesMinMax.IAuxMax;

    internal bool IsRangeUAux(Ranges range) => (byte)range is >= (byte)RangesMinMax.UAuxMin and <= (byte)RangesMinMax.UAuxMax;

    /// <summary>
    /// Bands are tested in the order U, I, UAux, IAux, so if bands overlapped, the first match
    /// would win. A value outside every band throws ArgumentOutOfRangeException.
    /// </summary>
    internal (IdValueEnum Main, IdValueEnum Phase) FindIdValueFromRange(Ranges range)
    {
        if (IsRangeU(range)) return (IdValueEnum.MeasVmax_V, IdValueEnum.MeasPhase_V);
        if (IsRangeI(range)) return (IdValueEnum.MeasAmax_A, IdValueEnum.MeasPhase_A);
        if (IsRangeUAux(range)) return (IdValueEnum.MeasVauxmax_V, IdValueEnum.MeasPhaseAux_V);
        if (IsRangeIAux(range)) return (IdValueEnum.MeasAauxmax_A, IdValueEnum.MeasPhaseAux_A);
        throw new ArgumentOutOfRangeException(nameof(range));
    }

    internal RmsAvgResult MeasureNoScaleRmsAvg(Ranges range)
    {
        // The event is sent before FindIdValueFromRange runs, so an out-of-band range still
        // reaches the device and only throws once the reply has been read.
        SetEvent(new PredefinedEventContainer.AdjustmentMeasNoScale((byte)range));
        var receive = GetMeasurements();
        IsErrors(receive);
        return new(receive.GetValue<float>(FindIdValueFromRange(range).Main), receive.GetValue<float>(FindIdValueFromRange(range).Phase));
    }

    internal RmsAvgResult CheckMeasureRmsAvg(Ranges range)
    {
        SetEvent(new PredefinedEventContainer.AdjustmentMeasScale((byte)range));
        var receive = GetMeasurements();
        IsErrors(receive);
        return new(receive.GetValue<float>(FindIdValueFromRange(range).Main), receive.GetValue<float>(FindIdValueFromRange(range).Phase));
    }

    internal (float Frequency, float Angle) CheckMeasureFreqAndAngle()
    {
        // Unlike the other measurements, this uses SetEventAdjustment with the longer calibration
        // timeout.
        SetEventAdjustment(
            new PredefinedEventContainer.AdjustmentMeasCurrentPhase(),
            CalibrationReadTotalTimeoutConstant
        );
        var receive = GetMeasurements();
        IsErrors(receive);
        return new(receive.GetValue<float>(IdValueEnum.MeasFrequency_Hz), receive.GetValue<float>(IdValueEnum.MeasAnglePhase_dgr));
    }

    internal SetupContainerBase GetSetup()
    {
        byte[] fullReceivedRawContainer = null;

        int setupSize = FT01SetupContainer.Size;
        // One byte of the buffer is held back, so each part carries at most 127 bytes.
        int frameMaxLength = BufferSize - 1;
        int remainingBytesLength = setupSize;
        int numberOfParts = 0;

        while (remainingBytesLength > 0)
        {
            int partBytesLength = Math.Min(remainingBytesLength, frameMaxLength);
            // The full 127 is subtracted rather than the part length, so the last part drives the
            // count to zero or below and ends the loop. For a size of 300, the parts are 127, 127
            // and 46 bytes at offsets 0, 127 and 254.
            remainingBytesLength -= frameMaxLength;

            CommunicateWithCrcConfirmation(FrameBuilder.CreateGetSetupFrame((ushort)(numberOfParts * frameMaxLength), (ushort)partBytesLength), partBytesLength);

            // FrameRootReceived holds the payload of the part just read. The first part is taken
            // as is, and later parts are appended. A size of zero skips the loop and passes null
            // to the container.
            fullReceivedRawContainer =
                fullReceivedRawContainer == null
                    ? FrameRootReceived
                    : fullReceivedRawContainer.Concat(FrameRootReceived).ToArray();

            numberOfParts++;
        }

        return new FT01SetupContainer(fullReceivedRawContainer);
    }

    internal DateTime GetLastCalibrationTime() => GetSetup().LastCalibration;

    internal DateTime GetNextCalibrationTime() => GetSetup().NextCalibration;

    internal CalibrationDateContainer GetCalibrationTime()
    {
        var setup = GetSetup();
        return new CalibrationDateContainer(setup.LastCalibration, setup.NextCalibration);
    }

    internal void SetNextCalibrationTime(DateTime nextCalibrationTime)
    {
        // Negative spans are clamped to 0, and the ushort cast drops the fraction. For example,
        // 2000-01-11 12:00 gives 10.5 days, which is sent as 10.
        var startDate = new DateTime(2000, 01, 01);
        double numberOfDays = (nextCalibrationTime - startDate).TotalDays;
        numberOfDays = numberOfDays < 0 ? 0 : numberOfDays;

        CommunicateWithCrcConfirmation(FrameBuilder.CreateSetNextCalibrationTimeFrame((ushort)numberOfDays), FrameSimpleReceiveLength);
        CheckConfirmation();
    }

    internal void SetLastCalibrationTime(DateTime lastCalibrationTime)
    {
        // The encoding is the same as SetNextCalibrationTime, with the same clamping and
        // truncation.
        var startDate = new DateTime(2000, 01, 01);
        double numberOfDays = (lastCalibrationTime - startDate).TotalDays;
        numberOfDays = numberOfDays < 0 ? 0 : numberOfDays;

        CommunicateWithCrcConfirmation(FrameBuilder.CreateSetLastCalibrationTimeFrame((ushort)numberOfDays), FrameSimpleReceiveLength);
        CheckConfirmation();
    }

    internal void ResetDiagnosticTimers()
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateResetDiagnosticTimersFrame(), FrameSimpleReceiveLength);
        CheckConfirmation();
    }

    internal void ResetAllSetup()
    {
        // Only this reset passes ReadTotalTimeoutConstant explicitly to the exchange.
        CommunicateWithCrcConfirmation(FrameBuilder.CreateResetAllSetupFrame(), ReadTotalTimeoutConstant, FrameSimpleReceiveLength);
        CheckConfirmation();
    }

    internal void ResetSetupSettings()
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateResetSetupSettingsFrame(), FrameSimpleReceiveLength);
        CheckConfirmation();
    }

    internal void ClearMemory()
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateClearMemoryFrame(), FrameSimpleReceiveLength);
        CheckConfirmation();
    }
}
