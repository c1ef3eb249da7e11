/*
 * Drives a TDR43X measurement board over a serial port. For each command it asks the frame builder
 * for a frame, sends it through the inherited CRC-checked exchange and, for most commands, then
 * calls CheckConfirmation to verify the reply. Setup reads fetch 264 bytes in chunks, join the
 * received payloads and parse them into a setup container, and the calibration date getters take
 * their values from it. Calibration dates are written as whole days since 1 January 2000. The Go
 * command returns its payload decoded as 16-bit samples, and the firmware revert is sent without
 * reading any reply.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.TDR43X.MeasBoard;

/// <summary>
/// TFrameBuilder must derive from TDR43XMeasBoardFrameBuilder and have a parameterless constructor.
/// </summary>
public class TDR43XMeasBoardSerialPortCommunication<TFrameBuilder> : ElvaLixSerialPortCommunication<TFrameBuilder> where TFrameBuilder : TDR43XMeasBoardFrameBuilder, new()
{
    #region Properties

    /// <summary>
    /// Chunk limit for setup reads; GetSetup requests at most BufferSize - 1 = 127 bytes per frame.
    /// </summary>
    protected const int BufferSize = 128;
    public override ushort SerialNumberAddress => 0xE4;

    /// <summary>
    /// The base class applies this delay before each serial write, taken here from the TDR43X
    /// inter-frame separation constant.
    /// </summary>
    protected override int DelayMsBeforeSerialPortWrite => TDR43XCommunicationTimeouts.TDR43XMeasBoardInterFrameSeparation;
    /// <summary>
    /// Used only by ReloadFirmwareAfterUpgrade, as the extra argument of its exchange.
    /// </summary>
    protected int UpdateInterFrameSeparation => TDR43XCommunicationTimeouts.TDR43XMeasBoardUpdateInterFrameSeparation;
    #endregion

    /// <summary>
    /// Overrides the base read timeout to 1000; passed explicitly by GetSetup, ResetAllSetup,
    /// MakeGo and the parameter setters.
    /// </summary>
    protected override uint ReadTotalTimeoutConstant => 1000u;

    #region Specific Function

    /// <summary>
    /// Reads the 0x108 = 264-byte setup block in chunks of up to 127 bytes, each addressed by its
    /// offset, and joins the received payloads in order. Example: 264 bytes give three requests,
    /// (offset 0, size 127), (127, 127) and (254, 10). The container throws
    /// ArgumentOutOfRangeException unless the joined buffer is exactly 264 bytes, so every reply
    /// payload must match its requested size.
    /// </summary>
    internal SetupContainerBase GetSetup()
    {
        const int BUFFER_SIZE = BufferSize;
        byte[] setupBuffer = null;
        const int valueSetupLength = 0x108;
        int iterationCounter = 0;
        var leftByte = valueSetupLength;

        while (leftByte > 0)
        {
            var size = Math.Min(leftByte, BUFFER_SIZE - 1);
            leftByte -= size;
            // The offset is iterationCounter × 127, which equals the bytes already requested
            // because every chunk except the last is full.
            var frame = FrameBuilder.CreateGetSetupFrame((ushort)(iterationCounter * (BUFFER_SIZE - 1)), (ushort)size);
            CommunicateWithCrcConfirmation(frame, ReadTotalTimeoutConstant, 0);
            // The first payload is taken as is, and each later one is appended by building a new
            // array.
            setupBuffer = setupBuffer == null ? FrameRootReceived : setupBuffer.Concat(FrameRootReceived).ToArray();
            iterationCounter++;
        }
        return new TDR43XMeasBoardSetupContainer(setupBuffer);

    }

    /// <summary>
    /// Runs the exchange first and only then CheckConfirmation, so the check follows this exchange;
    /// if the action throws, the check is skipped.
    /// </summary>
    private void ExecuteWithConfirmation(Action communicateAction)
    {
        communicateAction.Invoke();
        CheckConfirmation();
    }

    internal DateTime GetLastCalibrationTime()
    {
        return GetSetup().LastCalibration;
    }

    internal DateTime GetNextCalibrationTime()
    {
        return GetSetup().NextCalibration;
    }

    /// <summary>
    /// Reads the setup once for both dates, whereas calling the two getters above would read all
    /// three chunks twice.
    /// </summary>
    internal CalibrationDateContainer GetCalibrationTime()
    {
        var setupContainer = GetSetup();
        return new CalibrationDateContainer(setupContainer.LastCalibration, setupContainer.NextCalibration);
    }

    /// <summary>
    /// Converts the date to days since 1 January 2000, clamps earlier dates to 0 and drops the
    /// fraction in the ushort cast; for example, 11 January 2000 at noon gives 10.5, sent as 10.
    /// Uses the exchange overload without an explicit timeout, then checks confirmation inline, as
    /// ExecuteWithConfirmation would.
    /// </summary>
    internal void SetNextCalibrationTime(DateTime nextCalibrationTime)
    {
        var zeroPointDateTime = new DateTime(2000, 1, 1);
        var daysFrom2000ToNextCalibration = (nextCalibrationTime - zeroPointDateTime).TotalDays;
        daysFrom2000ToNextCalibration = daysFrom2000ToNextCalibration < 0 ? 0 : daysFrom2000ToNextCalibration;
        var frame = FrameBuilder.CreateSetNextCalibrationTimeFrame((ushort)daysFrom2000ToNextCalibration);
        CommunicateWithCrcConfirmation(frame, FrameSimpleReceiveLength);
        CheckConfirmation();
    }

    /// <summary>
    /// Encodes the date the same way as SetNextCalibrationTime, matching the ushort day count that
    /// the setup container reads back.
    /// </summary>
    internal void SetLastCalibrationTime(DateTime lastCalibrationTime)
    {
        var zeroPointDateTime = new DateTime(2000, 1, 1);
        var daysFrom2000ToLastCalibration = (lastCalibrationTime - zeroPointDateTime).TotalDays;
        daysFrom2000ToLastCalibration = daysFrom2000ToLastCalibration < 0 ? 0 : daysFrom2000ToLastCalibration;
        var frame = FrameBuilder.CreateSetLastCalibrationTimeFrame((ushort)daysFrom2000ToLastCalibration);
        CommunicateWithCrcConfirmation(frame, FrameSimpleReceiveLength);
        CheckConfirmation();
    }

    /// <summary>
    /// Like ResetSetupSettings, this passes no explicit timeout, while ResetAllSetup passes
    /// ReadTotalTimeoutConstant.
    /// </summary>
    internal void ResetDiagnosticTimers()
    {
        ExecuteWithConfirmation(() =>
        {
            var frame = FrameBuilder.CreateResetDiagnosticTimersFrame();
            CommunicateWithCrcConfirmation(frame, FrameSimpleReceiveLength);
        });
    }

    internal void ResetAllSetup()
    {
        ExecuteWithConfirmation(() =>
        {
            var frame = FrameBuilder.CreateResetAllSetupFrame();
            CommunicateWithCrcConfirmation(frame, ReadTotalTimeoutConstant, FrameSimpleReceiveLength);
        });
    }

    internal void ResetSetupSettings()
    {
        ExecuteWithConfirmation(() =>
        {
            var frame = FrameBuilder.CreateResetSetupSettingsFrame();
            CommunicateWithCrcConfirmation(frame, FrameSimpleReceiveLength);
        });
    }

    /// <summary>
    /// Sends the revert frame without reading a reply, so neither a CRC nor a confirmation is
    /// checked here.
    /// </summary>
    public void RevertToPreviousFirmware()
    {
        CommunicateWithoutReceive(FrameBuilder.CreateRevertToPreviousFirmwareFrame());
    }

    /// <summary>
    /// Uses the upgrade read timeout and UpdateInterFrameSeparation instead of
    /// ReadTotalTimeoutConstant.
    /// </summary>
    public void ReloadFirmwareAfterUpgrade()
    {
        ExecuteWithConfirmation(() =>
        {
            var frame = FrameBuilder.CreateReloadFirmwareAfterUpgradeFrame();
            CommunicateWithCrcConfirmation(frame, UpgradeReadTotalTimeout, FrameSimpleReceiveLength, UpdateInterFrameSeparation);

        });
    }

    /// <summary>
    /// This and each method below through SetSync follow one pattern: build the frame, from the
    /// argument when there is one, exchange it with ReadTotalTimeoutConstant, then check
    /// confirmation.
    /// </summary>
    internal void SetNewPhase(ushort value)
    {
        ExecuteWithConfirmation(() =>
        {
            var frame = FrameBuilder.CreateSetNewPhaseFrame(value);
            CommunicateWithCrcConfirmation(frame, ReadTotalTimeoutConstant, FrameSimpleReceiveLength);
        });
    }

    internal void SetNewOffset(ushort value)
    {
        ExecuteWithConfirmation(() =>
        {
            var frame = FrameBuilder.CreateSetNewOffsetFrame(value);
            CommunicateWithCrcConfirmation(frame, ReadTotalTimeoutConstant, FrameSimpleReceiveLength);
        });
    }

    internal void SetNewAvg(byte value)
    {
        ExecuteWithConfirmation(() =>
        {
            var frame = FrameBuilder.CreateSetNewAvgFrame(value);
            CommunicateWithCrcConfirmation(frame, ReadTotalTimeoutConstant, FrameSimpleReceiveLength);
        });
    }

    internal void MakeMeasure()
    {
        ExecuteWithConfirmation(() =>
        {
            var frame = FrameBuilder.CreateMakeMeasureFrame();
            CommunicateWithCrcConfirmation(frame, ReadTotalTimeoutConstant, FrameSimpleReceiveLength);
        });
    }

    internal void SetStart(uint value)
    {
        ExecuteWithConfirmation(() =>
        {
            var frame = FrameBuilder.CreateSetStartFrame(value);
            CommunicateWithCrcConfirmation(frame, ReadTotalTimeoutConstant, FrameSimpleReceiveLength);
        });
    }

    internal void SetStop(uint value)
    {
        ExecuteWithConfirmation(() =>
        {
            var frame = FrameBuilder.CreateSetStopFrame(value);
            CommunicateWithCrcConfirmation(frame, ReadTotalTimeoutConstant, FrameSimpleReceiveLength);
        });
    }

    internal void SpeedTest()
    {
        ExecuteWithConfirmation(() =>
        {
            var frame = FrameBuilder.CreateSpeedTestFrame();
            CommunicateWithCrcConfirmation(frame, ReadTotalTimeoutConstant, FrameSimpleReceiveLength);
        });
    }

    internal void NewDcOffset(ushort value)
    {
        ExecuteWithConfirmation(() =>
        {
            var frame = FrameBuilder.CreateNewDcOffsetFrame(value);
            CommunicateWithCrcConfirmation(frame, ReadTotalTimeoutConstant, FrameSimpleReceiveLength);
        });
    }

    internal void NewPulseWidth(ushort value)
    {
        ExecuteWithConfirmation(() =>
        {
            var frame = FrameBuilder.CreateNewPulseWidthFrame(value);
            CommunicateWithCrcConfirmation(frame, ReadTotalTimeoutConstant, FrameSimpleReceiveLength);
        });
    }

    internal void NewImpedance(byte value)
    {
        ExecuteWithConfirmation(() =>
        {
            var frame = FrameBuilder.CreateNewImpedanceFrame(value);
            CommunicateWithCrcConfirmation(frame, ReadTotalTimeoutConstant, FrameSimpleReceiveLength);
        });
    }

    internal void SetDivider(byte mode)
    {
        ExecuteWithConfirmation(() =>
        {
            var frame = FrameBuilder.CreateSetDividerFrame(mode);
            CommunicateWithCrcConfirmation(frame, ReadTotalTimeoutConstant, FrameSimpleReceiveLength);
        });
    }

    internal void SetSuppression(byte level)
    {
        ExecuteWithConfirmation(() =>
        {
            var frame = FrameBuilder.CreateSetSuppressionFrame(level);
            CommunicateWithCrcConfirmation(frame, ReadTotalTimeoutConstant, FrameSimpleReceiveLength);
        });
    }

    internal void SetPreamp(byte level)
    {
        ExecuteWithConfirmation(() =>
        {
            var frame = FrameBuilder.CreateSetPreampFrame(level);
            CommunicateWithCrcConfirmation(frame, ReadTotalTimeoutConstant, FrameSimpleReceiveLength);
        });
    }

    internal void SetBand(byte band)
    {
        ExecuteWithConfirmation(() =>
        {
            var frame = FrameBuilder.CreateSetBandFrame(band);
            CommunicateWithCrcConfirmation(frame, ReadTotalTimeoutConstant, FrameSimpleReceiveLength);
        });
    }

    internal void SetPulseAmp(float voltage)
    {
        ExecuteWithConfirmation(() =>
        {
            var frame = FrameBuilder.CreateSetPulseAmpFrame(voltage);
            CommunicateWithCrcConfirmation(frame, ReadTotalTimeoutConstant, FrameSimpleReceiveLength);
        });
    }

    internal void SetMaster(byte isMaster)
    {
        ExecuteWithConfirmation(() =>
        {
            var frame = FrameBuilder.CreateSetMasterFrame(isMaster);
            CommunicateWithCrcConfirmation(frame, ReadTotalTimeoutConstant, FrameSimpleReceiveLength);
        });
    }

    internal void SetSync(byte isReady)
    {
        ExecuteWithConfirmation(() =>
        {
            var frame = FrameBuilder.CreateSetSyncFrame(isReady);
            CommunicateWithCrcConfirmation(frame, ReadTotalTimeoutConstant, FrameSimpleReceiveLength);
        });
    }

    /// <summary>
    /// Sends Go and decodes the received payload as dataLenghtToRead little-endian Int16 values,
    /// boxed into one object array that is returned as the only list element. Example: a count of 3
    /// reads bytes 0 to 5, and a payload shorter than twice the count makes ReadInt16 throw
    /// EndOfStreamException. No confirmation check follows this exchange.
    /// </summary>
    internal List<object[]> MakeGo(uint dataLenghtToRead)
    {
        byte[] dataReceived = null;
        var dataContainer = new object[dataLenghtToRead];
        var result = new List<object[]>();
        var frame = FrameBuilder.CreateGoFrame();
        CommunicateWithCrcConfirmation(frame, ReadTotalTimeoutConstant, FrameSimpleReceiveLength);
        dataReceived = FrameRootReceived;
        var stream = new MemoryStream();
        var br = new BinaryReader(stream);
        var bw = new BinaryWriter(stream);
        // Reader and writer share one stream, so the payload is written first and the position
        // rewound to let the reader start at byte 0.
        bw.Write(dataReceived);
        stream.Position = 0;

        for (var i = 0; i < dataLenghtToRead; i++)
        {
            dataContainer[i] = br.ReadInt16();
        }

        result.Add(dataContainer);
        dataReceived = null;
        return result;

    }

    #endregion
}
