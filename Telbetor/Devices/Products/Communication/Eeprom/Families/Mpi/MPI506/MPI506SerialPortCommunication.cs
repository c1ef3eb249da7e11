/*
 * Drives an MPI506 device over a serial link: request frames come from FrameBuilder, and replies
 * are decoded from GetReceivedFrame at fixed offsets. Most commands follow one pattern: call
 * CommunicateWithCrcConfirmation with a timeout and an expected reply length, then either call
 * CheckConfirmation on a one-byte reply or read floats from the reply. The three-argument calls go
 * through the override here, which restarts the port and retries once on a no-response or port
 * error. GetSetup and GetServiceCounters instead copy the raw input buffer and skip its three
 * leading bytes.
 */
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Hal;
using Telbetor.IO.SerialCommunication;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506
{
    /// <summary>
    /// TFrameBuilder supplies every request frame through FrameBuilder, and must be an
    /// MPI506FrameBuilder with a parameterless constructor.
    /// </summary>
    public class MPI506SerialPortCommunication<TFrameBuilder> : PAT86SerialPortCommunication<TFrameBuilder>
        where TFrameBuilder : MPI506FrameBuilder, new()
    {
        /// <summary>
        /// Rozmiar bufora
        /// </summary>
        public const int BufferSize = 150;
        
        /// <summary>
        /// The base constructor runs first, so the port already exists when its link type is set
        /// here, before any command is sent.
        /// </summary>
        public MPI506SerialPortCommunication()
        {
            SerialPort.LinkType = LinkType.MPI506;
        }

        /// <summary>
        /// Eleven counters, the same count as the entries GetServiceCounters decodes.
        /// </summary>
        public ushort MPI506ServiceCountersNumberOf => 11;
        /// <summary>
        /// Passed directly as the reply length, not through GetFrameReceiveLength; the decoded
        /// counter fields use 38 of these bytes.
        /// </summary>
        public ushort MPI506ServiceCountersFrameLen => 40;

        /// <summary>
        /// Default reply timeout for the short commands; longer measurements pass their own values,
        /// from 1500 up to 10000.
        /// </summary>
        protected override uint ReadTotalTimeoutConstant => 1000;

        public override PatProtocolVersion PatProtocolVersion { get; set; }
        
        /// <summary>
        /// Swaps in short timeouts with no write delay, runs the identification exchange and then
        /// restores the saved timeouts. The name is decoded as ASCII from
        /// ObtaintDeviceNameIndexOfByteStart, and its length is BytesRead minus
        /// FrameReceiveAdditionalsBytes minus 2 more bytes.
        /// </summary>
        public override string ObtainDeviceName()
        {
            // The current values are copied field by field so they can be written back after the
            // exchange.
            var prevTimeouts = new CommunicationTimeouts
            {
                ReadIntervalTimeout = SerialPort.Timeouts.ReadIntervalTimeout,
                ReadTotalTimeoutConstant = SerialPort.Timeouts.ReadTotalTimeoutConstant,
                ReadTotalTimeoutMultiplier = SerialPort.Timeouts.ReadTotalTimeoutMultiplier,
                WriteTotalTimeoutConstant = SerialPort.Timeouts.WriteTotalTimeoutConstant,
                WriteTotalTimeoutMultiplier = SerialPort.Timeouts.WriteTotalTimeoutMultiplier
            };

            //tymczasowo ustawienie krótkich timeoutów
            var newCommTimeouts = new CommunicationTimeouts
            {
                ReadIntervalTimeout = 0,
                ReadTotalTimeoutConstant = 300,
                ReadTotalTimeoutMultiplier = 10,
                WriteTotalTimeoutConstant = 500,
                WriteTotalTimeoutMultiplier = 200
            };
            CommunicationDelays commDelays = new() { DelayMsBeforeSerialPortWrite = 0 };
            SerialPort.SetTimeouts(newCommTimeouts, commDelays);
            SerialPort.SetPortProperties();

            // komunikowanie się
            CommunicateWithCrcConfirmation(FrameBuilder.CreateIdentificationFrame(), ObtaintDeviceNameReceiveLength);

            //powrócenie timeoutów do poprzednich
            SerialPort.SetTimeouts(prevTimeouts, commDelays);
            SerialPort.SetPortProperties();

            // przekształcanie
            return Encoding.ASCII.GetString(GetReceivedFrame, ObtaintDeviceNameIndexOfByteStart, SerialPort.BytesRead - FrameReceiveAdditionalsBytes - 2);
        }

        /// <summary>
        /// Waits up to 9000 for an 8-byte reply holding two floats; the floats at offsets 0 and 4
        /// go into RmsAvgResult in that order.
        /// </summary>
        internal RmsAvgResult CheckMeasureRmsAvg(byte range)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateCheckMeasureRmsAvgFrame(range), 9000, GetFrameReceiveLength(8));

            return new RmsAvgResult(BitConverter.ToSingle(GetReceivedFrame, 0), BitConverter.ToSingle(GetReceivedFrame, 4));
        }

        /// <summary>
        /// Same exchange and decoding as CheckMeasureRmsAvg, but with the no-scale frame.
        /// </summary>
        internal RmsAvgResult MeasureNoScaleRmsAvg(byte range)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureNoScaleRmsAvgFrame(range), 9000, GetFrameReceiveLength(8));

            return new RmsAvgResult(BitConverter.ToSingle(GetReceivedFrame, 0), BitConverter.ToSingle(GetReceivedFrame, 4));
        }

        /// <summary>
        /// Expects a one-byte reply, which CheckConfirmation then checks; the other generator and
        /// setup setters follow the same pattern with their own frames and timeouts.
        /// </summary>
        internal void SetRxGenerator()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetRxGeneratorFrame(), ReadTotalTimeoutConstant, GetFrameReceiveLength(1));
            CheckConfirmation();
        }

        internal void SetRContGenerator()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetRContGeneratorFrame(), ReadTotalTimeoutConstant, GetFrameReceiveLength(1));
            CheckConfirmation();
        }
        internal void SetReGenerator(ReGeneratorSettings generatorSettings)
        {
            // The only setter here that waits 1500 instead of the default timeout.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetReGeneratorFrame(generatorSettings), 1500, GetFrameReceiveLength(1));
            CheckConfirmation();
        }

        internal void SetLoopBigForNextCalibrationMeasure()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetLoopBigForNextCalibrationMeasureFrame(), ReadTotalTimeoutConstant, GetFrameReceiveLength(1));
            CheckConfirmation();
        }

        /// <summary>
        /// The reply is 384 bytes, made of 32 triples of floats (amplitude, phase, time) at 12
        /// bytes each. Triples 0 to 15 go to HF and triples 16 to 31 go to LF, so each list gets 16
        /// entries in index order.
        /// </summary>
        internal IntMeasureResults GetIntResults()
        {
            var intResults = new IntMeasureResults();
            CommunicateWithCrcConfirmation(FrameBuilder.CreateGetIntResultsFrame(), ReadTotalTimeoutConstant, GetFrameReceiveLength(32 * 3 * 4));
            for (int i = 0; i < 16; ++i) // pętla od LFIT1 do LFIT16
            {
                // HF
                float amp = BitConverter.ToSingle(GetReceivedFrame, i * 4 * 3);
                float phase = BitConverter.ToSingle(GetReceivedFrame, i * 4 * 3 + 4);
                float time = BitConverter.ToSingle(GetReceivedFrame, i * 4 * 3 + 8);
                intResults.HF.Add(new IntResult(amp, phase, time));
                // LF
                amp = BitConverter.ToSingle(GetReceivedFrame, (i + 16) * 4 * 3);
                phase = BitConverter.ToSingle(GetReceivedFrame, (i + 16) * 4 * 3 + 4);
                time = BitConverter.ToSingle(GetReceivedFrame, (i + 16) * 4 * 3 + 8);
                intResults.LF.Add(new IntResult(amp, phase, time));
            }
            return intResults;
        }

        internal void SetDacGenerator(ushort dacValue)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetDacGeneratorFrame(dacValue), ReadTotalTimeoutConstant, GetFrameReceiveLength(1));
            CheckConfirmation();
        }

        /// <summary>
        /// Uses FrameSimpleReceiveLength as the reply length instead of GetFrameReceiveLength(1),
        /// and allows 8000 for the reply.
        /// </summary>
        internal void SetRcdGenerator(float current, RcdShape rcdShape)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetRcdGeneratorFrame(current, rcdShape), 8000, FrameSimpleReceiveLength);
            CheckConfirmation();
        }
        /// <summary>
        /// Sends the same frame but reads no reply and checks no confirmation, so the retry in the
        /// CommunicateWithCrcConfirmation override does not apply.
        /// </summary>
        internal void SetRcdGeneratorWithoutConfirmation(float current, RcdShape rcdShape)
        {
            CommunicateWithoutReceive(FrameBuilder.CreateSetRcdGeneratorFrame(current, rcdShape));
        }

        /// <summary>
        /// The reply holds two floats; scale picks the one at offset 4, otherwise the one at offset
        /// 0 is returned.
        /// </summary>
        internal float RcdRe(RcdReRange rcdReRange, bool scale)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateRcdReCalibrationFrame(rcdReRange), 8000, GetFrameReceiveLength(8));
            return BitConverter.ToSingle(GetReceivedFrame, (scale ? 4 : 0));
        }

        internal void ResetAllSetup()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateResetAllSetupFrame(), ReadTotalTimeoutConstant, GetFrameReceiveLength(1));
            CheckConfirmation();
        }
        
        internal void ClearMemory()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateClearMemoryFrame(), ReadTotalTimeoutConstant, GetFrameReceiveLength(1));
            CheckConfirmation();
        }

        internal void BluetoothUpdateName()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateBluetoothUpdateNameFrame(), ReadTotalTimeoutConstant,GetFrameReceiveLength(1));
            CheckConfirmation();
        }

        /// <summary>
        /// The Z_L_PE_RCD test gets 10000 and every other test gets 8000. The 14-byte reply holds
        /// three floats at offsets 0, 4 and 8, then a test byte at 12 cast to SelfTestMPI506 and a
        /// flag byte at 13.
        /// </summary>
        internal SelfTestResult MeasureSelfTest(SelfTestMPI506 selfTest)
        {
            uint timeout = selfTest == SelfTestMPI506.SELF_TEST_Z_L_PE_RCD ? 10000u : 8000u;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSelfTestFrame(selfTest), timeout, GetFrameReceiveLength(14));

            return new SelfTestResult(BitConverter.ToSingle(GetReceivedFrame, 0), BitConverter.ToSingle(GetReceivedFrame, 4), BitConverter.ToSingle(GetReceivedFrame, 8), (SelfTestMPI506)GetReceivedFrame[12], (SelfTestFlagResult)GetReceivedFrame[13]);
        }

        /// <summary>
        /// The reply is 80 bytes: four records of five floats each (U1, U2, U2p, T1, T2).
        /// </summary>
        internal List<LoopMeasureDebugResults> LoopMeasureDebug()
        {
            var allResults = new List<LoopMeasureDebugResults>();
            CommunicateWithCrcConfirmation(FrameBuilder.CreateLoopMeasureDebugFrame(), ReadTotalTimeoutConstant, GetFrameReceiveLength(4 * 4 * 5));
            // The offset advances 4 bytes per float, so record i starts at byte 20 * i; for
            // example, the fourth record starts at 60.
            int offset = 0;
            for (int i = 0; i < 4; ++i) // 4 wyniki, czyli L1-N, L2-N, L3-N, N-PE
            {
                var singleMeasureDebug = new LoopMeasureDebugResults { U1 = BitConverter.ToSingle(GetReceivedFrame, offset) };
                offset += 4;
                singleMeasureDebug.U2 = BitConverter.ToSingle(GetReceivedFrame, offset);
                offset += 4;
                singleMeasureDebug.U2p = BitConverter.ToSingle(GetReceivedFrame, offset);
                offset += 4;
                singleMeasureDebug.T1 = BitConverter.ToSingle(GetReceivedFrame, offset);
                offset += 4;
                singleMeasureDebug.T2 = BitConverter.ToSingle(GetReceivedFrame, offset);
                offset += 4;
                allResults.Add(singleMeasureDebug);
            }
            return allResults;
        }

        /// <summary>
        /// Reads the counters through a stream over the raw input buffer instead of
        /// GetReceivedFrame.
        /// </summary>
        internal override List<ServiceCountersContainer> GetServiceCounters()
        {
            var allResults = new List<ServiceCountersContainer>();

            var ms = new MemoryStream();
            var writer = new BinaryWriter(ms);
            var reader = new BinaryStructDataReader(ms);
            CommunicateWithCrcConfirmation(FrameBuilder.CreateReadServiceCountersFrame(), ReadTotalTimeoutConstant, MPI506ServiceCountersFrameLen);
            // Copies the 40 reply bytes plus the 3 bytes before them, 43 in all, from the start of
            // the input buffer.
            writer.Write(SerialPort.GetInputBuffer(), 0, MPI506ServiceCountersFrameLen + 3);
            // Skips the three leading bytes so that reading starts at the first counter.
            ms.Position = 3;
            // Each entry gives a name and the binary type to read for it. Fields are read in the
            // order the dictionary is enumerated, so that order has to match the reply layout.
            var names = new Dictionary<string, TypeCode>
            {
                  { "uiBatteryState"                  , TypeCode.UInt16  }
                , { "fAcuVoltageLowest"               , TypeCode.Single  }
                , { "fAcuVoltage"                     , TypeCode.Single  }
                , { "iAcuVoltageBit"                  , TypeCode.Int16   }
                , { "NumberOfPowersUp"                , TypeCode.UInt16  }
                , { "NumberOfMeasuresRcont"           , TypeCode.UInt32  }
                , { "NumberOfMeasuresZlpeRcd"         , TypeCode.UInt32  }
                , { "NumberOfMeasuresZlnZlpe"         , TypeCode.UInt32  }
                , { "NumberOfMeasuresRcd"             , TypeCode.UInt32  }
                , { "NumberOfMeasuresRiso"            , TypeCode.UInt32  }
                , { "NumberOfMeasuresRe"              , TypeCode.UInt32  }
            };
            foreach (var name in names)
            {
                // Each read advances the stream by the size of its type and returns the value as a
                // string.
                allResults.Add(new ServiceCountersContainer(name.Key, reader.ReadVariableFromBinaryStreamToString(name.Value)));
            }
            return allResults;
        }
        
        /// <summary>
        /// Wraps the base exchange so that a NoResponseException or PortOperationException triggers
        /// one port restart and one resend of the same frame.
        /// </summary>
        protected override void CommunicateWithCrcConfirmation(byte[] initialFrame, uint readTotalTimeoutConstant, int frameLength)
        {
            // Set after the first failure, so a second failure of either kind is rethrown; the
            // frame is sent at most twice.
            var interferenceOccurred = false;
            while (true)
            {
                try
                {
                    base.CommunicateWithCrcConfirmation(initialFrame, readTotalTimeoutConstant, frameLength);
                    break;
                }
                catch (NoResponseException)
                {
                    if (interferenceOccurred) throw;
                    //Powrót jeżeli urządzenie nie odpowie przy zablokowanym buforze nadawczym
                    SerialPort.RestartPort();
                    interferenceOccurred = true;
                    continue;
                }
                catch (PortOperationException)
                {
                    // Shares the flag with the branch above, so a port error that follows a
                    // no-response failure is also rethrown.
                    if (interferenceOccurred) throw;
                    //Powrót jeżeli urządzenie nie odpowie przy zablokowanym buforze nadawczym
                    SerialPort.RestartPort();
                    interferenceOccurred = true;
                    continue;
                }
            }
        }

        /// <summary>
        /// Fetches the setup block in chunks of at most BufferSize bytes and joins them. With Size
        /// 254, the first request asks for 150 bytes at offset 0 and the second for 104 bytes at
        /// offset 150. allBytesCount then drops to -46, which ends the loop.
        /// </summary>
        internal SetupContainerBase GetSetup()
        {
            byte[] setupFrame = null;
            var allBytesCount = SetupContainerMpi506.Size;
            var alreadyReceived = 0;
            while (allBytesCount > 0)
            {
                var ms = new MemoryStream();
                var writer = new BinaryWriter(ms);
                var reader = new BinaryStructDataReader(ms);
                // Every chunk except the last is full, so alreadyReceived * BufferSize is the
                // correct start offset for each request.
                var thisFrameCount = Math.Min(allBytesCount, BufferSize);
                allBytesCount -= BufferSize;
                CommunicateWithCrcConfirmation(FrameBuilder.CreateGetSetupFrame((ushort)(alreadyReceived * BufferSize), (ushort)thisFrameCount), ReadTotalTimeoutConstant, GetFrameReceiveLength(thisFrameCount));
                // As in GetServiceCounters, the chunk sits after three leading bytes in the input
                // buffer, so 3 extra bytes are copied and then skipped.
                writer.Write(SerialPort.GetInputBuffer(), 0, thisFrameCount + 3);
                ms.Position = 3;
                setupFrame = setupFrame == null ? reader.ReadBytes(thisFrameCount) : setupFrame.Concat(reader.ReadBytes(thisFrameCount)).ToArray();
                ++alreadyReceived;
            }
            // The constructor rejects anything other than exactly Size bytes, so the chunks must
            // add up to the full block.
            return new SetupContainerMpi506(setupFrame);
        }

        /// <summary>
        /// The reply length depends on PatProtocolVersion, so that property must be set before this
        /// call.
        /// </summary>
        internal override byte[] GetStatusInfo()
        {
            var len = Status.GetFrameLength(PatProtocolVersion);
            CommunicateWithCrcConfirmation(FrameBuilder.CreateGetStatusInfoFrame(), ReadTotalTimeoutConstant, GetFrameReceiveLength(len));
            return GetReceivedFrameWithLength(len);
        }
    }
}
