/*
 * Talks to a meter over a serial link. Each public method gets a request from FrameBuilder, sends
 * it through CommunicateWithCrcConfirmation, and decodes the reply at fixed offsets. Replies are
 * CRC-checked in two steps, header and then payload, and port errors restart the port and retry.
 * Status bytes and length bytes sit at index 13, text and raw bytes start at 15, and measurements
 * start at 11 as repeated records of a skipped 2-byte prefix plus a 4-byte float. Basic
 * configuration writes send a fixed PIN first and lock editing in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Products.Communication.PQM.Containers;
using Telbetor.Devices.Products.Communication.PQM.Enums;
using Telbetor.Devices.Products.Communication.PQM.Families.PQM750.Enums;
using Telbetor.IO.SerialCommunication;
using static Telbetor.Devices.Products.Communication.PQM.Families.PQM750.Enums.GID;

namespace Telbetor.Devices.Products.Communication.PQM.Families.PQM750
{
    public class PQM750SerialPortCommunication<TFrameBuilder> : PQMDeviceSerialPortCommunication<TFrameBuilder>
        where TFrameBuilder : PQM750FrameBuilder, new()
    {
        /// <summary>
        /// Status value that the write and mode methods compare with byte 13 of the reply to report
        /// success.
        /// </summary>
        private readonly byte SF_ERR8_OPERATION_OK = 0x00;

        /// <summary>
        /// Overrides the coefficient array size with 162 for this communication type.
        /// </summary>
        public override int CoefficientArraySize => 162;

        /// <summary>
        /// Write delay of 200 ms, built as days, hours, minutes, seconds and milliseconds.
        /// </summary>
        protected override TimeSpan TimeWriteDelay => new TimeSpan(0, 0, 0, 0, 200);

        protected override int CommunicationAttempts => 3;

        /// <summary>
        /// True only when the reply's byte 13 equals SF_ERR8_OPERATION_OK. A reply shorter than 14
        /// bytes makes the index throw IndexOutOfRangeException.
        /// </summary>
        public bool EnterPin(byte[] PinNumber)
        {
            byte[] frame = FrameBuilder.CreateEnterPinFrame(PinNumber);

            frame = CommunicateWithCrcConfirmation(frame);

            return frame[13] == SF_ERR8_OPERATION_OK;
        }
        /// <summary>
        /// Builds the calibration-mode frame with true. EnterUserMode sends the same request with
        /// false.
        /// </summary>
        public bool EnterCalibrationMode()
        {
            byte[] frame = FrameBuilder.CreateCalibrationModeFrame(true);

            frame = CommunicateWithCrcConfirmation(frame);

            return frame[13] == SF_ERR8_OPERATION_OK;
        }
        public bool EnterUserMode()
        {
            byte[] frame = FrameBuilder.CreateCalibrationModeFrame(false);

            frame = CommunicateWithCrcConfirmation(frame);

            return frame[13] == SF_ERR8_OPERATION_OK;
        }

        /// <summary>
        /// Byte 13 holds the name length and the ASCII text starts at 15, so a length of 5 decodes
        /// bytes 15 to 19. Encoding.GetString throws if the frame is shorter than that.
        /// </summary>
        public override string ObtainDeviceName()
        {
            byte[] frame = FrameBuilder.CreateIdentificationFrame();

            frame = CommunicateWithCrcConfirmation(frame);

            int len = frame[13];

            return Encoding.ASCII.GetString(frame, 15, len);
        }

        /// <summary>
        /// Same layout as the device name, but only length - 1 bytes are decoded, which drops the
        /// last counted byte. A length of 0 gives a count of -1, and GetString throws.
        /// </summary>
        public string ReadSerialNumber()
        {
            byte[] frame = FrameBuilder.CreateReadSerialNumberFrame();

            frame = CommunicateWithCrcConfirmation(frame);

            int length = frame[13];

            return Encoding.ASCII.GetString(frame, 15, length - 1);
        }

        /// <summary>
        /// Only the status byte of the reply is used to report whether the serial number was
        /// written.
        /// </summary>
        public bool WriteSerialNumber(string serialNumber)
        {
            byte[] frame = FrameBuilder.CreateWriteSerialNumberFrame(serialNumber);

            frame = CommunicateWithCrcConfirmation(frame);

            return frame[13] == SF_ERR8_OPERATION_OK;
        }

        /// <summary>
        /// Payload bytes become uppercase hex with BitConverter's dashes removed, so 0x0A, 0x1B
        /// gives "0A1B". Skip and Take return fewer bytes without throwing if the frame is short.
        /// </summary>
        public string ReadUID()
        {
            byte[] frame = FrameBuilder.CreateReadUIDFrame();

            frame = CommunicateWithCrcConfirmation(frame);

            int length = frame[13];

            return BitConverter.ToString(frame.Skip(15).Take(length).ToArray()).Replace("-", string.Empty);
        }

        /// <summary>
        /// Like ReadUID, but it keeps the dashes, so the same bytes give "0A-1B".
        /// </summary>
        public string ReadMacAddress()
        {
            byte[] frame = FrameBuilder.CreateReadMacAddressFrame();

            frame = CommunicateWithCrcConfirmation(frame);

            int length = frame[13];

            return BitConverter.ToString(frame.Skip(15).Take(length).ToArray());
        }

        public bool WriteMacAddress(string macAddress)
        {
            byte[] frame = FrameBuilder.CreateWriteMacAddressFrame(macAddress);

            frame = CommunicateWithCrcConfirmation(frame);

            return frame[13] == SF_ERR8_OPERATION_OK;
        }

        /// <summary>
        /// The value is a 4-byte float at offset 13 in the machine's byte order, widened to double.
        /// BitConverter throws if fewer than four bytes remain.
        /// </summary>
        public double ReadCoefficient(byte address)
        {
            byte[] frame = FrameBuilder.CreateReadCoefficientFrame(address);

            frame = CommunicateWithCrcConfirmation(frame);

            return BitConverter.ToSingle(frame, 13);
        }

        /// <summary>
        /// The float is encoded by the frame builder, and success is judged only by status byte 13.
        /// </summary>
        public bool WriteCoefficient(byte addres, float value)
        {
            byte[] frame = FrameBuilder.CreateWriteCoefficientFrame(addres, value);

            frame = CommunicateWithCrcConfirmation(frame);

            return frame[13] == SF_ERR8_OPERATION_OK;
        }

        /// <summary>
        /// Same float-at-13 layout as ReadCoefficient, but it is returned as float.
        /// </summary>
        public float ReadAdcValue(ParameterName parameterName)
        {
            byte[] frame = FrameBuilder.CreateReadAdcValueFrame(parameterName);

            frame = CommunicateWithCrcConfirmation(frame);

            return BitConverter.ToSingle(frame, 13);
        }

        /// <summary>
        /// Reports success by status byte 13, like the other writes.
        /// </summary>
        public bool SetState(StateName stateName)
        {
            byte[] frame = FrameBuilder.CreateSetStateFrame(stateName);

            frame = CommunicateWithCrcConfirmation(frame);

            return frame[13] == SF_ERR8_OPERATION_OK;
        }

        /// <summary>
        /// True only when byte 13 is 0x01. Any other value, including SF_ERR8_OPERATION_OK, gives
        /// false.
        /// </summary>
        public bool CheckSignalState()
        {
            byte[] frame = FrameBuilder.CreateCheckSignalStateFrame();

            frame = CommunicateWithCrcConfirmation(frame);

            return frame[13] == 0x01;
        }

        /// <summary>
        /// Same 0x01 test as CheckSignalState.
        /// </summary>
        public bool CheckTransientInstalled()
        {
            byte[] frame = FrameBuilder.CreateCheckTransientInstalled();

            frame = CommunicateWithCrcConfirmation(frame);

            return frame[13] == 0x01;
        }

        /// <summary>
        /// Returns byte 13 unchanged, so the range is 0 to 255.
        /// </summary>
        public int GetProgress()
        {
            byte[] frame = FrameBuilder.CreateGetProgressFrame();

            frame = CommunicateWithCrcConfirmation(frame);

            return frame[13];
        }

        /// <summary>
        /// Length at 13 and text from 15. Take(length - 1) drops the last counted byte, and a
        /// length of 0 makes Take(-1) return nothing, which gives an empty string.
        /// </summary>
        public string GetCalibrationDate()
        {
            byte[] frame = FrameBuilder.CreateReadCalibrationDateFrame();

            frame = CommunicateWithCrcConfirmation(frame);

            int length = frame[13];

            return Encoding.ASCII.GetString(frame.Skip(15).Take(length-1).ToArray());
        }

        /// <summary>
        /// The string is encoded by the frame builder. Only the status byte is checked.
        /// </summary>
        public bool SetCalibrationDate(string calibrationDate)
        {
            byte[] frame = FrameBuilder.CreateWriteCalibrationDateFrame(calibrationDate);

            frame = CommunicateWithCrcConfirmation(frame);

            return frame[13] == SF_ERR8_OPERATION_OK;
        }

        public bool SetCurrentDate(DateTime dateTime)
        {
            byte[] frame = FrameBuilder.CreateWriteCurrentDateFrame(dateTime);

            frame = CommunicateWithCrcConfirmation(frame);

            return frame[13] == SF_ERR8_OPERATION_OK;
        }

        public bool SetCurrentInputType(string currentInputType)
        {
            byte[] frame = FrameBuilder.CreateWriteCurrentInputTypeFrame(currentInputType);

            frame = CommunicateWithCrcConfirmation(frame);

            return frame[13] == SF_ERR8_OPERATION_OK;
        }

        /// <summary>
        /// Reads ten records. Value i is the float at offset 13 + 6·i, so the tenth starts at 67
        /// and needs a frame of at least 71 bytes.
        /// </summary>
        public double[] GetLiveVoltageAc()
        {
            const int factorsCount = 10;
            var result = new double[factorsCount];

            var frame = FrameBuilder.CreateGetVoltageAcMeasureFrame();
            frame = CommunicateWithCrcConfirmation(frame);

            try
            {
                using var reader = new BinaryReader(new MemoryStream(frame));
                // Starting at 11 means the first skipped pair is bytes 11 and 12, and the first
                // float is bytes 13 to 16.
                reader.BaseStream.Position = 11;
                // A short frame ends the loop early and leaves the rest at 0.
                for (var i = 0; i < factorsCount; i++)
                {
                    // ReadBytes returns fewer bytes at the end of the stream without throwing.
                    // ReadSingle is the call that throws EndOfStreamException on a short frame.
                    reader.ReadBytes(2);
                    result[i] = reader.ReadSingle();
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return result;
        }

        /// <summary>
        /// Same ten-record layout and partial-result behaviour as GetLiveVoltageAc, for the DC
        /// request.
        /// </summary>
        public double[] GetLiveVoltageDc()
        {
            const int factorsCount = 10;
            var result = new double[factorsCount];

            var frame = FrameBuilder.CreateGetVoltageDcMeasureFrame();
            frame = CommunicateWithCrcConfirmation(frame);

            try
            {
                using var reader = new BinaryReader(new MemoryStream(frame));
                reader.BaseStream.Position = 11;
                for (var i = 0; i < factorsCount; i++)
                {
                    reader.ReadBytes(2);
                    result[i] = reader.ReadSingle();
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return result;
        }

        /// <summary>
        /// Reads one record per requested harmonic, in list order. Unlike the live readers, any
        /// read failure discards everything and returns null. An empty list still sends the request
        /// and yields a zero-length Harmonic.
        /// </summary>
        public Containers.Harmonic? GetHarmonics(PhaseConnectorsEnum phaseConnectors, List<int> harmonics, SubGroupPqLive harmonicType)
        {
            var factorsCount = harmonics.Count;

            var result = new float[factorsCount];

            var frame = FrameBuilder.CreateReadHarmonicsFrame(phaseConnectors, harmonics, harmonicType);
            frame = CommunicateWithCrcConfirmation(frame);

            try
            {
                using var reader = new BinaryReader(new MemoryStream(frame));
                reader.BaseStream.Position = 11;
                for (var i = 0; i < factorsCount; i++)
                {
                    reader.ReadBytes(2);
                    result[i] = reader.ReadSingle();
                }
            }
            catch (Exception)
            {
                return null;
            }

            return new Containers.Harmonic(result);
        }


        /// <summary>
        /// Five records with the same layout. Values past the end of a short frame stay 0.
        /// </summary>
        public double[] GetLiveCurrentAc()
        {
            const int factorsCount = 5;
            var result = new double[factorsCount];

            var frame = FrameBuilder.CreateGetCurrentAcMeasureFrame();
            frame = CommunicateWithCrcConfirmation(frame);

            try
            {
                using var reader = new BinaryReader(new MemoryStream(frame));
                reader.BaseStream.Position = 11;
                for (var i = 0; i < factorsCount; i++)
                {
                    reader.ReadBytes(2);
                    result[i] = reader.ReadSingle();
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return result;
        }

        public bool SetRelaysAndFan(bool state)
        {
            byte[] frame = FrameBuilder.CreateSetRelaysAndFanFrame(state);

            frame = CommunicateWithCrcConfirmation(frame);

            return frame[13] == SF_ERR8_OPERATION_OK;
        }

        /// <summary>
        /// Starts a 1-Wire search. Only the status byte is returned, not the devices found.
        /// </summary>
        public bool OneWiereSearch()
        {
            byte[] frame = FrameBuilder.CreateSearch1WireDevicesFrame();

            frame = CommunicateWithCrcConfirmation(frame);

            return frame[13] == SF_ERR8_OPERATION_OK;
        }

        /// <summary>
        /// Starting from NaN means a failed read returns false, because NaN == 1 is false. The
        /// result is true only when the float is exactly 1.0.
        /// </summary>
        public bool ReadDigitalInputState(int inputNumber)
        {
            var result = double.NaN;
            var frame = FrameBuilder.CreateReadDigitalInputStateFrame(inputNumber);

            frame = CommunicateWithCrcConfirmation(frame);

            try
            {
                var reader = new BinaryReader(new MemoryStream(frame))
                {
                    BaseStream = { Position = 11 }
                };
                reader.ReadBytes(2);
                result = reader.ReadSingle();
            }
            catch (Exception)
            {
                // ignored
            }

            return result == 1;
        }

        /// <summary>
        /// A single float at offset 13. A short frame leaves NaN, so callers need double.IsNaN
        /// rather than an equality test.
        /// </summary>
        public double ReadOneWireTemperature(int sensorNumber)
        {
            var result = double.NaN;
            var frame = FrameBuilder.CreateRead1WireTemperaturesFrame(sensorNumber);

            frame = CommunicateWithCrcConfirmation(frame);

            try
            {
                var reader = new BinaryReader(new MemoryStream(frame))
                {
                    BaseStream = { Position = 11 }
                };
                reader.ReadBytes(2);
                result = reader.ReadSingle();
            }
            catch (Exception)
            {
                // ignored
            }

            return result;
        }

        /// <summary>
        /// Same single-float layout as ReadOneWireTemperature, with NaN on failure.
        /// </summary>
        public double ReadCPUTemperature()
        {
            var result = double.NaN;
            var frame = FrameBuilder.CreateReadCPUTemperatureFrame();

            frame = CommunicateWithCrcConfirmation(frame);

            try
            {
                var reader = new BinaryReader(new MemoryStream(frame))
                {
                    BaseStream = { Position = 11 }
                };
                reader.ReadBytes(2);
                result = reader.ReadSingle();
            }
            catch (Exception)
            {
                // ignored
            }

            return result;
        }

        /// <summary>
        /// Same single-float layout, with NaN on failure.
        /// </summary>
        public double ReadBatteryVoltage()
        {
            var result = double.NaN;
            var frame = FrameBuilder.CreateReadBatteryVoltageFrame();

            frame = CommunicateWithCrcConfirmation(frame);

            try
            {
                var reader = new BinaryReader(new MemoryStream(frame))
                {
                    BaseStream = { Position = 11 }
                };
                reader.ReadBytes(2);
                result = reader.ReadSingle();
            }
            catch (Exception)
            {
                // ignored
            }

            return result;
        }

        /// <summary>
        /// Two records: main voltage at 13 and PoE voltage at 19. The tuple is built only after
        /// both reads, so a frame holding just the first value still returns (0, 0).
        /// </summary>
        public Tuple<double, double> ReadMainAndPoeVoltage()
        {
            var result = new Tuple<double, double>(0, 0);
            var frame = FrameBuilder.CreateReadMainAndPoeVoltageFrame();

            frame = CommunicateWithCrcConfirmation(frame);

            try
            {
                var reader = new BinaryReader(new MemoryStream(frame))
                {
                    BaseStream = { Position = 11 }
                };
                reader.ReadBytes(2);
                var mainVoltage = reader.ReadSingle();
                reader.ReadBytes(2);
                var poeVoltage = reader.ReadSingle();
                result = new Tuple<double, double>(mainVoltage, poeVoltage);
            }
            catch (Exception)
            {
                // ignored
            }

            return result;
        }

        /// <summary>
        /// Integer division 52 / 25 gives 2, so two requests of 25 harmonics are sent. They fill
        /// indexes 0 to 49, and indexes 50 and 51 stay 0. Any failure returns null and drops the
        /// first batch.
        /// </summary>
        public Containers.Harmonic? GetHarmonics(PhaseConnectorsEnum phaseConnectors, HarmonicCountEnum harmonicCountEnum, SubGroupPqLive harmonicType)
        {
            var factorsCount = 52;

            const int count = 25;

            var result = new float[factorsCount];
            for (var counter = 0; counter < factorsCount / count ; counter++)
            {
                // The start harmonic is 1 for counter 0 and 26 for counter 1.
                var frame = FrameBuilder.CreateReadHarmonicsFrame(phaseConnectors, 1 + counter * count, count, harmonicType);
                frame = CommunicateWithCrcConfirmation(frame);

                try
                {
                    using var reader = new BinaryReader(new MemoryStream(frame));
                    reader.BaseStream.Position = 11;
                    for (var i = 0; i < count; i++)
                    {
                        reader.ReadBytes(2);
                        // The second request's first value lands at index 1 * 25 + 0 = 25,
                        // directly after the first batch.
                        result[(counter*count)+i] = reader.ReadSingle();
                    }
                }
                catch (Exception)
                {
                    return null;
                }
            }

            return new Containers.Harmonic(result);
        }

        /// <summary>
        /// One request read as 21 records into a Harmonic. A short frame returns null.
        /// </summary>
        public Containers.Harmonic? GetHarmonicsOver50(PhaseConnectorsEnum phaseConnectors, SubGroupPqLive harmonicType)
        {
            const int factorsCount = 21;

            var result = new float[factorsCount];

            var frame = FrameBuilder.CreateReadHarmonicsFrame(phaseConnectors, 50, 250, 10, harmonicType);
            frame = CommunicateWithCrcConfirmation(frame);

            try
            {
                using var reader = new BinaryReader(new MemoryStream(frame));
                reader.BaseStream.Position = 11;
                for (var i = 0; i < factorsCount; i++)
                {
                    reader.ReadBytes(2);
                    result[i] = reader.ReadSingle();
                }
            }
            catch (Exception)
            {
                return null;
            }

            return new Containers.Harmonic(result);
        }

        /// <summary>
        /// Copies the 4-byte float bytes of 30 records, without their 2-byte prefixes, into a
        /// buffer, then passes the resulting 120 bytes to Phase. Any failure yields a
        /// default-constructed Phase.
        /// </summary>
        public Containers.Phase ReadPhase(PhaseConnectorsEnum phaseConnectors)
        {
            const int factorsCount = 30;
            var frame = FrameBuilder.CreateReadPhaseFrame(phaseConnectors);

            frame = CommunicateWithCrcConfirmation(frame);

            try
            {
                using var frameReader = new BinaryReader(new MemoryStream(frame));
                // writer and reader share this one MemoryStream, so what is written is read back
                // from it.
                using var memoryStream = new MemoryStream();
                using var writer = new BinaryWriter(memoryStream);
                using var reader = new BinaryReader(memoryStream);

                frameReader.BaseStream.Position = 11;
                for (var i = 0; i < factorsCount; i++)
                {
                    frameReader.ReadBytes(2);
                    writer.Write(frameReader.ReadBytes(4));
                }

                // The rewind is required because writing left the position at the end. Without it,
                // ReadBytes would return an empty array.
                reader.BaseStream.Position = 0;
                return new Containers.Phase(reader.ReadBytes(factorsCount * 4));
            }
            catch (Exception)
            {
                return new Containers.Phase();
            }
        }

        /// <summary>
        /// Sends two sub-band requests of 17, starting at 2100 and then at 2100 + 17 * 200 = 5500.
        /// Each inner loop runs while i &lt;= count, so it reads 18 records per request, 36 values
        /// in total. A failure on either request returns an empty list and drops values already
        /// read.
        /// </summary>
        public List<double> ReadBand2_9kHz(PhaseConnectorsEnum phaseConnectors)
        {
            var result = new List<double>();

            int from = 2100;
            var subBand = new List<int> { 17, 17 };
            foreach (var count in subBand)
            {
                var frame = FrameBuilder.CreateReadBand2_9khzFrame(phaseConnectors, from, count);
                frame = CommunicateWithCrcConfirmation(frame);
                try
                {
                    using var frameReader = new BinaryReader(new MemoryStream(frame));
                    frameReader.BaseStream.Position = 11;
                    for (var i = 0; i <= count; i++)
                    {
                        frameReader.ReadBytes(2);
                        result.Add(frameReader.ReadSingle());
                    }
                }
                catch (Exception)
                {
                    return new List<double>();
                }

                from += count * 200;
                
            }
            return result;
        }


        /// <summary>
        /// Sends three requests of 25, 25 and 19, starting at 8, then 8 + 52 = 60, then 60 + 52 =
        /// 112. Each reads count + 1 records, so the total is 26 + 26 + 20 = 72 values. Any failure
        /// returns an empty list.
        /// </summary>
        public List<double> ReadBand8_150kHz(PhaseConnectorsEnum phaseConnectors)
        {
            var result = new List<double>();

            var from = 8;
            var subBand = new List<int> { 25, 25, 19 };
            var listWriteByte = new List<byte>();

            foreach (var count in subBand)
            {
                var frame = FrameBuilder.CreateReadBand8_150khzFrame(phaseConnectors, from, count);
                frame = CommunicateWithCrcConfirmation(frame);

                try
                {
                    using var frameReader = new BinaryReader(new MemoryStream(frame));
                    frameReader.BaseStream.Position = 11;
                    for (var i = 0; i <= count; i++)
                    {
                        listWriteByte.AddRange(frameReader.ReadBytes(2));
                        result.Add(frameReader.ReadSingle());
                    }
                }
                catch (Exception)
                {
                    return new List<double>();
                }

                from += count * 2 + 2;
            }

            return result;
        }

        /// <summary>
        /// Reads one real record and pads it with 23 blocks of 0xFF, giving 24 × 4 = 96 bytes,
        /// which equals the 3 * 4 * 8 read for TotalPhase. Failure yields a default TotalPhase.
        /// </summary>
        public Containers.TotalPhase ReadAggregate()
        {
            const int factorsCount = 1;

            var frame = FrameBuilder.CreateReadAggregateFrame();
            frame = CommunicateWithCrcConfirmation(frame);

            try
            {
                using var frameReader = new BinaryReader(new MemoryStream(frame));
                using var memoryStream = new MemoryStream();
                using var writer = new BinaryWriter(memoryStream);
                using var reader = new BinaryReader(memoryStream);
                frameReader.BaseStream.Position = 11;
                for (var i = 0; i < factorsCount; i++)
                {
                    frameReader.ReadBytes(2);
                    writer.Write(frameReader.ReadBytes(4));
                }
                // The 23 filler blocks make the buffer exactly long enough for the 96-byte read
                // below. Fewer blocks would make ReadBytes return a shorter array.
                for (var i = 0; i < 23; i++)
                {
                    writer.Write(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF });
                }

                reader.BaseStream.Position = 0;
                return new Containers.TotalPhase(reader.ReadBytes(3 * 4 * 8));
            }
            catch (Exception)
            {
                return new Containers.TotalPhase();
            }
        }

        /// <summary>
        /// After each 2-byte prefix the reply holds voltage as a float at 13, frequency as a byte
        /// at 19 and the mains code as a byte at 22. A short frame or an unknown mains code throws
        /// inside the try, and the method returns null.
        /// </summary>
        public Containers.ConfigurationPoint GetConfiguarionPoint()
        {
            var result = new Containers.ConfigurationPoint();
            var frame = FrameBuilder.CreateReadConfiguraionFrame();
            frame = CommunicateWithCrcConfirmation(frame);

            try
            {
                using var frameReader = new BinaryReader(new MemoryStream(frame))
                {
                    BaseStream =
                    {
                        Position = 11
                    }
                };
                frameReader.ReadBytes(2);
                result.Voltage = frameReader.ReadSingle();
                frameReader.ReadBytes(2);
                result.Frequency = (FrequencyTypeEnum)frameReader.ReadByte();
                frameReader.ReadBytes(2);

                var mainsType = frameReader.ReadByte();
                result.MainsType = mainsType switch
                {
                    0 => Mains.SinglePhase,
                    1 => Mains.SplitPhases,
                    2 => Mains.WyeN,
                    3 => Mains.Wye,
                    4 => Mains.WyeAron,
                    _ => throw new IndexOutOfRangeException()
                };

                // PointName gets 32 zero bytes and HarmonicCount is fixed at Count50. Neither
                // value comes from the reply.
                result.PointName = new byte[32];
                result.HarmonicCount = HarmonicCountEnum.Count50;

            }
            catch (Exception)
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Sends the PIN, then writes voltage to OID 2000, frequency to 2006 and the mains code to
        /// 2007. LockConfiguration runs in finally, so editing is locked even when a write or the
        /// mains mapping throws.
        /// </summary>
        public void SetConfigurationPoint(Containers.ConfigurationPoint configurationPoint)
        {
            EnterDefaultPin();

            try
            {
                CommunicateWithCrcConfirmation(FrameBuilder.CreateWriteConfigurationBasicFrame(2000, configurationPoint.Voltage));
                CommunicateWithCrcConfirmation(FrameBuilder.CreateWriteConfigurationBasicFrame(2006, (byte)configurationPoint.Frequency));

                // Inverse of the mapping in GetConfiguarionPoint. An undefined Mains value throws
                // before the mains write, so that write is skipped, but the lock still runs.
                var mains = configurationPoint.MainsType switch
                {
                    Mains.SinglePhase => 0,
                    Mains.SplitPhases => 1,
                    Mains.WyeN => 2,
                    Mains.Wye => 3,
                    Mains.WyeAron => 4,
                    _ => throw new IndexOutOfRangeException()
                };

                // The mains code is passed as a float here, while frequency above is passed as a
                // byte.
                CommunicateWithCrcConfirmation(
                    FrameBuilder.CreateWriteConfigurationBasicFrame(2007, (float)mains));


            }
            finally
            {
                LockConfiguration();
            }
        }

        /// <summary>
        /// Sends the unlock-edit request and reports whether the status byte is OK.
        /// </summary>
        public bool CheckUnlock()
        {
            var frame = FrameBuilder.CreateWriteConfigUnlockEditFrame();
            frame = CommunicateWithCrcConfirmation(frame);

            return frame[13] == SF_ERR8_OPERATION_OK;

        }

        /// <summary>
        /// Called from the finally blocks of the basic configuration writers. Those callers do not
        /// use the returned status.
        /// </summary>
        public bool LockConfiguration()
        {
            var frame = FrameBuilder.CreateWriteConfigLockEditFrame();
            frame = CommunicateWithCrcConfirmation(frame);


            return frame[13] == SF_ERR8_OPERATION_OK;
        }



        /// <summary>
        /// One OID and byte value written inside a PIN-then-lock session. The lock runs even if the
        /// write throws.
        /// </summary>
        public void SetOneBasicConfigPoint(int oid, byte value)
        {
            EnterDefaultPin();

            try
            {
                CommunicateWithCrcConfirmation(FrameBuilder.CreateWriteConfigurationBasicFrame(oid, value));
            }
            finally
            {
                LockConfiguration();
            }
            
        }

        /// <summary>
        /// Writes the (OID, value) pairs in list order within one PIN and lock session. An
        /// exception stops the remaining writes, and the lock still runs. An empty list still sends
        /// the PIN and the lock.
        /// </summary>
        public void SetBasicConfigPoints(List<KeyValuePair<int, byte>> configs)
        {
            EnterDefaultPin();

            try
            {
                foreach (var tuple in configs)
                {
                    CommunicateWithCrcConfirmation(FrameBuilder.CreateWriteConfigurationBasicFrame(tuple.Key, tuple.Value));

                }
            }
            finally
            {
                LockConfiguration();
            }
        }

        /// <summary>
        /// Unlike the basic writers, this sends no PIN and no lock, and the reply is discarded.
        /// </summary>
        public void SetOneMiscConfigPoint(int oid, byte value)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateWriteConfigurationMiscFrame(oid, value));
        }

        /// <summary>
        /// Same length-minus-one ASCII layout as ReadSerialNumber.
        /// </summary>
        public string ReadMeterFeatures()
        {
            var frame = FrameBuilder.ReadMeterFeatures();
            frame = CommunicateWithCrcConfirmation(frame);

            int length = frame[13];

            return Encoding.ASCII.GetString(frame, 15, length - 1);
        }

        /// <summary>
        /// Sends a fixed 8-byte PIN through EnterPin. Its boolean result is not checked.
        /// </summary>
        private void EnterDefaultPin()
        {
            EnterPin(new[] { (byte)0x30, (byte)0x00, (byte)0x30, (byte)0x00, (byte)0x30, (byte)0x00, (byte)0x30, (byte)0x00 });
        }

        /// <summary>
        /// Size of the reply header read first. Bytes 4 and 5 of the header carry the length used
        /// for the second read.
        /// </summary>
        private int headerSize = 8;

        /// <summary>
        /// Sends a request, then reads the reply in two steps and returns the header and the
        /// remainder in one array. PortClosedException and PortOperationException restart the port
        /// and retry up to RepairPortsAttempts times, and the last attempt rethrows. CRC failures,
        /// a partial second read and a null frame propagate at once without a retry.
        /// </summary>
        protected byte[] CommunicateWithCrcConfirmation(byte[] initialFrame)
        {
            for (int counter = 0; counter < RepairPortsAttempts; counter++)
            {
                try
                {
                    if (initialFrame != null)
                    {
                        SerialPort.SetOutputBuffer(initialFrame);

                        if (SerialPort.Write(initialFrame.Length))
                        {
                            if (SerialPort.Read(headerSize, 0))
                            {
                                // Checks the header with DataCorrectMsb over length 6 before its
                                // length field is trusted.
                                if (!PQMStandardCrcHelper.DataCorrectMsb(OutputFrame, 6))
                                {
                                    throw new AnswerIncorrectException(Device);
                                }

                                var memoryStream = new MemoryStream(OutputFrame);
                                var reader = new BinaryReader(memoryStream);
                                memoryStream.Position = 4;

                                // BinaryReader reads little-endian, so bytes 0x14 0x00 at offsets
                                // 4 and 5 give 20. NumberOfBytesToRead then becomes 22: the
                                // counted bytes plus two more.
                                var bytesCount = reader.ReadInt16();
                                NumberOfBytesToRead = bytesCount + 2;

                                // Sized as the header bytes already read plus the rest, so an
                                // 8-byte header with a length field of 20 gives 30 bytes.
                                byte[] longOutputFrame = new byte[BytesRead + NumberOfBytesToRead];
                                Array.Copy(OutputFrame, longOutputFrame, BytesRead);

                                if (SerialPort.Read(NumberOfBytesToRead, 0))
                                {
                                    // Only a complete second read is accepted. A partial one falls
                                    // through to NoResponseException, which no catch here handles.
                                    if (BytesRead == NumberOfBytesToRead)
                                    {
                                        if (!PQMStandardCrcHelper.DataCorrectMsb(OutputFrame, bytesCount))
                                        {
                                            throw new AnswerIncorrectException(Device);
                                        }

                                        // The second read is placed directly after the header, at
                                        // offset headerSize.
                                        Array.Copy(OutputFrame, 0, longOutputFrame, headerSize, BytesRead);

                                        return longOutputFrame;
                                    }
                                }
                                else
                                {
                                    throw new PortOperationException();
                                }
                            }
                            else
                            {
                                throw new PortOperationException();
                            }
                        }
                        else
                        {
                            throw new PortOperationException();
                        }

                        // Reached only when the second read returned fewer bytes than requested.
                        throw new NoResponseException(Device);
                    }
                    else
                    {
                        throw new ArgumentNullException(nameof(initialFrame));
                    }

                }
                catch (PortClosedException)
                {
                    // On the last attempt the port error is rethrown, so the caller never gets an
                    // empty result from a failed port.
                    if (counter == RepairPortsAttempts - 1)
                    {
                        throw;
                    }

                    // Если ошибка обращения к порту является критичной и не связана с данными (например, закрытие порта),
                    // переоткрываем порт, чтобы не усугублять плохую ситуацию.

                    SerialPort.RestartPort();
                }
                catch (PortOperationException)
                {
                    // Same last-attempt rethrow as for PortClosedException. Earlier attempts
                    // restart the port and loop.
                    if (counter == RepairPortsAttempts - 1)
                    {
                        throw;
                    }

                    // Если ошибка обращения к порту является критичной и не связана с данными (например, закрытие порта),
                    // переоткрываем порт, чтобы не усугублять плохую ситуацию.

                    SerialPort.RestartPort();
                }
                finally
                {
                    // Records the send time on every attempt, whether it returned, threw or will
                    // retry.
                    TimeOfLastSend = DateTime.Now;
                }
            } // for


            // Reached only when RepairPortsAttempts is zero or less and the loop never runs.
            // Callers that index byte 13 then throw IndexOutOfRangeException.
            return new byte[0];
        }
    }
}
