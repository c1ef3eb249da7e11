/*
 * Implements the measurement-board commands on top of the ElvaLix serial transport: switching and
 * checking relays and I/O bits, RMS and average measurements, reading the setup block, and writing
 * calibration dates, MAC addresses and resets. Event commands go out through SetEvent.
 * GetMeasurements then fetches the reply container, IsErrors is applied to it, and values are read
 * from it by IdValueEnum keys chosen from the measurement range. Frame commands send a
 * FrameBuilder frame through CommunicateWithCrcConfirmation, then call CheckConfirmation or, for
 * the setup block, GetReceivedFrameWithLength. The calibration-date and MAC getters all go through
 * GetSetup, so each one costs a full setup read.
 */
using System;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard
{
    public class MIC2511MeasBoardSerialPortCommunication<TFrameBuilder> : ElvaLixSerialPortCommunication<TFrameBuilder> where TFrameBuilder : MIC2511MeasBoardFrameBuilder, new()
    {
        /// <summary>
        /// Время в мс ожидания завершения отправки команды после получения последнего байта ответа.
        /// </summary>
        protected override UInt32 ReadTotalTimeoutConstant => MIC2511CommunicationTimeouts.MIC2511MeasBoardCommunicationTimeout;

        protected UInt32 CalibrationReadTotalTimeoutConstant => MIC2511CommunicationTimeouts.MIC2511MeasBoardCalibrationTimeout;

        protected override UInt32 UpgradeReadTotalTimeout => MIC2511CommunicationTimeouts.MIC2511MeasBoardUpgradeTimeout;

        /// <summary>
        /// True sends the relay-on event and false sends the relay-off event, each carrying the
        /// enum's byte value as the relay number. The reply container is then fetched and passed to
        /// IsErrors before the method returns.
        /// </summary>
        internal void SetRelay(MIC2511.MeasBoard.Enums.RelayId relayId, Boolean state)
        {
            if (state)
            {
                SetEvent(new PredefinedEventContainer.AdjustmentSetRelayOn((Byte)relayId));
            }
            else
            {
                SetEvent(new PredefinedEventContainer.AdjustmentSetRelayOff((Byte)relayId));
            }
            MeasurementsContainer containerCurrent = GetMeasurements();
            IsErrors(containerCurrent);
        }

        /// <summary>
        /// Sends the relay-check event and treats the reply as an echo. The result is true only
        /// when MeasureInCounter equals the requested relay number and MeasureStart is non-zero.
        /// For example, relayId 3 with counter 3 and start 1 gives true, and counter 2 gives false.
        /// </summary>
        internal Boolean CheckRelay(MIC2511.MeasBoard.Enums.RelayId relayId)
        {
            SetEvent(new PredefinedEventContainer.AdjustmentSetRelayCheck((Byte)relayId));
            MeasurementsContainer container = GetMeasurements();
            IsErrors(container);
            // MeasureStart is read as a Byte, so the <= 0 test is true only for zero.
            if ((container.GetValue<Byte>(IdValueEnum.MeasureInCounter) != (Byte)relayId) ||
                (container.GetValue<Byte>(IdValueEnum.MeasureStart) <= 0))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uses the same echo test as CheckRelay, applied to an I/O bit through the IO-check event.
        /// For example, stateId 5 gives true only if MeasureInCounter reads 5 and MeasureStart is
        /// non-zero.
        /// </summary>
        internal Boolean CheckState(MIC2511.MeasBoard.Enums.StateId stateId)
        {
            SetEvent(new PredefinedEventContainer.AdjustmentSetIoCheck((Byte)stateId));
            MeasurementsContainer container = GetMeasurements();
            IsErrors(container);
            if ((container.GetValue<Byte>(IdValueEnum.MeasureInCounter) != (Byte)stateId) ||
                (container.GetValue<Byte>(IdValueEnum.MeasureStart) <= 0))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Mirrors SetRelay for I/O bits: it sends the on or off event with the bit number, then
        /// fetches the reply container and passes it to IsErrors.
        /// </summary>
        internal void SetState(MIC2511.MeasBoard.Enums.StateId stateId, Boolean state)
        {
            if (state)
            {
                SetEvent(new PredefinedEventContainer.AdjustmentSetIoOn((Byte)stateId));
            }
            else
            {
                SetEvent(new PredefinedEventContainer.AdjustmentSetIoOff((Byte)stateId));
            }
            MeasurementsContainer container = GetMeasurements();
            IsErrors(container);
        }

        /// <summary>
        /// Inclusive bound check of the range's byte value against RangesMinMax.UMin to UMax;
        /// IsRangeI below does the same with IMin to IMax.
        /// </summary>
        internal Boolean IsRangeU(MIC2511.MeasBoard.Enums.Ranges range)
        {
            return (((Byte)range >= (int)MIC2511.MeasBoard.Enums.RangesMinMax.UMin) && ((Byte)range <= (int)MIC2511.MeasBoard.Enums.RangesMinMax.UMax));
        }

        internal Boolean IsRangeI(MIC2511.MeasBoard.Enums.Ranges range)
        {
            return (((Byte)range >= (int)MIC2511.MeasBoard.Enums.RangesMinMax.IMin) && ((Byte)range <= (int)MIC2511.MeasBoard.Enums.RangesMinMax.IMax));
        }

        /// <summary>
        /// Является ли предел измерений милиамперным
        /// </summary>
        /// <param name="range">Предел измерений</param>
        /// <returns></returns>
        internal Boolean IsRangeUnFlt(MIC2511.MeasBoard.Enums.Ranges range)
        {
            // This is a bit test, not a bounds check: any range whose byte value shares a set bit
            // with ITypeUnfltFlag counts, whatever its other bits are.
            return (((Byte)range & (int)MIC2511.MeasBoard.Enums.RangesMinMax.ITypeUnfltFlag) > 0);
        }

        /// <summary>
        /// Найти нужные Id в зависимости от предела измерений
        /// </summary>
        /// <param name="range">Предел измерений</param>
        /// <param name="noScale"> </param>
        /// <returns></returns>
        internal (IdValueEnum idRmsValue, IdValueEnum idAvgValue) FindIdValueFromRange(MIC2511.MeasBoard.Enums.Ranges range, Boolean noScale)
        {
            IdValueEnum idAvgValue;
            IdValueEnum idRmsValue;
            // Order matters here. The unfiltered current test must come before the plain IsRangeI
            // branch, because that branch would otherwise also match those ranges and map them to
            // the scaled current ids.
            if (IsRangeU(range))
            {
                idAvgValue = IdValueEnum.AdjustmentMeasAvgScaleU;
                idRmsValue = IdValueEnum.AdjustmentMeasRmsScaleU;
            }
            else if (IsRangeI(range) && IsRangeUnFlt(range))
            {
                idAvgValue = IdValueEnum.AdjustmentMeasAvgNoScaleI;
                idRmsValue = IdValueEnum.AdjustmentMeasRmsNoScaleI;
            }
            else if (IsRangeI(range))
            {
                idAvgValue = IdValueEnum.AdjustmentMeasAvgScaleI;
                idRmsValue = IdValueEnum.AdjustmentMeasRmsScaleI;
            }
            else
            {
                throw new NotImplementedException();
            }
            return (idRmsValue, idAvgValue);
        }

        /// <summary>
        /// Проверить среднеквадратичное и среднее значение со скалярным коэффициентом
        /// </summary>
        /// <param name="range">Предел измерений</param>
        /// <returns>Класс RmsAvgResult со среднеквадратичным и средним значениями и уровнем схожести</returns>
        internal RmsAvgResult CheckMeasureRmsAvg(MIC2511.MeasBoard.Enums.Ranges range)
        {
            // The scaled-measure event is sent before the range is classified. For a range with no
            // ids, the device still receives the command, and the NotImplementedException from
            // FindIdValueFromRange comes afterwards.
            SetEvent(new PredefinedEventContainer.AdjustmentMeasScale((Byte)range));
            MeasurementsContainer container = GetMeasurements();
            IsErrors(container);

            return new RmsAvgResult(
                 container.GetValue<Single>(FindIdValueFromRange(range, true).idRmsValue),
                 container.GetValue<Single>(FindIdValueFromRange(range, true).idAvgValue)
                 );
        }
        /// <summary>
        /// Измерить среднеквадратичное и среднее значение без скалярного коэффициента
        /// </summary>
        /// <param name="range">Предел измерения</param>
        internal RmsAvgResult MeasureNoScaleRmsAvg(MIC2511.MeasBoard.Enums.Ranges range)
        {
            // Differs from CheckMeasureRmsAvg only in the event sent; the ids read back come from
            // the same range mapping.
            SetEvent(new PredefinedEventContainer.AdjustmentMeasNoScale((Byte)range));
            MeasurementsContainer container = GetMeasurements();
            IsErrors(container);

            return new RmsAvgResult(
                 container.GetValue<Single>(FindIdValueFromRange(range, false).idRmsValue),
                 container.GetValue<Single>(FindIdValueFromRange(range, false).idAvgValue)
                 );
        }

        /// <summary>
        /// Чтение настроек
        /// </summary>
        /// <returns></returns>
        internal SetupContainerBase GetSetup()
        {
            // The buffer holds the full Size of 254 bytes. The loop runs Size / PageFrameSize =
            // 254 / 127 = 2 times, requesting page 0 and page 1 and copying them to offsets 0 and
            // 127.
            byte[] frame = new Byte[Communication.Eeprom.Families.MIC2511.MeasBoard.SetupContainer.Size];
            for (Byte i = 0; (i < SetupContainer.Size / SetupContainer.PageFrameSize); i++)
            {
                // Each page is a separate CRC-confirmed exchange that expects PageFrameSize bytes.
                // The copy takes the received bytes of that same exchange, so it must follow it
                // directly.
                CommunicateWithCrcConfirmation(FrameBuilder.CreateGetSetupFrame(i), SetupContainer.PageFrameSize);
                GetReceivedFrameWithLength(SetupContainer.PageFrameSize).CopyTo(frame, i * SetupContainer.PageFrameSize); ;
            }
            // Parsing starts only once both pages are in place, because the SetupContainer
            // constructor rejects a frame whose length is not Size.
            return new SetupContainer(frame);
        }

        internal DateTime GetLastCalibrationTime()
        {
            // Each call does a full two-page setup read; GetCalibrationTime below takes both dates
            // from a single read.
            return GetSetup().LastCalibration;
        }

        internal DateTime GetNextCalibrationTime()
        {
            return GetSetup().NextCalibration;
        }

        internal CalibrationDateContainer GetCalibrationTime()
        {
            var setup = GetSetup();
            return new CalibrationDateContainer(setup.LastCalibration, setup.NextCalibration);
        }

        internal void SetNextCalibrationTime(DateTime nextCalibrationTime)
        {
            // Dates are sent as whole days since 1 January 2000. The ushort cast drops the
            // fractional day, and dates before the base clamp to 0. For example, 11 January 2000
            // at 12:00 is 10.5 days and is sent as 10.
            DateTime baseDate = new DateTime(2000, 1, 1);
            var count = (nextCalibrationTime - baseDate).TotalDays;
            count = count < 0 ? 0 : count;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetNextCalibrationTimeFrame((ushort)count), FrameSimpleReceiveLength);
            CheckConfirmation();
        }

        internal void SetLastCalibrationTime(DateTime lastCalibrationTime)
        {
            // Uses the same day count as SetNextCalibrationTime, sent in the last-calibration
            // frame.
            DateTime baseDate = new DateTime(2000, 1, 1);
            var count = (lastCalibrationTime - baseDate).TotalDays;
            count = count < 0 ? 0 : count;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetLastCalibrationTimeFrame((ushort)count), FrameSimpleReceiveLength);
            CheckConfirmation();
        }

        internal void SetAddressMac(MacAddressInterfaceEnum typeInterface, string macAddress)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetAddressMacFrame(typeInterface, macAddress), FrameSimpleReceiveLength);
            CheckConfirmation();
        }

        internal string GetAddressMac(MacAddressInterfaceEnum typeInterface)
        {
            var result = string.Empty;
            var macAddressArray = new Byte[6];
            // The MAC address is taken from a full setup read rather than from a dedicated query.
            var setup = GetSetup() as SetupContainer;
            switch (typeInterface)
            {
                case MacAddressInterfaceEnum.LAN:
                    macAddressArray = setup.MacAddressLAN;
                    break;
                case MacAddressInterfaceEnum.USB:
                    macAddressArray = setup.MacAddressUSB;
                    break;
                case MacAddressInterfaceEnum.WiFi:
                    macAddressArray = setup.MacAddressWIFI;
                    break;
                case MacAddressInterfaceEnum.Bluetooth:
                // Bluetooth has no field in the setup block and shares the default branch, so it
                // throws like any unlisted interface.
                default:
                    throw new NotImplementedException();
            }

            // Formats six upper-case hex pairs joined by hyphens. For example, bytes 0x0A, 0x1B,
            // 0x2C, 0x3D, 0x4E, 0x5F give 0A-1B-2C-3D-4E-5F.
            for (var i = 0; i < 6; i++)
            {
                result += $"{macAddressArray[i]:X2}";
                if (i < 5)
                {
                    result += "-";
                }
            }
            // The string is passed by ref, so CheckMacAddress may replace it before it is
            // returned.
            FrameBuilder.CheckMacAddress(ref result);

            return result;
        }

        /// <summary>
        /// This method, ResetSetupSettings and ClearMemory follow one pattern: send the builder's
        /// frame, expect FrameSimpleReceiveLength bytes back, then call CheckConfirmation.
        /// </summary>
        internal void ResetDiagnosticTimers()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateResetDiagnosticTimersFrame(), FrameSimpleReceiveLength);
            CheckConfirmation();
        }

        internal void ResetAllSetup()
        {
            // Unlike the other reset commands, this call uses the overload that also takes a
            // timeout, passing the ordinary ReadTotalTimeoutConstant.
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
}
