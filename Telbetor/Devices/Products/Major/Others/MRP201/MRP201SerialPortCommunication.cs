/*
 * Drives an MRP201 device over a serial port by turning enum arguments into the byte codes its
 * frames carry, sending frames from the frame builder and decoding reply bytes into floats, status
 * bytes and counters. Most public methods first set their own timeouts on the shared SerialPort.
 * They then call a base-class exchange helper, which either requires a CRC-confirmed reply, reads
 * a reply without CRC confirmation, or reads no reply. Last, they take the result from the
 * received buffer. Port settings are shared state. MeasIaTaTai and the five-argument MeasureRcdRe
 * restore the previous timeouts in finally blocks. The other methods that set timeouts leave their
 * values in place for whatever call comes next. GenerateCalibrationRCDCurrent only sends, and
 * CheckGenerateCalibrationRCDCurrent only reads.
 */
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Enum;
using Telbetor.IO.SerialCommunication;
using Telbetor.Utilities;
using System;
using System.IO;
using System.Text;

namespace Telbetor.Devices.Products.Major.Others.MRP201
{
    /// <summary>
    /// Inherits the frame exchange, CRC handling and buffer extraction helpers from the MPI502
    /// communication class, with MRP201FrameBuilder as its frame builder type.
    /// </summary>
    public class MRP201SerialPortCommunication:MPI502SerialPortCommunication<MRP201FrameBuilder> 
    {
        /// <summary>
        /// Overrides the base identification so its own timeouts are applied before the name
        /// request is sent.
        /// </summary>
        public override string ObtainDeviceName()
        {
            var newTimeouts = new CommunicationTimeouts
            {
                ReadIntervalTimeout = 0,
                ReadTotalTimeoutConstant = 2000,
                ReadTotalTimeoutMultiplier = 10,
                WriteTotalTimeoutConstant = 500,
                WriteTotalTimeoutMultiplier = 200,
            };

            // Only the pre-write delay is copied from the current port delays into the delays
            // applied here.
            var delays = new CommunicationDelays
            {
                DelayMsBeforeSerialPortWrite = SerialPort.Delays.DelayMsBeforeSerialPortWrite,
            };

            SerialPort.SetTimeouts(newTimeouts, delays);
            SerialPort.SetPortProperties();

            CommunicateWithCrcConfirmation(FrameBuilder.CreateIdentificationFrame(), ObtaintDeviceNameReceiveLength);
            // The name is decoded as ASCII from ObtaintDeviceNameIndexOfByteStart, and its length
            // is the bytes actually read minus the frame's extra bytes and two more. For example,
            // with 20 bytes read and 4 extra bytes, the name is 14 characters.
            return Encoding.ASCII.GetString(GetReceivedFrame, ObtaintDeviceNameIndexOfByteStart, SerialPort.BytesRead - FrameReceiveAdditionalsBytes-2);
        }
        /// <summary>
        /// Starts a test RCD current from the signal, range, multiplier and correction codes;
        /// CommunicateWithoutReceive means no reply is read here.
        /// </summary>
        public void GenerateTestRcdCurrent(SignalType signalType, RcdCurrentRange currentRange, RCDMultiplier multiplierType, Byte correction)
        {
            byte byteCurrentRange = 0;
            byte byteSignalType = 0;
            byte byteMultiplexer = 0;
            // Ranges map to codes 0 to 4 in the order listed, so Current03A sends 3; any other
            // value throws ArgumentOutOfRangeException before anything is sent.
            switch (currentRange)
            {
                case RcdCurrentRange.Current001A:
                    byteCurrentRange = 0;
                    break;

                case RcdCurrentRange.Current003A:
                    byteCurrentRange = 1;
                    break;
                case RcdCurrentRange.Current01A:
                    byteCurrentRange = 2;
                    break;
                case RcdCurrentRange.Current03A:
                    byteCurrentRange = 3;
                    break;
                case RcdCurrentRange.Current05A:
                    byteCurrentRange = 4;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("currentRange");
            }

            // The eight signal types map to codes 0 to 7 in the order listed, each plus variant
            // before its minus variant; any other value throws NotImplementedException.
            switch (signalType)
            {
                case SignalType.SinusPlus:
                    byteSignalType = 0;
                    break;
                case SignalType.SinusMinus:
                    byteSignalType = 1;
                    break;
                case SignalType.PulsePlus:
                    byteSignalType = 2;
                    break;
                case SignalType.PulseMinus:
                    byteSignalType = 3;
                    break;
                case SignalType.PulseDCPlus:
                    byteSignalType = 4;
                    break;
                case SignalType.PulseDCMinus:
                    byteSignalType = 5;
                    break;
                case SignalType.DCPlus:
                    byteSignalType = 6;
                    break;
                case SignalType.DCMinus:
                    byteSignalType = 7;
                    break;
                default:
                    throw new NotImplementedException();
            }

              // This switch has no default, so a multiplier outside the four listed keeps
              // byteMultiplexer at 0, the same code as Multiplier05.
              switch (multiplierType)
            {
                case RCDMultiplier.Multiplier05:
                    byteMultiplexer = 0;
                    break;
                case RCDMultiplier.Multiplier1:
                    byteMultiplexer = 1;
                    break;
                case RCDMultiplier.Multiplier2:
                    byteMultiplexer = 2;
                    break;
                case RCDMultiplier.Multiplier5:
                    byteMultiplexer = 3;
                    break;
              }

            // The builder takes the signal code first, then range and multiplier, and the
            // correction byte is passed through unchanged.
            CommunicateWithoutReceive(FrameBuilder.CreateTestGenerateRCDCurrent(byteSignalType, byteCurrentRange, byteMultiplexer, correction));
           
        }

