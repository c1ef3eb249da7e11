/*
 * Drives the FT01 flash test board over the ElvaLix serial protocol. It switches relays and output
 * states, reads status, version, device type and RAM sample buffers, writes PAT text fields to
 * EEPROM, and upgrades firmware. Writes go out as events through SetEvent, and reads go through
 * EEPROM requests or request frames built by FrameBuilder. The two ExecuteSendAndReceive overrides
 * put the FT01 timeout and inter-frame gap on every argument object passed through them, whatever
 * the caller set. A firmware upgrade runs the erase step, then each page, then the CRC completion,
 * in that order.
 */
using Telbetor.Communication.UartCommunication;
using Telbetor.Communication.UartCommunication.IBProtocol;
using Telbetor.Communication.UartCommunication.Packet;
using Telbetor.Core.Extensions;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Communication.LibFunc;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.ElvaLix.Communication;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.IO.SerialCommunication;
using System.Buffers.Binary;
using System.IO;
using System.Text;
using static Telbetor.Devices.Eeprom.EepromDeviceSerialPortCommunication;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01
{
    public class FT01FlashTestBoardSerialPortCommunication<TFrameBuilder> : ElvaLixSerialPortCommunication<TFrameBuilder>
        where TFrameBuilder : FT01FlashTestBoardFrameBuilder, new()
    {
        /// <summary>
        /// Builds a single software-register write. The state argument picks whether the set mask
        /// or the reset mask seeds the register, and then only the flag for relayId is added.
        /// </summary>
        public void SetRelay(RelayId relayId, bool state)
        {
            var flags = new FT01FlashTestBoardSoftwareRegisterFlags(state ?
                FT01FlashTestBoardCommands.AdjustmentSetSoftwareRegister.SetBitMask :
                FT01FlashTestBoardCommands.AdjustmentSetSoftwareRegister.ResetBitMask);

            // Assigning 0 clears the upper half of the register.
            flags.Mask = 0;

            // An id outside these cases still sends the register, but with no relay flag added.
            switch (relayId)
            {
                case RelayId.RELAY_OUTPUT: flags.RelayOutput = true; break;
                case RelayId.RELAY_MEAS_U_INDUCTOR: flags.RelayMeasUInductor = true; break;
                case RelayId.RELAY_MEAS_U_COPPER: flags.RelayMeasUCopper = true; break;
                case RelayId.RELAY_MEAS_I: flags.RelayMeasI = true; break;
                case RelayId.RELAY_INTERFACE: flags.RelayInterface = true; break;
                case RelayId.RELAY_ADAPTATION_CC: flags.RelayAdaptationCc = true; break;
                case RelayId.RELAY_ADAPTATION_W: flags.RelayAdaptationW = true; break;
                case RelayId.RELAY_CCS: flags.RelayCcs = true; break;
            }

            // The mask bits and the relay flag travel together in one event.
            SetEvent(new AdjustmentSetSoftwareRegisterEventContainer(flags.Register));
        }

        /// <summary>
        /// Returns true if either of two data-list entries for the relay is nonzero: the entry at
        /// the relay number, or the entry 16 places after it. For relay number 3, index 3 is
        /// checked and then index 19.
        /// </summary>
        public bool CheckRelay(RelayId relayId)
        {
            // Rejected with InvalidRelayIdException before the data list is fetched.
            if (relayId == RelayId.RELAY_INTERFACE)
                throw new InvalidRelayIdException(relayId);

            var dataList = GetDatalist();

            // ElementAtOrDefault turns an index past the end of the list into the default value,
            // which converts to false instead of throwing.
            var state = Convert.ToBoolean(dataList.ElementAtOrDefault((int)FT01FlashTestBoardRelayController.RelayIdToRelayNumber(relayId)));

            if (state)
                return state;
            else
                return Convert.ToBoolean(dataList.ElementAtOrDefault((int)(FT01FlashTestBoardRelayController.RelayIdToRelayNumber(relayId) + 16)));
        }

        /// <summary>
        /// Read-only states are refused here before anything is sent. The id is narrowed to a byte
        /// for the event, so only its low byte is sent.
        /// </summary>
        public void SetState(StateId stateId, bool state)
        {
            if (FT01Directory.StatesReadOnly.Contains((int)stateId))
                throw new ReadOnlyStateException(stateId);

            SetEvent(new PredefinedEventContainer.AdjustmentSetOutputState((byte)stateId, state));
        }

        /// <summary>
        /// Fetches a new event on each call, decodes its status word into named flags and returns
        /// the flag for stateId. Any id without a case here returns false.
        /// </summary>
        public bool CheckState(StateId stateId)
        {
            var registers = new FT01FlashTestBoardStateRegisters(GetEvent().SeriesAndFormsStatus);
            var state = false;

            switch (stateId)
            {
                case StateId.ME_BOARD_UI_12V: state = registers.StatusRegisterStates.MeBoardUi12v; break;
                case StateId.ME_BOARD_UI_SL: state = registers.StatusRegisterStates.MeBoardUiSl; break;
                case StateId.ME_BOARD_RLY_STATES: state = registers.StatusRegisterStates.MeBoardRelayStates; break;
                case StateId.ME_BOARD_OPTOS_STATES: state = registers.StatusRegisterStates.MeBoardOptoStates; break;
                case StateId.ME_BOARD_OTHER_HARDWARE: state = registers.StatusRegisterStates.MeBoardOtherHardware; break;
                case StateId.BATT_OFF: state = registers.StatusRegisterStates.BattOff; break;
                case StateId.BATT_CHARGING_ERRORS: state = registers.StatusRegisterStates.BattChargingErrors; break;
                case StateId.BATT_CALIBRATION: state = registers.StatusRegisterStates.BattcCalibration; break;
            }

            return state;
        }

        /// <summary>
        /// Metoda pozwalająca określić typ urządzenia
        /// </summary>
        /// <returns>"RPE/MZC" zależy od typu urządzenia</returns>
        public string ObtainDeviceType()
        {
            // Reads the PAT device type field from EEPROM and asks for a full DataAnswer length of
            // bytes.
            var data = SendAndReceiceProperCommunicationPacket(new SendAndReceiveProperElvalixProtocolCommunicationPacketsArgs(FT01FlashTestBoardCommands.GetEeprom.GetEepromMemoryCommand(EepromMemoryFt01.PAT, EepromAddressFt01.PAT.DeviceType), ProperCommunicationIbProtocolPackets.DataAnswer.NumberOfBytes));

            // Trim strips only whitespace, and null characters are not whitespace, so any trailing
            // nulls remain after Trim and are passed to Deleteend.
            return Encoding.ASCII.GetString(data).Trim().Deleteend('\0');
        }

        public FT01FlashTestBoardStatusContainer GetStatus()
        {
            var statusContainer = new FT01FlashTestBoardStatusContainer();
            // The status is the first two answer bytes read little-endian. With fewer than two
            // data bytes, ReadUInt16 throws EndOfStreamException.
            var packet = FrameBuilder.RequestCommandFrameCreator(FT01FlashTestBoardCommands.GetState.Command);
            var answerData = SendAndReceiveCommunicationPacket(packet);
            var dataAnswer = ProperCommunicationIbProtocolPackets.DataAnswer.ParseAndPackParameters(answerData);

            using (var memoryStream = new MemoryStream(dataAnswer.DataBytes))
            using (var binaryReader = new BinaryReader(memoryStream))
            {
                statusContainer.Status = binaryReader.ReadUInt16();
            }

            return statusContainer;
        }

        public FT01FlashTestBoardVersionContainer GetVersion()
        {
            var versionContainer = new FT01FlashTestBoardVersionContainer();
            // Reads the PAT device name field, which holds the version text further in.
            var data = SendAndReceiceProperCommunicationPacket(new SendAndReceiveProperElvalixProtocolCommunicationPacketsArgs(FT01FlashTestBoardCommands.GetEeprom.GetEepromMemoryCommand(EepromMemoryFt01.PAT, EepromAddressFt01.PAT.DeviceName), ProperCommunicationIbProtocolPackets.DataAnswer.NumberOfBytes));

            // Keeps the seven bytes that follow SkipBytes(10). If the answer is shorter, Take
            // returns fewer bytes.
            var buffer = data.SkipBytes(10).Take(7).ToArray();

            // Each byte becomes one ASCII character with no trimming, so any padding stays in the
            // string.
            versionContainer.Dictionary = new string(Encoding.ASCII.GetChars(buffer).ToArray());

            return versionContainer;
        }

        public void ResetSetupSettings()
        {
            // Goes through this class's override, so the FT01 timeout and frame gap apply.
            ExecuteSendAndReceiveProperElvalixProtocolCommunicationPackets(new SendAndReceiveProperElvalixProtocolCommunicationPacketsArgs(FT01FlashTestBoardCommands.ResetSetupSettings.Command));
        }

        public void ClearMemory()
        {
            // Uses the no-rollover argument variant. The override still sets its timing, as for
            // the other commands.
            ExecuteSendAndReceiveProperElvalixProtocolCommunicationPackets(new SendAndReceiveProperElvalixProtocolCommunicationPacketsArgsWithNoRollOver(FT01FlashTestBoardCommands.ClearMemory.Command));
        }

        /// <summary>
        /// Reads one float per request at consecutive 4-byte addresses, so
        /// ElvaLixConsts.SampleCount round trips are made.
        /// </summary>
        public RamBufferContainer RamBufferRead(DataSource dataSource)
        {
            // Sized to the sample count, with one slot filled by each request in the loop.
            var ramBuffer = new RamBufferContainer(ElvaLixConsts.SampleCount);

            FixPointFloat32 value;
            // Only the integer view of FixPointFloat32 is used, to hold the start address of the
            // chosen buffer. Any source other than Waveform reads the RMS buffer.
            value.IValue = dataSource == DataSource.Waveform ? (int)FT01FlashTestBoardCommands.RamBufferAddresses.WAVEFORM : (int)FT01FlashTestBoardCommands.RamBufferAddresses.RMS;

            for (var i = 0; i < ElvaLixConsts.SampleCount; i++)
            {
                // Sample i sits i floats past the start, so i = 2 reads from start + 8.
                var address = value.IValue + sizeof(float) * i;

                // The address goes out as four bytes in host byte order, as produced by
                // BitConverter.
                var answer = SendAndReceiveCommunicationPacket(FrameBuilder.RequestCommandFrameCreator(FT01FlashTestBoardCommands.Read.Command, BitConverter.GetBytes(address)));

                // The answer is parsed for four data bytes, which are decoded as a float in host
                // byte order.
                var data = ProperCommunicationIbProtocolPackets.DataAnswer.ParseAndPackParameters(answer, sizeof(float)).DataBytes;

                ramBuffer[i] = BitConverter.ToSingle(data, 0);
            }

            return ramBuffer;
        }

        /// <summary>
        /// Metoda zapisuje dane do urządzenia
        /// </summary>
        /// <param name="beginningPAT">Adres początkowy (pod którym znajduje się rekord PAT)</param>
        /// <param name="aData">Tablica bajtów zawierająca dane do zapisania w urządzeniu</param>
        public void WriteIntoSecondRecord(int beginningPAT, byte[] aData)
        {
            // aData is cut into four consecutive fields of 7, 17, 17 and 13 bytes, 54 in all. A
            // shorter array makes Array.Copy throw before anything is written.
            var patName = new byte[7];
            var patGroupName = new byte[17];
            var patLocation = new byte[17];
            var patMeasurementName = new byte[13];

            Array.Copy(aData, 0, patName, 0, patName.Length);
            Array.Copy(aData, 7, patGroupName, 0, patGroupName.Length);
            Array.Copy(aData, 24, patLocation, 0, patLocation.Length);
            Array.Copy(aData, 41, patMeasurementName, 0, patMeasurementName.Length);

            // Each field goes to its record offset plus 11, counted from beginningPAT. With
            // beginningPAT 0x100, the name goes to 0x146, the group name to 0x159, the location to
            // 0x17A and the measurement name to 0x1AE. The writes run one after another, so a
            // failure in a later write leaves the earlier fields already sent.
            Field.EepromMemoryWriteData(beginningPAT + 0x3B + 11, Communication(), patName);
            Field.EepromMemoryWriteData(beginningPAT + 0x4E + 11, Communication(), patGroupName);
            Field.EepromMemoryWriteData(beginningPAT + 0x6F + 11, Communication(), patLocation);
            Field.EepromMemoryWriteData(beginningPAT + 0xA3 + 11, Communication(), patMeasurementName);
        }

        /// <summary>
        /// Static pass-through to the shared library CRC routine, so it can be called without a
        /// connection instance.
        /// </summary>
        public static uint CrcCcittXmodem(byte[] buff, uint crc)
        {
            return LibFunctionsSharedObject.CrcCcittXmodem(buff, crc);
        }

        #region upgrade

        /// <summary>
        /// Upgrade Flash Test board firmware version, step 1.
        /// This command erase memory and enter device into Boot-Loader mode.
        /// After this command are sent:
        /// 1) pages (page size = 1/4 page) - 0x2000 bytes per command (software sends all bytes, in transport layer 
        /// command is divide into packets of 1012 bytes which normally are startup requests). 
        /// 2) command for complete updating with CRC of binary bytes (final check on device side)
        /// Timeout for this command is 11 second. 
        /// Software have boot version 0.62 "update"    
        /// </summary>
        public void UpgradeEraseMemoryEnterCalibrationMode()
        {
            // Calls base directly, because this class's override would replace the upgrade timeout
            // with the 2500 ms calibration timeout. For the same reason the frame gap is set here
            // by hand. The timeout is narrowed to ushort, so it must fit within 65535 ms.
            var args = new SendAndReceiveProperElvalixProtocolCommunicationPacketsArgsWithTimeoutNoResponseException(
                    FT01FlashTestBoardCommands.UpgradeEraseFlashEnterCalibrationMode.Command,
                    (ushort)FT01UpgradeFlashSoftwareConsts.UpgradeFlashTimeout);
            args.InterFrameSeparationInMs = FT01CommunicationTimeouts.FT01InterFrameSeparation;

            base.ExecuteSendAndReceiveProperElvalixProtocolCommunicationPackets(args);
        }

        /// <summary>
        /// Replaces the timeout and inter-frame gap on every args object with the FT01 values. Code
        /// that needs a different timeout has to call the base method, as the erase step does.
        /// </summary>
        public override void ExecuteSendAndReceiveProperElvalixProtocolCommunicationPackets(SendAndReceiveProperElvalixProtocolCommunicationPacketsArgs args)
        {
            args.TimeoutInMs = FT01CommunicationTimeouts.FT01CCalibrationTimeout;
            args.InterFrameSeparationInMs = FT01CommunicationTimeouts.FT01InterFrameSeparation;

            base.ExecuteSendAndReceiveProperElvalixProtocolCommunicationPackets(args);
        }

        /// <summary>
        /// Applies the same timing to commands that expect no response.
        /// </summary>
        public override void ExecuteSendAndReceiveProperElvalixProtocolCommunicationPacketsNoResponse(SendAndReceiveProperElvalixProtocolCommunicationPacketsArgs args)
        {
            args.TimeoutInMs = FT01CommunicationTimeouts.FT01CCalibrationTimeout;
            args.InterFrameSeparationInMs = FT01CommunicationTimeouts.FT01InterFrameSeparation;

            base.ExecuteSendAndReceiveProperElvalixProtocolCommunicationPacketsNoResponse(args);
        }

        /// <summary>
        /// Upgrade Flash Test board firmware version, step 2.
        /// This command send one page (page size = 1/4 page) 0x2000 bytes (8192 bytes)    
        /// </summary>
        /// <param name="pageNumber">Page number of sending page (0 ... 127) </param>
        /// <param name="oneQuarterPage">Bytes of one quarter page (page size = 1/4 page) 0x2000 bytes (8192 bytes)</param>
        public void UpgradeSendPage(ushort pageNumber, byte[] oneQuarterPage)
        {
            // CreateUpgradePageCommand builds the command layout. Sending it through the override
            // uses the 2500 ms FT01 timeout.
            var command = CreateUpgradePageCommand(pageNumber, oneQuarterPage);

            ExecuteSendAndReceiveProperElvalixProtocolCommunicationPackets(new SendAndReceiveProperElvalixProtocolCommunicationPacketsArgs(command));
        }

        /// <summary>
        /// Upgrade Flash Test board firmware version, step 3.
        /// This command complete software update.    
        /// </summary>
        public void UpgradeSendCrcAndComplete(ushort crc)
        {
            var buffer = new byte[2];
            // The CRC goes out little-endian, so 0x1234 is sent as 0x34, 0x12.
            BinaryPrimitives.WriteUInt16LittleEndian(buffer, crc);

            ExecuteSendAndReceiveProperElvalixProtocolCommunicationPackets(new SendAndReceiveProperElvalixProtocolCommunicationPacketsArgs(FT01FlashTestBoardCommands.UpgradeComplete.Command, buffer));
        }

        #endregion
    }
}
