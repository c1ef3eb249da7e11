/*
 * Drives a measurement board over a serial link. Each command is a frame built by TFrameBuilder
 * and sent with CommunicateWithCrcConfirmation, then either checked with CheckConfirmation or read
 * back from FrameRootReceived. Setup data and snapshot arrays are larger than one reply, so they
 * are fetched in chunks that are concatenated in order before parsing. The calibration-date and
 * MAC getters all rebuild a SetupContainerPvm from a fresh GetSetup read. Adjustment commands
 * follow a fixed order: send an event with SetEvent or SetEventAdjustment, call GetMeasurements,
 * pass the result to IsErrors, then read values by IdValueEnum.
 */
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.MeasBoard.Enums;
using Telbetor.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.MeasBoard
{
    public class PVM1530MeasBoardSerialPortCommunication<TFrameBuilder> : Telbetor.Devices.ElvaLix.Containers.ElvaLixSerialPortCommunication<TFrameBuilder>
    where TFrameBuilder : PVM1530MeasBoardFrameBuilder, new()
    {
        /// <summary>
        /// GetSetup requests at most BufferSize - 1 bytes per frame, so changing this changes how
        /// many frames a setup read needs.
        /// </summary>
        protected const int BufferSize = 128;

        /// <summary>
        /// Each operation type uses its own reply timeout. The general read timeout serves setup
        /// reads, ResetAllSetup and snapshot chunks. The calibration and factory-test timeouts go
        /// to SetEventAdjustment, and the upgrade timeout and inter-frame separation go to the
        /// upgrade frames.
        /// </summary>
        protected override uint ReadTotalTimeoutConstant => PVM1530CommunicationTimeouts.PVM1530MeasBoardCommunicationTimeout;
        protected uint CalibrationReadTotalTimeoutConstant => PVM1530CommunicationTimeouts.PVM1530MeasBoardCalibrationTimeout;
        protected uint FactoryTestReadTotalTimeoutConstant => PVM1530CommunicationTimeouts.PVM1530MeasBoardFactoryTestTimeout;
        protected override uint UpgradeReadTotalTimeout => PVM1530CommunicationTimeouts.PVM1530MeasBoardUpgradeTimeout;
        protected override uint WriteEepromTotalTimeoutConstant => PVM1530CommunicationTimeouts.PVM1530MeasBoardWriteEepromTotalTimeoutConstant;
        protected int UpdateInterFrameSeparation => PVM1530CommunicationTimeouts.PVM1530MeasBoardUpdateInterFrameSeparation;

        public void ReloadFirmwareAfterUpgrade()
        {
            // Upgrade frames pass the upgrade timeout, the short confirmation length and the
            // inter-frame separation, unlike the ordinary commands below.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateReloadFirmwareAfterUpgradeFrame(), UpgradeReadTotalTimeout, FrameSimpleReceiveLength, UpdateInterFrameSeparation);
            CheckConfirmation();
        }

        public override void UpgradeEraseMemoryEnterCalibrationMode()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateUpgradeEraseMemoryEnterCalibrationModeFrame(), UpgradeReadTotalTimeout, FrameSimpleReceiveLength, UpdateInterFrameSeparation);
            // The reply is checked against EnterBootModeAck instead of the parameterless
            // confirmation that the other upgrade steps use.
            CheckConfirmation(EnterBootModeAck);
        }

        public override void UpgradeSendPage(ushort pageNumber, byte[] page)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateUpgradeSendPageFrame(pageNumber, page), UpgradeReadTotalTimeout, FrameSimpleReceiveLength, UpdateInterFrameSeparation);
            CheckConfirmation();
        }

        public void RevertToPreviousFirmware()
        {
            // No reply is read or checked for this frame.
            CommunicateWithoutReceive(FrameBuilder.CreateRevertToPreviousFirmwareFrame());
        }

        internal SetupContainerBase GetSetup()
        {
            byte[] setup = null;
            // Each part starts at part * partSize. For a 300-byte setup the requests are offset 0
            // length 127, offset 127 length 127, and offset 254 length 46.
            int partSize = BufferSize - 1;
            int remain = SetupContainerPvm.Size;
            int part = 0;
            while (remain > 0)
            {
                int size = Math.Min(remain, partSize);
                // The full partSize is subtracted even on the short last part, so remain drops to
                // zero or below and the loop ends. In the 300-byte case it goes 300, 173, 46, -81.
                remain -= partSize;
                // A receive length of 0 is passed here, and the payload is then taken from
                // FrameRootReceived.
                CommunicateWithCrcConfirmation(FrameBuilder.CreateGetSetupFrame((ushort)(part * partSize), (ushort)size), ReadTotalTimeoutConstant, 0);
                // The first reply is kept as-is and each later one is appended, so the chunks stay
                // in request order.
                setup = setup == null ? FrameRootReceived : setup.Concat(FrameRootReceived).ToArray();
                part++;
            }

            return new SetupContainerPvm(setup);
        }

        internal CalibrationDateContainer GetCalibrationTime()
        {
            // One setup read supplies both dates, unlike calling GetLastCalibrationTime and
            // GetNextCalibrationTime, which read the whole setup once each.
            SetupContainerBase calTime = GetSetup();

            return new CalibrationDateContainer(calTime.LastCalibration, calTime.NextCalibration);
        }

        internal void SetNextCalibrationTime(DateTime nextCalibrationTime)
        {
            // The date is sent as a whole number of days since 1 Jan 2000. Earlier dates are
            // clamped to 0, and the ushort cast drops the fraction. For example, 11 Jan 2000 at
            // 12:00 gives 10.5 days, which is sent as 10.
            DateTime zeroPointDateTime = new DateTime(2000, 1, 1);
            double days = (nextCalibrationTime - zeroPointDateTime).TotalDays;
            days = days < 0 ? 0 : days;
            // Unlike ResetAllSetup, this uses the overload without an explicit timeout.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetNextCalibrationTimeFrame((ushort)days), FrameSimpleReceiveLength);
            CheckConfirmation();
        }

        internal void SetLastCalibrationTime(DateTime lastCalibrationTime)
        {
            // Uses the same day encoding as SetNextCalibrationTime: days since 1 Jan 2000, clamped
            // at 0 and truncated.
            DateTime zeroPointDateTime = new DateTime(2000, 1, 1);
            double days = (lastCalibrationTime - zeroPointDateTime).TotalDays;
            days = days < 0 ? 0 : days;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetLastCalibrationTimeFrame((ushort)days), FrameSimpleReceiveLength);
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

        internal RmsAvgResult CheckMeasureRmsAvg(Ranges range)
        {
            // Sends the scaled measurement event with the longer calibration timeout, then reads
            // the board's measurements. The RMS and average values are chosen by whether the range
            // is a voltage or a current range.
            SetEventAdjustment(new PredefinedEventContainer.AdjustmentMeasScale((byte)range), CalibrationReadTotalTimeoutConstant);
            var measurements = GetMeasurements();
            IsErrors(measurements);
            return new RmsAvgResult(measurements.GetValue<float>(FindIdValueFromRange(range, false).Item1), measurements.GetValue<float>(FindIdValueFromRange(range, false).Item2));
        }
        /// <summary>
        /// Range bytes 0 to 63 are voltage ranges and 64 to 127 are current ranges. Any other value
        /// throws. The pair is (RMS id, average id), the order RmsAvgResult takes them in.
        /// </summary>
        internal (IdValueEnum, IdValueEnum) FindIdValueFromRange(Ranges range, bool noScale)
        {
            if (IsRangeU(range))
            {
                return (IdValueEnum.ID_VALUE_FLOAT_U_RMS, IdValueEnum.ID_VALUE_FLOAT_U_AVG);
            }
            else if (IsRangeI(range))
            {
                return (IdValueEnum.ID_VALUE_FLOAT_I_RMS, IdValueEnum.ID_VALUE_FLOAT_I_AVG);
            }
            throw new NotImplementedException();
        }
        internal bool IsRangeU(Ranges range)
        {
            return ((byte)range >= 0 && (byte)range <= 63);
        }
        internal bool IsRangeI(Ranges range)
        {
            return ((byte)range >= 64 && (byte)range <= 127);
        }

        internal void SetRelay(RelayId relayId, bool state)
        {
            // The state flag chooses between the On and Off events. The measurements read
            // afterwards are passed to IsErrors so that any board error reported after the switch
            // is seen here.
            if (state)
                SetEvent(new PredefinedEventContainer.AdjustmentSetRelayOn((byte)relayId));
            else
                SetEvent(new PredefinedEventContainer.AdjustmentSetRelayOff((byte)relayId));

            var measurements = GetMeasurements();
            IsErrors(measurements);
        }

        internal bool CheckRelay(RelayId relayId)
        {
            // The board answers a check by putting an index and a state into temporary measurement
            // slots.
            SetEvent(new PredefinedEventContainer.AdjustmentSetRelayCheck((byte)relayId));
            var measurements = GetMeasurements();
            IsErrors(measurements);
            // True only when the echoed index matches this relay id and the reported state is
            // nonzero. An echo for a different id counts as false.
            if (measurements.GetValue<byte>(IdValueEnum.ID_VALUE_UINT8_TEMPORARY_INDEX) == (byte)relayId && measurements.GetValue<byte>(IdValueEnum.ID_VALUE_UINT8_TEMPORARY_STATE) > 0)
                return true;
            return false;
        }

        internal bool CheckState(StateId stateId)
        {
            // Works the same way as CheckRelay, but with the IO check event and a StateId.
            SetEvent(new PredefinedEventContainer.AdjustmentSetIoCheck((byte)stateId));
            var measurements = GetMeasurements();
            IsErrors(measurements);
            if (measurements.GetValue<byte>(IdValueEnum.ID_VALUE_UINT8_TEMPORARY_INDEX) == (byte)stateId && measurements.GetValue<byte>(IdValueEnum.ID_VALUE_UINT8_TEMPORARY_STATE) > 0)
                return true;
            return false;
        }

        public bool CheckFactoryTest(byte testId)
        {
            // Adjustment mode is entered first, then the factory test runs under its own longer
            // timeout.
            SetEvent(new PredefinedEventContainer.AdjustmentModeEventContainer());
            SetEventAdjustment(new PredefinedEventContainer.AdjustmentFactoryTest(testId), FactoryTestReadTotalTimeoutConstant);
            var measurements = GetMeasurements();
            IsErrors(measurements);
            // The test passes only when the board echoes the same test id and reports a nonzero
            // state.
            return measurements.GetValue<byte>(IdValueEnum.ID_VALUE_UINT8_TEMPORARY_INDEX) == testId && measurements.GetValue<byte>(IdValueEnum.ID_VALUE_UINT8_TEMPORARY_STATE) > 0;
        }

        internal RmsAvgResult MeasureNoScaleRmsAvg(Ranges range)
        {
            // Same sequence as CheckMeasureRmsAvg, but it sends the no-scale measurement event.
            SetEventAdjustment(new PredefinedEventContainer.AdjustmentMeasNoScale((byte)range), CalibrationReadTotalTimeoutConstant);
            var measurements = GetMeasurements();
            IsErrors(measurements);
            return new RmsAvgResult(measurements.GetValue<float>(FindIdValueFromRange(range, false).Item1), measurements.GetValue<float>(FindIdValueFromRange(range, false).Item2));
        }

        public IUTriggerResult CheckTriggerIUMeasure(byte triggerSetup, float measureTimeMin)
        {
            SetEvent(new PredefinedEventContainer.AdjustmentSetTriggerSetup(triggerSetup, measureTimeMin));
            // Waits 200 ms after sending the trigger setup before reading the measurements.
            System.Threading.Thread.Sleep(200);
            var measurements = GetMeasurements();
            IsErrors(measurements);
            // Results are current RMS, voltage RMS and voltage-cutoff time, in that order.
            return new IUTriggerResult(measurements.GetValue<float>(IdValueEnum.ID_VALUE_FLOAT_I_RMS), measurements.GetValue<float>(IdValueEnum.ID_VALUE_FLOAT_U_RMS), measurements.GetValue<float>(IdValueEnum.ID_VALUE_FLOAT_TIME_VOLTAGE_CUTOFF));
        }
        public float CheckFuseBurnTimeMesaure()
        {
            // Sends no event and only reads the current measurement set. Any trigger has to be set
            // up beforehand, for example through CheckTriggerIUMeasure.
            var measurements = GetMeasurements();
            IsErrors(measurements);
            return measurements.GetValue<float>(IdValueEnum.ID_VALUE_FLOAT_TIME_VOLTAGE_CUTOFF);
        }

        internal void SetState(StateId stateId, bool state)
        {
            if (state)
                SetEvent(new PredefinedEventContainer.AdjustmentSetIoOn((byte)stateId));
            else
                SetEvent(new PredefinedEventContainer.AdjustmentSetIoOff((byte)stateId));

            var measurements = GetMeasurements();
            IsErrors(measurements);
        }

        internal void SetAddressMac(MacAddressInterfaceEnum typeInterface, string macAddress)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetAddressMacFrame(typeInterface, macAddress), FrameSimpleReceiveLength);
            CheckConfirmation();
        }

        internal string GetAddressMac(MacAddressInterfaceEnum typeInterface)
        {
            string ret = string.Empty;
            byte[] macAdress;
            // GetSetup always returns a SetupContainerPvm, so this cast gives a usable object.
            SetupContainerPvm setup = GetSetup() as SetupContainerPvm;
            // Only LAN, USB and WiFi are read from the setup. Bluetooth and every other value
            // throw NotImplementedException.
            switch (typeInterface)
            {
                case MacAddressInterfaceEnum.LAN:
                    macAdress = setup.MacAddressLAN;
                    break;
                case MacAddressInterfaceEnum.USB:
                    macAdress = setup.MacAddressUSB;
                    break;
                case MacAddressInterfaceEnum.WiFi:
                    macAdress = setup.MacAddressWIFI;
                    break;
                case MacAddressInterfaceEnum.Bluetooth:
                    throw new NotImplementedException();
                default:
                    throw new NotImplementedException();
            }
            // Formats the first six bytes as upper-case hex pairs separated by hyphens. For
            // example, 0A 1B 2C 3D 4E 5F becomes "0A-1B-2C-3D-4E-5F".
            for (int i = 0; i < 6; ++i)
            {
                ret += string.Format("{0:X2}", macAdress[i]);
                if (i < 5)
                {
                    ret += "-";
                }
            }

            // The string is passed by ref, so the value returned is whatever CheckMacAddress
            // leaves in it.
            FrameBuilder.CheckMacAddress(ref ret);
            return ret;
        }

        internal void ResetDiagnosticTimers()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateResetDiagnosticTimersFrame(), FrameSimpleReceiveLength);
            CheckConfirmation();
        }

        internal void ResetAllSetup()
        {
            // This is the only reset that passes ReadTotalTimeoutConstant explicitly.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateResetAllSetupFrame(), ReadTotalTimeoutConstant, FrameSimpleReceiveLength);
            CheckConfirmation();
        }

        internal void ResetSetupSettings()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateResetSetupSettingsFrame(), FrameSimpleReceiveLength);
            CheckConfirmation();
        }
        /// <summary>
        /// Each typed write converts the value to bytes in MemoryValueRepresentation order and
        /// writes them with the EEPROM write timeout. A byte is written as a one-element array.
        /// </summary>
        public override void WriteSingleToEeprom(ushort address, float data)
        {
            WriteEeprom(address, Conversion.FloatToBytes(data, MemoryValueRepresentation), WriteEepromTotalTimeoutConstant);
        }

        public override void WriteUInt32ToEeprom(ushort address, uint data)
        {
            WriteEeprom(address, Conversion.UIntToBytes(data, MemoryValueRepresentation), WriteEepromTotalTimeoutConstant);
        }

        public override void WriteInt32ToEeprom(ushort address, int data)
        {
            WriteEeprom(address, Conversion.IntToBytes(data, MemoryValueRepresentation), WriteEepromTotalTimeoutConstant);
        }

        public override void WriteUInt16ToEeprom(ushort address, ushort data)
        {
            WriteEeprom(address, Conversion.UShortToBytes(data, MemoryValueRepresentation), WriteEepromTotalTimeoutConstant);
        }

        public override void WriteInt16ToEeprom(ushort address, short data)
        {
            WriteEeprom(address, Conversion.ShortToBytes(data, MemoryValueRepresentation), WriteEepromTotalTimeoutConstant);
        }

        public override void WriteByteToEeprom(ushort address, byte data)
        {
            WriteEeprom(address, new byte[] { data }, WriteEepromTotalTimeoutConstant);
        }
        /// <summary>
        /// Read data in IDVAR type buffer.
        /// </summary>
        /// <param name="idVarType">IDVAR of value.</param>
        /// <param name="arrayLength">Array length in items.</param>
        /// <param name="arrayBufferSize">Array buffer size in bytes.</param>
        /// <param name="columnCount">Array column count.</param>
        public List<Telbetor.Devices.ElvaLix.Containers.SnapShot.SnapShotDataEntry> GetSnapShotArray(IdVarEnum idVarType, ushort arrayLength, ushort arrayBufferSize, byte columnCount)
        {
            // This is the byte size of a single item of the given IDVAR type, used to size and
            // align the chunks.
            var idVarDataLengthInBytes = IdVarSizeDecoder.KeyValuePairs[idVarType];

            //Если колонок 0 или количество данных или размер буфера - хранилища данных равен 0 - то тупо возвращаем пустую коллекцию
            if (columnCount == 0 || arrayLength == 0 || arrayBufferSize == 0)
                return new List<Telbetor.Devices.ElvaLix.Containers.SnapShot.SnapShotDataEntry>();

            // The buffer must hold at least one whole item. Otherwise the rounding below would
            // give a zero chunk size.
            if (arrayBufferSize < idVarDataLengthInBytes)
                throw new ArgumentException(base.Device.Name + " argument arrayBufferSize cannot be lower than idVarSize");

            byte[] snapShotData = null;
            // Example: with 4-byte items, a 30-byte buffer and 10 items, remainToRead is 40 and
            // parSize is rounded down to 28, so two chunks of 28 and 12 bytes are read.
            int remainToRead = idVarDataLengthInBytes * arrayLength;
            int parSize = arrayBufferSize / idVarDataLengthInBytes * idVarDataLengthInBytes; /*round to snap shot data size*/ ;
            List<Devices.ElvaLix.Containers.SnapShot.SnapShotDataEntry> snapShotDataEntry = new List<Telbetor.Devices.ElvaLix.Containers.SnapShot.SnapShotDataEntry>();
            /*ТИРЕ знак зависит от выбранного соединения*/
            byte columnNumber = 0x01;
            //стартовый адрес
            int startIndex = 0;
            while (remainToRead > 0)
            {
                //Считываем 
                int size = Math.Min(remainToRead, parSize);
                remainToRead -= size;
                // The start value is an item index, not a byte offset. In the example above, chunk
                // 0 starts at 0 and chunk 1 starts at 28 / 4 = 7.
                CommunicateWithCrcConfirmation(FrameBuilder.CreateGetArrayMeasurementsFrame((ushort)(startIndex * parSize / idVarDataLengthInBytes), (ushort)size, columnNumber), ReadTotalTimeoutConstant, 0);
                // Chunks are appended in read order, so snapShotData holds the whole array before
                // it is parsed.
                snapShotData = snapShotData == null ? FrameRootReceived : snapShotData.Concat(FrameRootReceived).ToArray();
                startIndex++;
            }
            try
            {
                snapShotDataEntry = new PVM1530SnapShot().ParseResultFrame(snapShotData);
            }
            catch (Exception ex)
            {
                // The rethrown exception keeps the parser's message and carries the original
                // exception as its inner exception.
                throw new Exception(ex.Message, ex);
            }
            return snapShotDataEntry;
        }
    }
}