        /// <summary>
        /// Runs one Ta, Ia or Tai measurement and splits the 10-byte reply into the Ia value and
        /// its status, the Ta/Tai status and the Ta/Tai value.
        /// </summary>
        public void MeasIaTaTai(MeasTypeIaTaTai measTypeIaTaTai, SignalType signalType, RcdCurrentRange currentRange, RCDMultiplier multiplierType, RcdType sel ,out Single resultIa, out byte statusIa, out byte statusTaTai, out UInt16 resultTaTai)
        {
             byte byteSelectort= 0;
             byte byteMeasType =0;
             byte byteCurrentRange = 0;
             byte byteSignalType = 0;
             byte byteMultiplexer = 0;

             // Outputs get defaults first, so the path that accepts a 0x22 reply still returns
             // defined values: NaN for Ia and 0 for the Ta/Tai result.
             resultIa = Single.NaN;
             statusIa = 0;
             statusTaTai = 0;
             resultTaTai = 0;

             CommunicationTimeouts newTimeouts = new CommunicationTimeouts();
             CommunicationTimeouts oldTimeouts = new CommunicationTimeouts();
             // The current delays are captured before any change so the finally block can reapply
             // them with the saved timeouts.
             CommunicationDelays delays = SerialPort.Delays;
             //запомним старые таймауты
             oldTimeouts.ReadIntervalTimeout = SerialPort.Timeouts.ReadIntervalTimeout;
             oldTimeouts.ReadTotalTimeoutConstant = SerialPort.Timeouts.ReadTotalTimeoutConstant;
             oldTimeouts.ReadTotalTimeoutMultiplier = SerialPort.Timeouts.ReadTotalTimeoutMultiplier;
             oldTimeouts.WriteTotalTimeoutConstant = SerialPort.Timeouts.WriteTotalTimeoutConstant;
             oldTimeouts.WriteTotalTimeoutMultiplier = SerialPort.Timeouts.WriteTotalTimeoutMultiplier;

             // The read constant is raised to 10000 for this exchange only; the finally block puts
             // the saved values back.
             newTimeouts.ReadIntervalTimeout = 0;
             newTimeouts.ReadTotalTimeoutConstant = 10000;
             newTimeouts.ReadTotalTimeoutMultiplier = 1;
             newTimeouts.WriteTotalTimeoutConstant = 100;
             newTimeouts.WriteTotalTimeoutMultiplier = 2;
            
            SerialPort.SetTimeouts(newTimeouts, SerialPort.Delays);
            SerialPort.SetPortProperties();
            // Measurement type codes start at 1: Ta is 1, Ia 2 and Tai 3.
            switch (measTypeIaTaTai)
            {
                case MeasTypeIaTaTai.Ta:
                    byteMeasType = 1;
                    break;
                case MeasTypeIaTaTai.Ia:
                    byteMeasType = 2;
                    break;
                case MeasTypeIaTaTai.Tai:
                    byteMeasType = 3;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("measType");
            }

             // Range, signal and multiplier use the same code tables as GenerateTestRcdCurrent, so
             // a change to one mapping has to be made in both methods.
             switch (currentRange)
            {
                case RcdCurrentRange.Current001A:
                    byteCurrentRange = 0;
                    break;

                case RcdCurrentRange.Current003A:
                    byteCurrentRange = 1;
                    break;
                case RcdCurrentRange.Current01A:
                    byteCurrentRange = 2;
                    break;
                case RcdCurrentRange.Current03A:
                    byteCurrentRange = 3;
                    break;
                case RcdCurrentRange.Current05A:
                    byteCurrentRange = 4;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("currentRange");
            }

            switch (signalType)
            {
                case SignalType.SinusPlus:
                    byteSignalType = 0;
                    break;
                case SignalType.SinusMinus:
                    byteSignalType = 1;
                    break;
                case SignalType.PulsePlus:
                    byteSignalType = 2;
                    break;
                case SignalType.PulseMinus:
                    byteSignalType = 3;
                    break;
                case SignalType.PulseDCPlus:
                    byteSignalType = 4;
                    break;
                case SignalType.PulseDCMinus:
                    byteSignalType = 5;
                    break;
                case SignalType.DCPlus:
                    byteSignalType = 6;
                    break;
                case SignalType.DCMinus:
                    byteSignalType = 7;
                    break;
                default:
                    throw new NotImplementedException();
            }

              switch (multiplierType)
            {
                case RCDMultiplier.Multiplier05:
                    byteMultiplexer = 0;
                    break;
                case RCDMultiplier.Multiplier1:
                    byteMultiplexer = 1;
                    break;
                case RCDMultiplier.Multiplier2:
                    byteMultiplexer = 2;
                    break;
                case RCDMultiplier.Multiplier5:
                    byteMultiplexer = 3;
                    break;
              }

              // RCD type codes are Normal 0, Delay_G 1 and Selective_S 2; anything else throws
              // NotImplementedException.
              switch (sel)
              {
                  case RcdType.Normal :
                      byteSelectort = 0;
                      break;
                  case RcdType.Delay_G :
                      byteSelectort = 1;
                      break;
                  case RcdType.Selective_S :
                      byteSelectort = 2;
                      break;
                  default :
                      throw new NotImplementedException();
              }

              try
              {
                  // A 10-byte reply is required. The frame arguments are ordered type, signal,
                  // range, multiplier, selector, which is not the order of this method's
                  // parameters.
                  CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureTaIaTai(byteMeasType, byteSignalType, byteCurrentRange, byteMultiplexer, byteSelectort), 10);
                  var measurmentResults = ExtractReceivedByte(10);

                  // Reply bytes 0 to 3 hold the Ia float, byte 4 its status, byte 5 the Ta/Tai
                  // status and bytes 6 and 7 the Ta/Tai value. BitConverter reads them in the
                  // machine's byte order.
                  resultIa = BitConverter.ToSingle(measurmentResults, 0);
                  statusIa = measurmentResults[4];
                  statusTaTai = measurmentResults[5];
                  resultTaTai = BitConverter.ToUInt16(measurmentResults, 6);
              }
              catch (Exception)
              {
                  // A reply of exactly three bytes starting with 0x22 is not raised as an error:
                  // both statuses become 2 and the other defaults stay. Any other failure is
                  // rethrown once finally has restored the port.
                  if (SerialPort.BytesRead == 3 && SerialPort.GetInputBuffer()[0] == 0x22)
                  {
                      statusIa = 2;
                      statusTaTai = 2;
                  }
                  else
                  {
                      throw;
                  }
              }
              finally
              {
                  // Restores the port's previous delays saved above.
                  SerialPort.SetTimeouts(oldTimeouts, delays);
                  // This runs on success, on the accepted 0x22 reply and on rethrow, so the longer
                  // timeouts never outlive the call.
                  SerialPort.SetPortProperties();
              }
        }

