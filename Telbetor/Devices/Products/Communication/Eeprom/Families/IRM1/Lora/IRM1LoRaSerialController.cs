/*
 * Wraps an IRM1 LoRa serial link so that each device request can be answered either by the real
 * serial port or by a synthetic reply. Each public method passes a lambda that calls
 * SerialCommunication, together with a virtual answer, to VirtualModuleExecutor and wraps the
 * result in a typed container. Most virtual replies are binary frames: the length, a constant 1,
 * the answer type, two ASCII type characters, a little-endian id, the payload and a little-endian
 * CRC over the preceding bytes. CreateVirtualResponse renders these as an OK line plus one hex
 * "+EVT:" line, while a few requests return fixed text instead. VirtualReciever, VirtualDate and
 * VirtualDateNow are shared state: virtual pairing and connection calls replace the receiver used
 * by later virtual frames, and a virtual SetDate restarts the simulated clock that measurement
 * frames read.
 */
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.LoRa.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LoRa;
using Telbetor.Security;
using System;
using System.Text;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.Lora
{
    /// <summary>
    /// The new() constraints let instances of both the serial communication type and the frame
    /// builder type be created without arguments.
    /// </summary>
    public abstract class IRM1LoRaSerialController<TSerialPortCommunication, TFrameBuilder> :
           LoRaSerialController<TSerialPortCommunication, TFrameBuilder>,
           IVirtualableModule
           where TSerialPortCommunication : IRM1LoRaSerialPortCommunication<TFrameBuilder>, new()
           where TFrameBuilder : IRM1LoRaFrameBuilder, new()
    {
        private const int HeaderLength = 3;
        private const int CrcLength = 2;
        /// <summary>
        /// Width of the zero-padded device-name field in the virtual identification frame, which
        /// runs from byte 13 to byte 22.
        /// </summary>
        private const int VirtualRecieverNameMaxLength = 10;

        /// <summary>
        /// Status byte placed just before the CRC in the virtual set-date, connection, fast-log
        /// count and fast-log measurement frames.
        /// </summary>
        private const byte Ack = 6;

        /// <summary>
        /// Fixed azimuth and angle reported in virtual current measurements; 180 is written as 0xB4
        /// followed by 0x00.
        /// </summary>
        private const ushort VirtualAzimuth = 180;
        private const short VirtualAngle = 0;
        /// <summary>
        /// Highest address used to bound the random end delta in the virtual fast-log sample count.
        /// </summary>
        private const ushort MaxFastLogSampleAdress = 1199;

        /// <summary>
        /// Receiver used by every generated virtual frame. Its first two characters become the
        /// ASCII type field, and characters 2 to 5 are parsed as the numeric id. Any value stored
        /// here must be at least six characters long with digits in that range, or ushort.Parse
        /// throws.
        /// </summary>
        private string VirtualReciever = "L20000";
        /// <summary>
        /// VirtualDate and VirtualDateNow together form the simulated clock: the reported time is
        /// VirtualDate plus the real time elapsed since VirtualDateNow. Both start from the local
        /// clock's ticks labelled as UTC, so the initial Unix value applies no offset.
        /// </summary>
        private DateTime VirtualDate = new DateTime(DateTime.Now.Ticks, DateTimeKind.Utc);
        private DateTime VirtualDateNow = new DateTime(DateTime.Now.Ticks, DateTimeKind.Utc);

        public bool VirtualModule { get; set; }

        /// <summary>
        /// Prefix of every generated virtual response; CreateVirtualResponse appends exactly one
        /// hex event line after it.
        /// </summary>
        private const string VirtualOkAnswer =
            "\r\nOK\r\n+EVT:RXP2P, RSSI -29, SNR 12\r\n";

        /// <summary>
        /// These fixed replies are returned verbatim, so their content never depends on the
        /// requested transmitter, bank, cell or address, or on VirtualReciever.
        /// </summary>
        private const string VirtualTemporaryMemoryAnswer = "\r\nOK\r\n+EVT:RXP2P, RSSI -32, SNR 12\r\n" +
            "+EVT:0B01744C3247008900E0B1\r\n+EVT:RXP2P, RSSI -33, SNR 12\r\n" +
            "+EVT:0B01744C3216003A0352C9\r\n";

        private const string VirtualTemporaryMemoryAdress = "\r\nOK\r\n+EVT:RXP2P, RSSI -32, SNR 12\r\n" +
            "+EVT:0B01744C324700150066EC\r\n+EVT:RXP2P, RSSI -34, SNR 14\r\n" +
            "+EVT:0B01744C321600C602DF8F\r\n";

        private const string VirtualCurrentMemoryMeasureAnswer =
            "\r\nOK\r\n+EVT:RXP2P, RSSI -29, SNR 12\r\n" +
            "+EVT:1B01434C32470035AA83D38B0100000200FF7FFF7F6601000088AB\r\n" +
            "+EVT:RXP2P, RSSI -33, SNR 14\r\n" +
            "+EVT:1B01434C3216001BAA83D38B01000002003B095209CE002900BAF6\r\n";


        private const string VirtualGetDateAnswer =
            "\r\nOK\r\n+EVT:RXP2P, RSSI -33, SNR 12\r\n" +
            "+EVT:11016E4C32160057A887D38B010000E770\r\n" +
            "+EVT:RXP2P, RSSI -33, SNR 11\r\n" +
            "+EVT:11016E4C324700D4A887D38B010000DACC\r\n";


        /// <summary>
        /// Forwards the flag to the serial communication object; none of the virtual answer
        /// builders here read it.
        /// </summary>
        public void SetLogToFileLoraData(bool set)
        {
            SerialCommunication.LogToFile = set;
        }
        /// <summary>
        /// Gets identification
        /// </summary>
        public IdentificationContainer GetIdentification()
        {
            // The virtual factory is passed as a method group, so the identification frame is
            // built only when the executor invokes it, not beforehand.
            return new IdentificationContainer(
               this.VirtualModuleExecutor(() =>
               {
                   return SerialCommunication.GetIdentification();
               },
               CreateVirtualIdentification));
        }

        /// <summary>
        /// Gets available devices
        /// </summary>
        public AvailableDeviceContainer GetAvailableDevices()
        {
            return new AvailableDeviceContainer(this.VirtualModuleExecutor(() =>
            {
                return SerialCommunication.GetAvailableDevices();
            },
            CreateVirtualGetAvailableDevicesAnswer));
        }

        /// <summary>
        /// Sets pairing
        /// </summary>
        /// <param name="transmitter"></param>
        /// <param name="receiver"></param>
        public PairingContainer SetPairing(string transmitter, string receiver)
        {
            // Pairing, forgetting, connecting and disconnecting share one virtual builder that
            // differs only in the answer type byte. The lambda defers that builder, so
            // VirtualReciever changes only when the virtual answer is actually created.
            return new PairingContainer(this.VirtualModuleExecutor(() =>
            {
                return SerialCommunication.SetPairing(transmitter, receiver);
            },
            () => CreateVirtualSetConnectedAnswer(transmitter, receiver, (byte)LoRaAnswerType.SetPairing)));
        }

        /// <summary>
        /// Sets forgot
        /// </summary>
        /// <param name="transmitter"></param>
        /// <param name="receiver"></param>
        public PairingContainer SetPairingForgot(string transmitter, string receiver)
        {
            return new PairingContainer(this.VirtualModuleExecutor(() =>
            {
                return SerialCommunication.SetPairingForgot(transmitter, receiver);
            },
            () => CreateVirtualSetConnectedAnswer(transmitter, receiver, (byte)LoRaAnswerType.SetPairingForgot)));
        }

        /// <summary>
        /// Gets non volatile memory measurments
        /// </summary>
        /// <param name="transmitter"></param>
        /// <param name="bank"></param>
        /// <param name="cell"></param>
        public MeasurementsContainer GetNonVolatileMemoryMeasurments(string transmitter, byte bank, ushort cell)
        {
            return new MeasurementsContainer(this.VirtualModuleExecutor(() =>
            {
                return SerialCommunication.GetNonVolatileMemoryMeasurments(transmitter, bank, cell);
            },
            CreateVirtualCurrentMemoryMeasure));
        }

        /// <summary>
        /// Gets the flash memory measurements
        /// </summary>
        /// <param name="transmitter"></param>
        /// <param name="address"></param>
        public TemporaryMemoryContainer GetTemporaryMemoryMeasurments(string transmitter, ushort address)
        {
            return new TemporaryMemoryContainer(this.VirtualModuleExecutor(() =>
            {
                return SerialCommunication.GetTemporaryMemoryMeasurments(transmitter, address);
            },
            CreateVirtualTemporaryMemoryAnswer));
        }

        /// <summary>
        /// Gets current measurrment
        /// </summary>
        /// <param name="transmitter"></param>
        public MeasurementsContainer GetCurrentMeasurrment(string transmitter)
        {
            // CreateVirtualCurrentMeasure() is invoked here rather than passed as a delegate, so a
            // frame with fresh random values is built on every call, before VirtualModuleExecutor
            // runs. If characters 2 to 5 of VirtualReciever are not digits, the call throws
            // FormatException before any serial request.
            return new MeasurementsContainer(this.VirtualModuleExecutor(() =>
            {
                return SerialCommunication.GetCurrentMeasurrment(transmitter);
            },
            CreateVirtualCurrentMeasure()));
        }

        /// <summary>
        /// Gets the temporary memory last saved adress
        /// </summary>
        /// <param name="transmitter"></param>
        public TemporaryMemoryLastAddressContainer GetTemporaryMemoryLastSavedAddress(string transmitter)
        {
            return new TemporaryMemoryLastAddressContainer(this.VirtualModuleExecutor(() =>
            {
                return SerialCommunication.GetTemporaryMemoryLastSavedAddress(transmitter);
            },
            CreateVirtualGetTemporaryMemoryLastSavedAddress));
        }

        /// <summary>
        /// Gets date
        /// </summary>
        /// <param name="transmitter"></param>
        public DateContainer GetDate(string transmitter)
        {
            return new DateContainer(this.VirtualModuleExecutor(() =>
            {
                return SerialCommunication.GetDate(transmitter);
            },
            CreateVirtualGetDateAnswer));
        }

        /// <summary>
        /// Sets date
        /// </summary>
        /// <param name="transmitter"></param>
        /// <param name="date"></param>
        public SimpleResultContainer SetDate(string transmitter, DateTime date)
        {
            return new SimpleResultContainer(this.VirtualModuleExecutor(() =>
            {
                // The date is sent as Unix milliseconds. A Utc-kind date converts with zero
                // offset, whereas a Local or Unspecified date is first shifted by the local
                // offset. For example, 1970-01-01 00:00:01 with Utc kind gives 1000.
                return SerialCommunication.SetDate(transmitter, new DateTimeOffset(date).ToUnixTimeMilliseconds());
            },
            () => CreateVirtualSetDateAnswer(date)));
        }

        /// <summary>
        /// Sets connected
        /// </summary>
        /// <param name="transmitter"></param>
        /// <param name="receiver"></param>
        public PairingContainer SetConnected(string transmitter, string receiver)
        {
            return new PairingContainer(this.VirtualModuleExecutor(() =>
            {
                return SerialCommunication.SetConnected(transmitter, receiver);
            },
            () => CreateVirtualSetConnectedAnswer(transmitter, receiver, (byte)LoRaAnswerType.SetConnected)));
        }

        /// <summary>
        /// Sets disconnected
        /// </summary>
        /// <param name="transmitter"></param>
        /// <param name="receiver"></param>
        public PairingContainer SetDisconnected(string transmitter, string receiver)
        {
            return new PairingContainer(this.VirtualModuleExecutor(() =>
            {
                return SerialCommunication.SetDisconnected(transmitter, receiver);
            },
            () => CreateVirtualSetConnectedAnswer(transmitter, receiver, (byte)LoRaAnswerType.SetDisconnected)));
        }

        /// <summary>
        /// Sets the rfid module modes
        /// </summary>
        /// <param name="transmitter"></param>
        /// <param name="mode"></param>
        public ModeContainer SetMode(string transmitter, Mode mode)
        {
            return new ModeContainer(this.VirtualModuleExecutor(() =>
            {
                return SerialCommunication.SetMode(transmitter, (byte)mode);
            },
            CreateVirtualSetModeAnswer((byte)mode)));
        }

        /// <summary>
        /// Gets fast log samples range
        /// </summary>
        /// <param name="transmitter"></param>
        public FastLogSamplesContainer GetFastLogSamplesRange(string transmitter, DateTime startDate, DateTime endDate)
        {
            // Start and end dates are converted the same way as in SetDate. The virtual answer is
            // built eagerly and ignores both dates, returning random addresses.
            return new FastLogSamplesContainer(this.VirtualModuleExecutor(() =>
            {
                return SerialCommunication.GetFastLogNoOfSamples(transmitter,
                                                                 new DateTimeOffset(startDate).ToUnixTimeMilliseconds(),
                                                                 new DateTimeOffset(endDate).ToUnixTimeMilliseconds());
            },
            CreateVirtualGetFastLogNoOfSamplesAnswer()));
        }

        /// <summary>
        /// Gets fast log memory measurements
        /// </summary>
        /// <param name="transmitter"></param>
        /// <param name="adress"></param>
        public FastLogMeasurementsContainer GetFastLogMemoryMeasurements(string transmitter, ushort adress)
        {
            // The virtual answer is built eagerly and ignores the requested address.
            return new FastLogMeasurementsContainer(this.VirtualModuleExecutor(() =>
            {
                return SerialCommunication.GetFastLogMemoryMeasurements(transmitter, adress);
            },
            CreateVirtualGetFastLogMemoryMeasurementsAnswer()));
        }

        

        /// <summary>
        /// Obtains device name
        /// </summary>
        /// <returns></returns>
        public override string ObtainDeviceName()
        {
            // This override and the three below return fixed strings in the virtual path instead
            // of querying the base controller.
            return this.VirtualModuleExecutor(() =>
            {
                return base.ObtainDeviceName();
            },
            "LoRa-Device");
        }

        /// <summary>
        /// Gets serial number
        /// </summary>
        /// <returns></returns>
        public override string GetSerialNumber()
        {
            return this.VirtualModuleExecutor(() =>
            {
                return base.GetSerialNumber();
            }, "6310C01L5020301ac4");
        }


        /// <summary>
        /// Gets firmware verion
        /// </summary>
        public override string GetFirmwareVersion()
        {
            return this.VirtualModuleExecutor(() =>
            {
                return base.GetFirmwareVersion();
            },
            "0.00");
        }

        /// <summary>
        /// Gets hardware version
        /// </summary>
        public override string GetHardwareVersion()
        {
            return this.VirtualModuleExecutor(() =>
            {
                return base.GetHardwareVersion();
            },
            "FAKE");
        }

        /// <summary>
        /// Create virtual identification
        /// </summary>
        private LoRaAnswerContainer CreateVirtualIdentification()
        {
            // Builds a 29-byte identification frame laid out as follows. Bytes 3 to 8 hold the six
            // receiver characters, 9 to 11 the number and 12 the power digit. Bytes 13 to 22 hold
            // the zero-padded device name, 23 to 26 the version and 27 to 28 the CRC.
            var bytes = new byte[29];
            var ver = "2116";
            var deviceName = "IRM-1";
            var number = "116";
            var power = "0";

            // The first byte is the whole frame length including the CRC, here 29; the same three
            // header bytes start every generated virtual frame.
            bytes[0] = (byte)bytes.Length;
            bytes[1] = 1;
            bytes[2] = (byte)LoRaAnswerType.Identification;

            // Copies exactly six characters, so a VirtualReciever shorter than six makes
            // Encoding.GetBytes throw ArgumentOutOfRangeException.
            Encoding.ASCII.GetBytes(VirtualReciever, 0, 6, bytes, 3);
            Encoding.ASCII.GetBytes(number, 0, 3, bytes, 9);
            Encoding.ASCII.GetBytes(power, 0, 1, bytes, 12);
            Encoding.ASCII.GetBytes(deviceName, 0, deviceName.Length, bytes, 13);
            // With the five-character name, positions 18 to 22 are zeroed to fill the ten-byte
            // field.
            if (deviceName.Length < VirtualRecieverNameMaxLength)
            {
                for (int i = 13 + deviceName.Length; i < 23; i++)
                    bytes[i] = 0;
            }
            Encoding.ASCII.GetBytes(ver, 0, 4, bytes, 23);

            // The CRC covers bytes 0 to 26 and is stored low byte first; for example, a CRC of
            // 0x1234 is written as 0x34 followed by 0x12.
            var crc = StandardCrcHelper.ComputeCrc(bytes, 27);
            bytes[27] = (byte)(crc & 0xFF);
            bytes[28] = (byte)(crc >> 8);

            return new LoRaAnswerContainer(CreateVirtualResponse(bytes), false);
        }

        /// <summary>
        /// Gets available device
        /// </summary>
        private LoRaAnswerContainer CreateVirtualGetAvailableDevicesAnswer()
        {
            // Builds a 9-byte frame: the header, the two receiver type characters at 3 to 4, a
            // random id at 5 to 6 and the CRC at 7 to 8.
            var bytes = new byte[9];
            var type = VirtualReciever.Substring(0, 2);
            
            // Random.Next excludes its upper bound, so the id ranges from 1 to 9998.
            var numberById = (ushort)new Random().Next(1, 9999);
            
            bytes[0] = (byte)bytes.Length;
            bytes[1] = 1;
            bytes[2] = (byte)LoRaAnswerType.GetAvailableDevices;

            Encoding.ASCII.GetBytes(type, 0, 2, bytes, 3);

            // Ids are little-endian: 1234 (0x04D2) becomes 0xD2 followed by 0x04.
            bytes[5] = (byte)numberById;
            bytes[6] = (byte)(numberById >> 8);

            var crc = StandardCrcHelper.ComputeCrc(bytes, 7);
            bytes[7] = (byte)(crc & 0xFF);
            bytes[8] = (byte)(crc >> 8);

            return new LoRaAnswerContainer(CreateVirtualResponse(bytes), false);
        }

        /// <summary>
        /// Creates virtual current measure
        /// </summary>
        private LoRaAnswerContainer CreateVirtualCurrentMeasure()
        {
            // Builds a 27-byte measurement frame. An 8-byte Unix-millisecond timestamp fills bytes
            // 7 to 14. Time, factor, LED, azimuth and angle follow as 16-bit little-endian pairs,
            // and the CRC occupies bytes 25 to 26.
            byte fullAnswerMaxLenght = 27;
            byte byteOffset = 7;

            var bytes = new byte[fullAnswerMaxLenght];

            // Suppose SetDate stored 12:00:00 and 90 seconds of real time have passed since. The
            // timestamp is then 12:01:30, converted to Unix milliseconds according to
            // VirtualDate's kind.
            var date = new DateTimeOffset(VirtualDate.AddMilliseconds((DateTime.Now - VirtualDateNow).TotalMilliseconds)).ToUnixTimeMilliseconds();

            // Characters 2 to 5 of "L20000" parse to id 0, whereas a receiver such as "L21234"
            // gives id 1234.
            var id = ushort.Parse(VirtualReciever.Substring(2, 4));
          
            var random = new Random();

            // The random ranges are half-open: 2500 to 2999 for the two signed values and 950 to
            // 1049 for the time value.
            var factorTemp = (short)random.Next(2500, 3000);
            var iLedTemp = (short)random.Next(2500, 3000);
            var timeTemp = (ushort)random.Next(950, 1050);

            var azimuth = VirtualAzimuth;
            var angle = VirtualAngle;

            bytes[0] = (byte)bytes.Length;
            bytes[1] = 1;
            bytes[2] = (byte)LoRaAnswerType.GetCurrentMemoryMeasure;

            Encoding.ASCII.GetBytes(VirtualReciever.Substring(0,2), 0, 2, bytes, 3);
            
            bytes[5] = (byte)id;
            bytes[6] = (byte)(id >> 8);

            // BitConverter writes in machine byte order, which is little-endian on common
            // platforms and so matches the hand-written 16-bit fields.
            var dateByte = BitConverter.GetBytes(date);
            dateByte.CopyTo(bytes, byteOffset);

            bytes[15] = (byte)timeTemp;
            bytes[16] = (byte)(timeTemp >> 8);

            bytes[17] = (byte)factorTemp;
            bytes[18] = (byte)(factorTemp >> 8);

            bytes[19] = (byte)iLedTemp;
            bytes[20] = (byte)(iLedTemp >> 8);

            bytes[21] = (byte)azimuth;
            bytes[22] = (byte)(azimuth >> 8);

            bytes[23] = (byte)angle;
            bytes[24] = (byte)(angle >> 8);

            // The CRC covers the first 25 bytes, everything before the two CRC bytes.
            var crc = StandardCrcHelper.ComputeCrc(bytes, fullAnswerMaxLenght - 2);
            bytes[25] = (byte)(crc & 0xFF);
            bytes[26] = (byte)(crc >> 8);

            return new LoRaAnswerContainer(CreateVirtualResponse(bytes), false);
        }

        /// <summary>
        /// Creates virtual set date answer
        /// </summary>
        /// <param name="date"></param>
        private LoRaAnswerContainer CreateVirtualSetDateAnswer(DateTime date)
        {
            // Restarts the simulated clock, so later virtual timestamps equal this date plus the
            // time elapsed from this moment.
            VirtualDate = date;
            VirtualDateNow = DateTime.Now;

            // The 10-byte answer holds the header, the receiver type and id at 3 to 6, Ack at 7
            // and the CRC at 8 to 9.
            var bytes = new byte[10];

            bytes[0] = (byte)bytes.Length;
            bytes[1] = 1;
            bytes[2] = (byte)LoRaAnswerType.SetDate;

            var id = ushort.Parse(VirtualReciever.Substring(2, 4));

            Encoding.ASCII.GetBytes(VirtualReciever.Substring(0, 2), 0, 2, bytes, 3);
           
            bytes[5] = (byte)id;
            bytes[6] = (byte)(id >> 8);

            bytes[7] = Ack;

            var crc = StandardCrcHelper.ComputeCrc(bytes, 8);
            bytes[8] = (byte)(crc & 0xFF);
            bytes[9] = (byte)(crc >> 8);

            return new LoRaAnswerContainer(CreateVirtualResponse(bytes), false);
        }
        
        /// <summary>
        /// Creates virtual set connected answer
        /// </summary>
        /// <param name="transmitter"></param>
        /// <param name="receiver"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private LoRaAnswerContainer CreateVirtualSetConnectedAnswer(string transmitter, string receiver, byte type)
        {
            //acctual save not emulated
            VirtualReciever = receiver;

            // By this point the receiver has replaced VirtualReciever. The 14-byte frame holds the
            // receiver's type and id at 3 to 6, the transmitter's at 7 to 10, Ack at 11 and the
            // CRC at 12 to 13.
            var bytes = new byte[14];

            bytes[0] = (byte)bytes.Length;
            bytes[1] = 1;
            bytes[2] = type;

            // Both strings need digits in characters 2 to 5, or parsing throws. By the time that
            // happens, the receiver has already been stored, so later virtual calls parse it too.
            var idReceiver = ushort.Parse(receiver.Substring(2, 4));
            var idTransmiter = ushort.Parse(transmitter.Substring(2, 4));


            Encoding.ASCII.GetBytes(receiver.Substring(0, 2), 0, 2, bytes, 3);
            bytes[5] = (byte)idReceiver;
            bytes[6] = (byte)(idReceiver >> 8);

            Encoding.ASCII.GetBytes(transmitter.Substring(0, 2), 0, 2, bytes, 7);
            bytes[9] = (byte)idTransmiter;
            bytes[10] = (byte)(idTransmiter >> 8);

            bytes[11] = Ack;

            var crc = StandardCrcHelper.ComputeCrc(bytes, 12);
            bytes[12] = (byte)(crc & 0xFF);
            bytes[13] = (byte)(crc >> 8);

            return new LoRaAnswerContainer(CreateVirtualResponse(bytes), false);

        }

        /// <summary>
        /// Creates virtual set mode answer
        /// </summary>
        private LoRaAnswerContainer CreateVirtualSetModeAnswer(byte mode)
        {
            // The 10-byte answer echoes the requested mode byte at position 7, after the receiver
            // type and id.
            var bytes = new byte[10];

            bytes[0] = (byte)bytes.Length;
            bytes[1] = 1;
            bytes[2] = (byte)LoRaAnswerType.SetMode;

            var id = ushort.Parse(VirtualReciever.Substring(2, 4));

            Encoding.ASCII.GetBytes(VirtualReciever.Substring(0, 2), 0, 2, bytes, 3);

            bytes[5] = (byte)id;
            bytes[6] = (byte)(id >> 8);

            bytes[7] = mode;

            var crc = StandardCrcHelper.ComputeCrc(bytes, 8);
            bytes[8] = (byte)(crc & 0xFF);
            bytes[9] = (byte)(crc >> 8);

            return new LoRaAnswerContainer(CreateVirtualResponse(bytes), false);
        }
       
        /// <summary>
        /// Creates virtual get fast log number of samples answer
        /// </summary>
        private LoRaAnswerContainer CreateVirtualGetFastLogNoOfSamplesAnswer()
        {
            // The 14-byte answer holds a random start address at 7 to 8, a random delta at 9 to
            // 10, Ack at 11 and the CRC at 12 to 13.
            var bytes = new byte[14];

            var random = new Random();

            bytes[0] = (byte)bytes.Length;
            bytes[1] = 1;
            bytes[2] = (byte)LoRaAnswerType.GetFastLogNoOfSamples;

            var id = ushort.Parse(VirtualReciever.Substring(2, 4));

            Encoding.ASCII.GetBytes(VirtualReciever.Substring(0, 2), 0, 2, bytes, 3);

            bytes[5] = (byte)id;
            bytes[6] = (byte)(id >> 8);

            // The start is 2 to 1199, and the delta's exclusive bound is 1199 minus the start. For
            // example, start 1000 gives a delta of 0 to 198, and start 1199 gives Next(0, 0),
            // which returns 0.
            var startAdress = (ushort)random.Next(2, 1200);
            bytes[7] = (byte)startAdress;
            bytes[8] = (byte)(startAdress >> 8);

            var endAdresDelta = (ushort)random.Next(0, MaxFastLogSampleAdress - startAdress);

            bytes[9] = (byte)endAdresDelta;
            bytes[10] = (byte)(endAdresDelta >> 8);

            bytes[11] = Ack;

            var crc = StandardCrcHelper.ComputeCrc(bytes, 12);
            bytes[12] = (byte)(crc & 0xFF);
            bytes[13] = (byte)(crc >> 8);

            return new LoRaAnswerContainer(CreateVirtualResponse(bytes), false);
        }

        /// <summary>
        /// Creates virtual get fast log memory measurement answer
        /// </summary>
        private LoRaAnswerContainer CreateVirtualGetFastLogMemoryMeasurementsAnswer()
        {
            // Uses the same 27-byte layout and simulated clock as the current-measurement frame
            // but a different answer type.
            byte fullAnswerMaxLenght = 27;
            byte byteOffset = 7;

            var bytes = new byte[fullAnswerMaxLenght];

            var date = new DateTimeOffset(VirtualDate.AddMilliseconds((DateTime.Now - VirtualDateNow).TotalMilliseconds)).ToUnixTimeMilliseconds();

            var id = ushort.Parse(VirtualReciever.Substring(2, 4));

            var random = new Random();

            var factorTemp = (short)random.Next(2500, 3000);
            var iLedTemp = (short)random.Next(2500, 3000);
            var timeTemp = (ushort)random.Next(950, 1050);

            bytes[0] = (byte)bytes.Length;
            bytes[1] = 1;
            bytes[2] = (byte)LoRaAnswerType.GetFastLogMemoryMeasurements;

            Encoding.ASCII.GetBytes(VirtualReciever.Substring(0, 2), 0, 2, bytes, 3);

            bytes[5] = (byte)id;
            bytes[6] = (byte)(id >> 8);

            var dateByte = BitConverter.GetBytes(date);
            dateByte.CopyTo(bytes, byteOffset);

            bytes[15] = (byte)timeTemp;
            bytes[16] = (byte)(timeTemp >> 8);

            bytes[17] = (byte)factorTemp;
            bytes[18] = (byte)(factorTemp >> 8);

            bytes[19] = (byte)iLedTemp;
            bytes[20] = (byte)(iLedTemp >> 8);

            // Unlike the current-measurement frame, bytes 21 to 23 are zero and byte 24 carries
            // Ack instead of the angle's high byte.
            bytes[21] = 0;
            bytes[22] = 0;
            bytes[23] = 0;

            bytes[24] = Ack;


            var crc = StandardCrcHelper.ComputeCrc(bytes, fullAnswerMaxLenght - 2);
            bytes[25] = (byte)(crc & 0xFF);
            bytes[26] = (byte)(crc >> 8);

            return new LoRaAnswerContainer(CreateVirtualResponse(bytes), false);
        }


        /// <summary>
        /// Creates virtual response
        /// </summary>
        /// <param name="responseBytes"></param>
        private static byte[] CreateVirtualResponse(byte[] responseBytes)
        {
            // BitConverter.ToString produces dash-separated uppercase hex pairs; removing the
            // dashes turns bytes 0x0A, 0x01 into "0A01".
            var numberByteString = BitConverter.ToString(responseBytes).Replace("-", string.Empty);

            // The output is the OK text followed by "+EVT:", the hex frame and CRLF, all encoded
            // as ASCII bytes.
            return Encoding.ASCII.GetBytes((VirtualOkAnswer + "+EVT:" + numberByteString + "\r\n"));
        }

        /// <summary>
        /// Creates virtual sucsessul memory measurement
        /// </summary> 
        private static LoRaAnswerContainer CreateVirtualCurrentMemoryMeasure()
        {
            // Returns the fixed text as ASCII bytes, identical on every call.
            return new LoRaAnswerContainer(Encoding.ASCII.GetBytes(VirtualCurrentMemoryMeasureAnswer), false);
        }

        /// <summary>
        /// Creates virtual sucsessul flash memory measure
        /// </summary>
        private static LoRaAnswerContainer CreateVirtualTemporaryMemoryAnswer()
        {
            return new LoRaAnswerContainer(Encoding.ASCII.GetBytes(VirtualTemporaryMemoryAnswer), false);
        }

        /// <summary>
        /// Creates virtual get temporary memory last address
        /// </summary>
        private static LoRaAnswerContainer CreateVirtualGetTemporaryMemoryLastSavedAddress()
        {
            return new LoRaAnswerContainer(Encoding.ASCII.GetBytes(VirtualTemporaryMemoryAdress), false);
        }

        /// <summary>
        /// Creates virtual get date
        /// </summary>
        private static LoRaAnswerContainer CreateVirtualGetDateAnswer()
        {
            return new LoRaAnswerContainer(Encoding.ASCII.GetBytes(VirtualGetDateAnswer), false);
        }
    }
}