        /// <summary>
        /// Reads two floats for the chosen pre-voltage channel; the first becomes urms and the
        /// second uavg.
        /// </summary>
        public void MeasurePreVoltage(Enums.PreVoltageChannel channel,out Single urms, out Single uavg)
        {
            var measureTimeOuts = new CommunicationTimeouts()
            {ReadTotalTimeoutConstant = 1000};
            SerialPort.SetTimeouts(measureTimeOuts, SerialPort.Delays);

            urms = Single.NaN;
            uavg = Single.NaN;
            // The channel enum is sent as its raw byte value, and a 10-byte reply is expected.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasurePreVoltageFrame((byte)channel), 10);
            var measuredValues = ExtractReceivedSingle(2);
            urms = measuredValues[0];
            uavg = measuredValues[1];
        }

        /// <summary>
        /// Switches the relay off through a 1-byte reply read without CRC confirmation, followed by
        /// the base-class CheckConfirmation on that reply.
        /// </summary>
        public override void SetRelayOff()
        {
            var measureTimeOuts = new CommunicationTimeouts()
            {ReadTotalTimeoutConstant = 1000};
            SerialPort.SetTimeouts(measureTimeOuts, SerialPort.Delays);
            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateRelayOffFrame(), 1);
            CheckConfirmation();
        }

         /// <summary>
         /// Sends the calibration current enum as a byte and returns without reading, which leaves
         /// any answer for a later read such as CheckGenerateCalibrationRCDCurrent.
         /// </summary>
         public void GenerateCalibrationRCDCurrent(Enums.RCDGeneratorValues  Current )
        {
            var measureTimeOuts = new CommunicationTimeouts()
            {ReadTotalTimeoutConstant = 10000};
            SerialPort.SetTimeouts(measureTimeOuts, SerialPort.Delays);
            CommunicateWithoutReceive(FrameBuilder.CreateCalibratonGenerateRCDCurrent((byte)Current));
        }

        /// <summary>
        /// Reads a reply without sending anything first, allowing the 10000 read constant set here.
        /// </summary>
        public MeasurmentRcd CheckGenerateCalibrationRCDCurrent()
        {
            var measureTimeOuts = new CommunicationTimeouts()
            {ReadTotalTimeoutConstant = 10000};
            SerialPort.SetTimeouts(measureTimeOuts, SerialPort.Delays);
            // A failed read throws NoResponseException, and any length other than exactly 10 bytes
            // throws AnswerIncorrectException before the whole input buffer is handed to
            // MeasurmentRcd.
            if (!SerialPort.Read(50))
                throw new NoResponseException(Device);

            if (SerialPort.BytesRead!=10)
                throw new AnswerIncorrectException(Device);
            return new MeasurmentRcd(SerialPort.GetInputBuffer());
        }

        /// <summary>
        /// Measures RCD Re on one channel with a read constant of 30000 and returns the float
        /// extracted from a 7-byte reply.
        /// </summary>
        public Single MeasureRcdRe(Enums.RCDReChannel channel)
        {
            var measureTimeOuts = new CommunicationTimeouts
            {
                ReadIntervalTimeout = 0,
                ReadTotalTimeoutConstant = 30000,
                ReadTotalTimeoutMultiplier = 10,
                WriteTotalTimeoutConstant = 500,
                WriteTotalTimeoutMultiplier = 200,
            };
            SerialPort.SetTimeouts(measureTimeOuts, SerialPort.Delays);
            SerialPort.SetPortProperties();
            CommunicateWithCrcConfirmation(FrameBuilder.CreateRCDReMeasureFrame((byte)channel), 7);
            // The length is checked again, and byte 4 must be zero. A nonzero byte 4 throws
            // AnswerIncorrectException instead of being returned as a status, as the other
            // overload does.
            if (SerialPort.BytesRead != 7 || SerialPort.InputBufferBytes[4] != 0)
                throw new AnswerIncorrectException(Device);

            return ExtractReceivedSingle();
        }

        /// <summary>
        /// Overload that combines four option codes into one request byte, reports the reply status
        /// instead of throwing on it, and restores the previous timeouts afterwards.
        /// </summary>
        public void MeasureRcdRe(Enums.RcdReScaleCoeff rcdReScaleCoeff, Enums.RcdReWireLN rcdReWireLN,
            Enums.RcdReCompensationWireLN rcdReCompensationWireLN, Enums.RCDReChannel rcdReChannel, out Single re, out byte status)
        {
            CommunicationTimeouts newTimeouts = new CommunicationTimeouts();
            CommunicationTimeouts oldTimeouts = new CommunicationTimeouts();
            
            oldTimeouts.ReadIntervalTimeout = SerialPort.Timeouts.ReadIntervalTimeout;
            oldTimeouts.ReadTotalTimeoutConstant = SerialPort.Timeouts.ReadTotalTimeoutConstant;
            oldTimeouts.ReadTotalTimeoutMultiplier = SerialPort.Timeouts.ReadTotalTimeoutMultiplier;
            oldTimeouts.WriteTotalTimeoutConstant = SerialPort.Timeouts.WriteTotalTimeoutConstant;
            oldTimeouts.WriteTotalTimeoutMultiplier = SerialPort.Timeouts.WriteTotalTimeoutMultiplier;

            newTimeouts.ReadIntervalTimeout = 0;
            newTimeouts.ReadTotalTimeoutConstant = 10000;
            newTimeouts.ReadTotalTimeoutMultiplier = 1;
            newTimeouts.WriteTotalTimeoutConstant = 100;
            newTimeouts.WriteTotalTimeoutMultiplier = 2;

            SerialPort.SetTimeouts(newTimeouts, SerialPort.Delays);
            SerialPort.SetPortProperties();
            re = Single.NaN;
            // re stays NaN on the accepted 0x22 reply, where status becomes 5; a normal reply
            // overwrites both.
            status = 255;
            try
            {
                // The four option codes are added into one byte; for example, codes 0x10, 0x04,
                // 0x01 and 0x02 give 0x17. The byte cast keeps only the low eight bits of a sum
                // above 255.
                CommunicateWithCrcConfirmation(
                FrameBuilder.CreateRCDReMeasureFrame((byte)((byte)(rcdReScaleCoeff) + (byte)(rcdReWireLN) + (byte)(rcdReCompensationWireLN) + (byte)(rcdReChannel))), 7);
                var measurmentResults = ExtractReceivedByte(7);

                // Reply bytes 0 to 3 hold Re as a float in machine byte order, and byte 4 holds
                // its status.
                re = BitConverter.ToSingle(measurmentResults, 0);
                status = measurmentResults[4];
            }
            catch (Exception)
            {
                // A 3-byte reply starting with 0x22 is reported as status 5 rather than as an
                // exception; anything else is rethrown after finally runs.
                if (SerialPort.BytesRead == 3 && SerialPort.GetInputBuffer()[0] == 0x22)
                {
                    status = 5;
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                 // Unlike MeasIaTaTai, this restores the old timeouts with the port's current
                 // delays, not with a copy taken at the start.
                 SerialPort.SetTimeouts(oldTimeouts, SerialPort.Delays);
                 SerialPort.SetPortProperties();
            }
        }

      /// <summary>
      /// Reads one float from a 6-byte reply, setting only the read constant to 1000 beforehand.
      /// </summary>
      public override Single MeasureLowBat()
        {
            var newTimeouts = new CommunicationTimeouts
            {
                ReadTotalTimeoutConstant = 1000,

            };
            SerialPort.SetTimeouts(newTimeouts, SerialPort.Delays);
            CommunicateWithCrcConfirmation(FrameBuilder.CreateLowBatFrame(), 6);
            return ExtractReceivedSingle();
        }

      /// <summary>
      /// Reads four 16-bit counters from a 10-byte reply; clearCounters is carried in the request
      /// frame.
      /// </summary>
      public void CountersReadReset(Boolean clearCounters, out int numberPwrUp, out int numberRcd, out int maxStack, out int currSrcErr)
        {
            CommunicationTimeouts measureTimeOuts = new CommunicationTimeouts
            {
                ReadTotalTimeoutConstant = 500
            };
            SerialPort.SetTimeouts(measureTimeOuts, SerialPort.Delays);

            numberPwrUp = 0;
            numberRcd = 0;
            maxStack = 0;
            currSrcErr = 0;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateCountersReadResetFrame(clearCounters), 10);
            // The buffer bytes pass through a MemoryStream so BinaryReader can hand out
            // consecutive 2-byte slices; the stream is rewound to 0 after writing.
            MemoryStream fs = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(fs);
            BinaryReader br = new BinaryReader(fs);


            // Twelve buffer bytes are copied so the four 2-byte reads below have data. Each value
            // is a 16-bit field in the device's byte order.
            bw.Write(SerialPort.GetInputBuffer(), 0, 12);
            fs.Position = 0;
            // numberPwrUp, numberRcd, maxStack and currSrcErr come from buffer offsets 0, 2, 4 and
            // 6. Each is a ushort widened to int, so each output lies between 0 and 65535.
            numberPwrUp = Conversion.BytesToUShort(br.ReadBytes(2), MemoryValueRepresentation);
            numberRcd = Conversion.BytesToUShort(br.ReadBytes(2), MemoryValueRepresentation);
            maxStack = Conversion.BytesToUShort(br.ReadBytes(2), MemoryValueRepresentation);
            currSrcErr = Conversion.BytesToUShort(br.ReadBytes(2), MemoryValueRepresentation);
         
        }
    }
}
