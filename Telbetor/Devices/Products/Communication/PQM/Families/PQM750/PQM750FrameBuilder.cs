/*
 * Builds request frames for a PQM750 meter as byte arrays. Each builder method writes two parts
 * into a MemoryStream: a header from CreateHeaderFrame, then a payload from a CreatePayloadFrame
 * overload made of a read or write flag byte, a GID, one or more OIDs and optional data.
 * ReturnCompleteFrame then rewinds the stream and reads both parts back. Each method works out
 * payloadFrameSize by hand: 5 plus the data length for one OID, or 3 plus two per OID plus the
 * data length for a list. That number goes into the header's length field and also sets how many
 * bytes are read back, so it must change whenever the payload does. The builder keeps no state
 * between calls; every field is a constant set by its initializer.
 */
using System.Collections.Generic;
using System.IO;
using Telbetor.Devices.Products.Communication.PQM.Enums;
using Telbetor.Devices.Products.Communication.PQM.Families.PQM750.Enums;
using static Telbetor.Devices.Products.Communication.PQM.Families.PQM750.OID;
using static Telbetor.Devices.Products.Communication.PQM.Families.PQM750.Enums.GID;
using System;
using System.Text;

namespace Telbetor.Devices.Products.Communication.PQM.Families.PQM750
{
    /// <summary>
    /// Every GID, OID and frame byte is a private readonly instance field with an initializer. None
    /// of them can change after construction, and every frame built by one instance uses the same
    /// header bytes.
    /// </summary>
    public class PQM750FrameBuilder : PQMDeviceFrameBuilder
    {
        #region Read/Write
        /// <summary>
        /// First payload byte of every write or setting request. CreateCalibrationModeFrame,
        /// CreateSetStateFrame and the configuration writes all put it at offset 0 of the payload.
        /// </summary>
        private readonly byte TelbetorFrameWrite = 0x02;
        /// <summary>
        /// First payload byte of read requests. A read can still carry data:
        /// CreateReadCoefficientFrame sends an address byte and CreateCheckSignalStateFrame sends
        /// one zero byte under this flag.
        /// </summary>
        private readonly byte TelbetorFrameRead = 0x00;
        #endregion

        #region Frame Constants
        /// <summary>
        /// Header byte 0 of every frame built by CreateHeaderFrame.
        /// </summary>
        private readonly byte TelbetorFrameStartOfFrame = 0x53;

        /// <summary>
        /// Header byte 1, written right after the start byte.
        /// </summary>
        private readonly byte TelbetorFrameFrameVariant = 0x02;

        /// <summary>
        /// Header byte 2 of every frame.
        /// </summary>
        private readonly byte TelbetorFrameSenderAddress = 0x0A;

        /// <summary>
        /// Header byte 3. The next two header bytes hold the payload length.
        /// </summary>
        private readonly byte TelbetorFrameReceiverAddres = 0x02;

        #endregion

        #region Gid and Oid

        #region GroupId

        /// <summary>
        /// Identyfikacja pomiarów (ID pomiaru)
        /// </summary>
        private readonly int GID_FN_BASIC_GENERAL = 0x0010;

        /// <summary>
        /// Identyfikacja kalibracji (Parametry systemowe)
        /// </summary>
        private readonly int GID_FN_CALIBRATION = 0x4010;

        /// <summary>
        /// Funkcja do zapisu/odczytu informacji (Parametry systemowe)
        /// </summary>
        private readonly int GID_FN_INFO = 0x4011;

        /// <summary>
        /// Rodzaj wejścia prądu (Parametry systemowe)
        /// </summary>
        private readonly int GID_HW_CURRENT_INPUT_TYPE = 0x4020;

        /// <summary>
        /// Pomiary chwilowe – zaciski miernika (Pomiary)
        /// </summary>
        private readonly int GID_PQ_LIVE = 0x0071;

        /// <summary>
        /// Pomiary chwilowe - harminiczne parametrów napięcia i prądu zasilania o rozdzielczości 14 bitów (Parametry pomiarowe)
        /// </summary>
        private readonly int GID_FN_PQ_LIVE_HARMONICS_U = 0x0072;

        /// <summary>
        /// Konfiguracja ogólna (Parametry pomiarowe - PqConfig oraz 8 pkt roboczych ►115)
        /// </summary>
        private readonly int GID_GROUP_PQ_CONFIG = 0x0061;

        /// <summary>
        /// Profile  i progi 3s,  10ms i 10/12  (Parametry pomiarowe - PqConfigBasic oraz 7 pkt roboczych)
        /// </summary>
        private readonly int GID_GROUP_PQ_CONFIG_BASIC = 0x0060;

        /// <summary>
        /// GID shared by CreateReadBand2_9khzFrame and CreateReadBand8_150khzFrame. Both look up
        /// their OIDs in PqLiveEvent.
        /// </summary>
        private readonly int GID_FN_PQ_LIVE_2_150_KHZ = 0x007B;

        /// <summary>
        /// Status konfiguracji (Parametry pomiarowe)
        /// </summary>
        private readonly int GID_FN_PQ_CONFIG_STATUS = 0x0062;
        #endregion

        #region OidName
        /// <summary>
        /// Added to base OID 12 in CreateWriteCurrentDateFrame, giving 0xB00C. The write OIDs
        /// 0xB002 to 0xB005 below differ from their read partners 0x0002 to 0x0005 by this same
        /// 0xB000.
        /// </summary>
        private readonly int OID_TYPE_UINT8_EXT = 0xB000;

        #region Group GID_FN_BASIC_GENERAL = 0x0010

        /// <summary>
        /// Identyfikacja miernika (RS485/232/USB)
        /// </summary>
        private readonly int OID_FN_BASIC_HELLO = 0x0001;

        /// <summary>
        /// Numer seryjny (RS485/232/USB)
        /// </summary>
        private readonly int OID_FN_BASIC_SERIAL_NO = 0x0004;

        #endregion

        #region Group GID_FN_CALIBRATION = 0x4010 / GID_FN_INFO = 0x4011
        /// <summary>
        /// Tryb kalibracji
        /// </summary>
        private readonly int OID_HW_BASIC_CONTROL_ENABLE_MODE = 0x2000;

        /// <summary>
        /// Pobierz informację o współ. kalibracji.
        /// </summary>
        private readonly int OID_HW_BASIC_DATA_COEFF_READ = 0x2000;

        /// <summary>
        /// Ustaw informację o współ. kalibracji.
        /// </summary>
        private readonly int OID_HW_BASIC_DATA_COEFF_WRITE = 0xB000;

        /// <summary>
        /// Pobierz informację o numerze seryjnym
        /// </summary>
        private readonly int OID_HW_BASIC_DATA_SERIAL_NUMBER_READ = 0x0002;

        /// <summary>
        /// Ustaw informację o numerze seryjnym
        /// </summary>
        private readonly int OID_HW_BASIC_DATA_SERIAL_NUMBER_WRITE = 0xB002;

        /// <summary>
        /// Pobierz informację o dacie kalibracji
        /// </summary>
        private readonly int OID_HW_BASIC_DATA_CALIBRATION_DATE_READ = 0x0003;

        /// <summary>
        /// Ustaw informację o dacie kalibracji
        /// </summary>
        private readonly int OID_HW_BASIC_DATA_CALIBRATION_DATE_WRITE = 0xB003;

        /// <summary>
        /// Parametry systemowe - rodzaj wejścia prądu
        /// </summary>
        private readonly int OID_HW_PQM_CURRENT_INPUT_TYPE = 0xB000;

        /// <summary>
        /// Pobierz informację o adresie MAc
        /// </summary>
        private readonly int OID_HW_BASIC_DATA_MAC_READ = 0x0004;

        /// <summary>
        /// Ustaw informację o adresie Mac
        /// </summary>
        private readonly int OID_HW_BASIC_DATA_MAC_WRITE = 0xB004;

        /// <summary>
        /// Pobierz informację o PQM UID
        /// </summary>
        private readonly int OID_HW_BASIC_DATA_UNIQUE_ID_READ = 0x0005;

        /// <summary>
        /// Ustaw informację o PQM UID
        /// </summary>
        private readonly int OID_HW_BASIC_DATA_UNIQUE_ID_WRITE = 0xB005;

        /// <summary>
        /// Pobierz informację o wartości ADC
        /// </summary>
        private readonly int OID_HW_BASIC_DATA_ADC_VALUE = 0x2001;

        /// <summary>
        /// Ustaw informację o stanie miernika
        /// </summary>
        private readonly int OID_HW_BASIC_CONTROL_SET_STATE = 0x2001;

        /// <summary>
        /// Pobierz informację o stanie sygnałów pomiarowych
        /// </summary>
        private readonly int OID_HW_BASIC_CONTROL_SIGNAL_STATE = 0x2003;

        /// <summary>
        /// Pobierz informację o postępie kalibracji
        /// </summary>
        private readonly int OID_HW_BASIC_CONTROL_GET_PROGRESS = 0x0002;
        #endregion

        #region Group GID_GROUP_PQ_CONFIG = 0x0061
        /// <summary>
        /// PqConfig Odblokuj edycję (Odblokuj/Zablokuj edycję)
        /// </summary>
        private readonly int OID_FN_PQ_CONFIG_UNLOCK_EDIT = 0xB3E8;

        /// <summary>
        /// Sprawdzanie, czy Tanzyent jest dostepny.
        /// </summary>
        private readonly int OID_FN_PQ_CONFIG_STATUS_INSTALLED_TRANSIENT = 0x0006;

        /// <summary>
        /// Przeładuj konfigurację
        /// </summary>
        private readonly int OID_FN_PQ_CONFIG_RELOAD = 0x23E9;

        #endregion

        #endregion

        #endregion

        #region WriteFrame

        /// <summary>
        /// Sends write flag, GID 0x0061 and OID 1000 with no data. 1000 is 0x03E8, the low twelve
        /// bits of OID_FN_PQ_CONFIG_UNLOCK_EDIT (0xB3E8), which CreateEnterPinFrame sends with PIN
        /// data.
        /// </summary>
        internal byte[] CreateWriteConfigUnlockEditFrame()
        {
            // The writer and the reader share this one stream. After both writes, the position
            // sits at the end, so ReturnCompleteFrame must move it back before reading.
            var memoryStream = new MemoryStream();
           
            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);
            // Five payload bytes: one flag byte, two GID bytes and two OID bytes, with no data.
            int payloadFrameSize = 5;
            // The header must go into the stream before the payload, because ReturnCompleteFrame
            // copies bytes from position 0 in stream order.
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            //Write pqConfigOidUnlock
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameWrite, GID_GROUP_PQ_CONFIG, 1000, new byte[] { }));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);
        }

        /// <summary>
        /// Writes the single byte 0x01 to OID_FN_PQ_CONFIG_RELOAD. That OID is 0x23E9, which is
        /// 0x2000 plus 1001, the OID right after the 1000 used to unlock.
        /// </summary>
        internal byte[] CreateWriteConfigLockEditFrame()
        {
            var memoryStream = new MemoryStream();
          
            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            // 5 plus one data byte.
            int payloadFrameSize = 6;
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            //Write pqConfigOidLock
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameWrite, GID_GROUP_PQ_CONFIG, OID_FN_PQ_CONFIG_RELOAD, new byte[] { 0x01 }));


            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);

        }

        /// <summary>
        /// Writes one byte to a setting in GID 0x0060. The caller gives the base OID and 0x2000 is
        /// added, so oid 5 goes out as 0x2005, bytes 0x05 0x20.
        /// </summary>
        internal byte[] CreateWriteConfigurationBasicFrame(int oid, byte data)
        {
            var memoryStream = new MemoryStream();
        
            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            // 5 plus one data byte. Together with the 0x2000 offset, this is the one-byte write
            // layout.
            int payloadFrameSize = 6;
            var dataBytes = new List<byte> { data };

            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));

            // The float overload of this method adds 0x7000 instead. The offset chosen must match
            // the size of the data sent.
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameWrite, GID_GROUP_PQ_CONFIG_BASIC, (oid + 0x2000), dataBytes.ToArray()));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);


        }

        /// <summary>
        /// Same one-byte write as CreateWriteConfigurationBasicFrame, with the same 0x2000 offset,
        /// but under GID 0x0061.
        /// </summary>
        internal byte[] CreateWriteConfigurationMiscFrame(int oid, byte data)
        {
            var memoryStream = new MemoryStream();
       
            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            int payloadFrameSize = 6;
            var dataBytes = new List<byte> { data };

            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));

            // Only the GID differs from the basic variant. Passing an OID that already carries the
            // offset would add 0x2000 a second time.
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameWrite, GID_GROUP_PQ_CONFIG, (oid + 0x2000), dataBytes.ToArray()));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);


        }

        /// <summary>
        /// Read request for OID 1006 (0x03EE) in GID 0x0060. The three-argument overload supplies
        /// empty data, so the size is 5.
        /// </summary>
        internal byte[] ReadMeterFeatures()
        {
            var memoryStream = new MemoryStream();
            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            int payloadFrameSize = 5;
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            // 1006 is written as bytes 0xEE 0x03, low byte first.
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameRead, GID_GROUP_PQ_CONFIG_BASIC, 1006));//OID 01006

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);

        }

        /// <summary>
        /// Read request for OID 6 in GID 0x0062, with empty data.
        /// </summary>
        internal byte[] CreateCheckTransientInstalled()
        {
            var memoryStream = new MemoryStream();
            
            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            int payloadFrameSize = 5;
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameRead, GID_FN_PQ_CONFIG_STATUS, OID_FN_PQ_CONFIG_STATUS_INSTALLED_TRANSIENT, new byte[0]));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);
        }      

        #endregion
        #region WriteFrame

        /// <summary>
        /// Float write for GID 0x0060. The base OID gets 0x7000 added, so oid 3 goes out as 0x7003.
        /// </summary>
        internal byte[] CreateWriteConfigurationBasicFrame(int oid, float data)
        {
            var memoryStream = new MemoryStream();
         
            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            // 5 plus the 4 bytes of a float.
            int payloadFrameSize = 9;
            var dataBytes = new List<byte>();
            // BitConverter uses the machine's byte order, so these four bytes are little-endian on
            // little-endian hosts.
            dataBytes.AddRange(BitConverter.GetBytes(data));

            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameWrite, GID_GROUP_PQ_CONFIG_BASIC, (oid + 0x7000), dataBytes.ToArray()));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);
        }

        #endregion

        #region ReadFrame

        /// <summary>
        /// Asks for three settings in one read frame. The OIDs 2000, 2006 and 2007 are 0x07D0,
        /// 0x07D6 and 0x07D7.
        /// </summary>
        internal byte[] CreateReadConfiguraionFrame()
        {
            var memoryStream = new MemoryStream();
           
            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);
            // These are decimal. The payload becomes 0x00, 0x60, 0x00, 0xD0, 0x07, 0xD6, 0x07,
            // 0xD7, 0x07, followed by two trailing bytes.
            var oids = new List<int> { 2000, 2006, 2007 };
            // 3 for the flag and GID, plus 2 per OID: 3 + 3 × 2 = 9.
            int payloadFrameSize = 3 + oids.Count * 2;
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameRead, GID_GROUP_PQ_CONFIG_BASIC, oids, new byte[] { }));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);
        }

        #endregion

        #region Password protection launch

        /// <summary>
        /// Writes the PIN to OID_FN_PQ_CONFIG_UNLOCK_EDIT (0xB3E8) in GID 0x0061.
        /// </summary>
        internal byte[] CreateEnterPinFrame(byte[] PinNumber)
        {
            var memoryStream = new MemoryStream();
         
            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            // 15 = 5 + 2 prefix bytes + 8 PIN bytes. PinNumber must therefore hold eight bytes, or
            // the length field and the byte count read back no longer match the payload.
            int payloadFrameSize = 15;
            // 0x08 is the number of PIN bytes that follow, the same length-first prefix the other
            // prefixed writes use.
            var dataBytes = new List<byte> { 0x08, 0x17 };
            dataBytes.AddRange(PinNumber);
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));

            //Write pqConfigOidUnlock
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameWrite, GID_GROUP_PQ_CONFIG, OID_FN_PQ_CONFIG_UNLOCK_EDIT, dataBytes.ToArray()));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);

        }
        #endregion

        /// <summary>
        /// Sends one byte to OID 0x2000 in GID 0x4010, so the payload size is 6.
        /// </summary>
        internal byte[] CreateCalibrationModeFrame(bool state)
        {
            var memoryStream = new MemoryStream();
          
            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            int payloadFrameSize = 6;
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            // true sends 0x01 and false sends 0x00.
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameWrite, GID_FN_CALIBRATION, OID_HW_BASIC_CONTROL_ENABLE_MODE, new byte[] { state ? (byte)0x1 : (byte)0x0 }));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);

        }

        /// <summary>
        /// Read request for OID 1 in GID 0x0010, with no data.
        /// </summary>
        internal byte[] CreateIdentificationFrame()
        {
            var memoryStream = new MemoryStream();
          
            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            int payloadFrameSize = 5;
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameRead, GID_FN_BASIC_GENERAL, OID_FN_BASIC_HELLO));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);
        }

        /// <summary>
        /// Reads OID 4 in GID 0x0010. The serial number is written under a different GID, 0x4011,
        /// with OID 0xB002.
        /// </summary>
        internal byte[] CreateReadSerialNumberFrame()
        {
            var memoryStream = new MemoryStream();
            
            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            int payloadFrameSize = 5;
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameRead, GID_FN_BASIC_GENERAL, OID_FN_BASIC_SERIAL_NO));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);
        }

        /// <summary>
        /// Writes a six-character serial number as text followed by a terminating zero.
        /// </summary>
        internal byte[] CreateWriteSerialNumberFrame(string serialNumber)
        {
            var memoryStream = new MemoryStream();
          
            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            // 14 = 5 + 2 prefix bytes + 6 characters + 1 zero byte.
            int payloadFrameSize = 14;
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            // 0x07 counts the six characters plus the zero. The string needs at least six
            // characters or indexing throws, and characters after the sixth are dropped. Each
            // character is cast to a byte, so "123456" becomes 0x31 to 0x36.
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameWrite, GID_FN_INFO, OID_HW_BASIC_DATA_SERIAL_NUMBER_WRITE,
                new byte[] { 0x07, 0x1C, (byte)serialNumber[0], (byte)serialNumber[1], (byte)serialNumber[2], (byte)serialNumber[3], (byte)serialNumber[4], (byte)serialNumber[5], 0x00 }));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);
        }                                                                              

        /// <summary>
        /// Read request for OID 5 in GID 0x4011, with no data.
        /// </summary>
        internal byte[] CreateReadUIDFrame()
        {
            var memoryStream = new MemoryStream();

            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            int payloadFrameSize = 5;
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameRead, GID_FN_INFO, OID_HW_BASIC_DATA_UNIQUE_ID_READ));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);

        }

        internal byte[] CreateWriteUIDFrame(string uid)
        {
            var memoryStream = new MemoryStream();

            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            // Data is 0x10, 0x15 and the first sixteen characters of uid: 18 bytes, so the size is
            // 23. A uid shorter than sixteen characters makes indexing throw. Characters are cast
            // to a byte, which keeps only their low 8 bits.
            int payloadFrameSize = 23;
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            // 0x10 is sixteen, the number of uid bytes that follow, in the same length-first
            // layout as the serial and MAC writes.
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameWrite, GID_FN_INFO, OID_HW_BASIC_DATA_UNIQUE_ID_WRITE,
                new byte[] { 0x10, 0x15, (byte)uid[0], (byte)uid[1], (byte)uid[2], (byte)uid[3], (byte)uid[4], (byte)uid[5], (byte)uid[6], (byte)uid[7],
                    (byte)uid[8], (byte)uid[9], (byte)uid[10], (byte)uid[11], (byte)uid[12], (byte)uid[13], (byte)uid[14], (byte)uid[15] }));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);

        }

        /// <summary>
        /// Reads OID 4 in GID 0x4011. This is the same OID number as the serial read, but in
        /// another GID.
        /// </summary>
        internal byte[] CreateReadMacAddressFrame()
        {
        
            var memoryStream = new MemoryStream();

            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            int payloadFrameSize = 5;
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameRead, GID_FN_INFO, OID_HW_BASIC_DATA_MAC_READ));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);


        }

        /// <summary>
        /// Writes six MAC bytes to OID 0xB004 in GID 0x4011.
        /// </summary>
        internal byte[] CreateWriteMacAddressFrame(string mac)
        {
            var memoryStream = new MemoryStream();

            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            // 13 = 5 + 2 prefix bytes + 6 MAC bytes.
            int payloadFrameSize = 13;
            // Only colons are removed. "AA:BB:CC:DD:EE:FF" becomes "AABBCCDDEEFF", which gives
            // 0xAA through 0xFF. A string yielding fewer than six bytes makes the indexing below
            // throw, and bytes beyond six are ignored.
            var macBytes = StringToBytes(mac.Replace(":", string.Empty));

            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));

            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameWrite, GID_FN_INFO, OID_HW_BASIC_DATA_MAC_WRITE,
                new byte[] 
                {
                    0x06, 0x15, 
                    macBytes[0],  macBytes[1],  macBytes[2],  macBytes[3], 
                    macBytes[4],  macBytes[5] 
                
                }));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);
        }

        /// <summary>
        /// Read request for OID 3 in GID 0x4011, with no data.
        /// </summary>
        internal byte[] CreateReadCalibrationDateFrame()
        {
            var memoryStream = new MemoryStream();

            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            int payloadFrameSize = 5;
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameRead, GID_FN_INFO, OID_HW_BASIC_DATA_CALIBRATION_DATE_READ));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);

        }

        /// <summary>
        /// Writes the text as zero-terminated UTF-8 to OID 0xB003. The frame length follows the
        /// encoded length, not the character count.
        /// </summary>
        internal byte[] CreateWriteCalibrationDateFrame(string calibrationDate)
        {
         
            var memoryStream = new MemoryStream();

            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            // Appending '\0' makes the terminating zero part of the encoded bytes. "abc" becomes
            // four bytes, 0x61 0x62 0x63 0x00.
            byte[] calibraion = System.Text.Encoding.UTF8.GetBytes(calibrationDate + '\0');
            // 5 + 2 prefix bytes + the encoded length: 11 for "abc".
            int payloadFrameSize = 7 + calibraion.Length;
            var calibrationWriteBytes = new List<byte>
            {
                (byte)calibraion.Length, 0x1C
            };
            calibrationWriteBytes.AddRange(calibraion);
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameWrite, GID_FN_INFO, OID_HW_BASIC_DATA_CALIBRATION_DATE_WRITE, calibrationWriteBytes.ToArray()));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);
        }

        /// <summary>
        /// Read request for OID 12 in GID 0x0010.
        /// </summary>
        internal byte[] CreateReadCurrentDateFrame()
        {
            var memoryStream = new MemoryStream();

            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            int payloadFrameSize = 5;
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameRead, GID_FN_BASIC_GENERAL, 12));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);
        }

        /// <summary>
        /// Writes the date and time as six single bytes to OID 12 plus 0xB000 in GID 0x0010.
        /// </summary>
        internal byte[] CreateWriteCurrentDateFrame(DateTime dateTime)
        {
            
            var memoryStream = new MemoryStream();

            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);


            // The order is day, month, two-digit year, hour, minute, second. Subtracting 2000 fits
            // years 2000 to 2255 into one byte; other years wrap when cast.
            var dateTimeBytes = new List<byte>
            {
                (byte)dateTime.Day, 
                (byte)dateTime.Month,
                (byte)(dateTime.Year - 2000), 
                (byte)dateTime.Hour, 
                (byte)dateTime.Minute, 
                (byte)dateTime.Second
            };

            // 5 + 2 prefix bytes + 6 values = 13.
            int payloadFrameSize = 7+dateTimeBytes.Count;
            var writeDateTimeBytes = new List<byte>
            {
                (byte)dateTimeBytes.Count, 0x15
            };

            writeDateTimeBytes.AddRange(dateTimeBytes);
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            // 12 + 0xB000 is 0xB00C, sent as bytes 0x0C 0xB0.
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameWrite, GID_FN_BASIC_GENERAL, 12 + OID_TYPE_UINT8_EXT, writeDateTimeBytes.ToArray()));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);
        }

        /// <summary>
        /// Writes zero-terminated UTF-8 text to OID 0xB000 in GID 0x4020, in the same layout as the
        /// calibration date.
        /// </summary>
        internal byte[] CreateWriteCurrentInputTypeFrame(string currentInputType)
        {
            var memoryStream = new MemoryStream();

            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            // The size again follows the encoded byte count plus the terminator, so multi-byte
            // characters lengthen the frame.
            byte[] currentInput = Encoding.UTF8.GetBytes(currentInputType + '\0');
            int payloadFrameSize = 7 + currentInput.Length;
            var cutrrenInputTypeBytes = new List<byte>
            {
                (byte)currentInput.Length, 0x1C
            };
            cutrrenInputTypeBytes.AddRange(currentInput);
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameWrite, GID_HW_CURRENT_INPUT_TYPE, OID_HW_PQM_CURRENT_INPUT_TYPE, cutrrenInputTypeBytes.ToArray()));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);

        }

        /// <summary>
        /// A read that carries one data byte, the coefficient address, so the size is 6, not 5. OID
        /// 0x2000 also appears as the calibration-mode OID, but that one is in GID 0x4010.
        /// </summary>
        internal byte[] CreateReadCoefficientFrame(byte address)
        {
           
            var memoryStream = new MemoryStream();

            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            int payloadFrameSize = 6;
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameRead, GID_FN_INFO, OID_HW_BASIC_DATA_COEFF_READ, new byte[] { address }));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);
        }

        /// <summary>
        /// Writes a float coefficient for one address to OID 0xB000 in GID 0x4011.
        /// </summary>
        internal byte[] CreateWriteCoefficientFrame(byte address, float value)
        {
         
            var memoryStream = new MemoryStream();

            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            // 12 = 5 + 2 prefix bytes + 1 address byte + 4 float bytes.
            int payloadFrameSize = 12;

            // 0x05 counts the address byte and the four float bytes that follow it.
            var coefficientBytes = new List<byte> { 0x05, 0x80, address };
            coefficientBytes.AddRange(BitConverter.GetBytes(value));

            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameWrite, GID_FN_INFO, OID_HW_BASIC_DATA_COEFF_WRITE, coefficientBytes.ToArray()));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);
        }

        /// <summary>
        /// A read with the parameter as its one data byte, sent to OID 0x2001 in GID 0x4011.
        /// </summary>
        internal byte[] CreateReadAdcValueFrame(Families.PQM750.Enums.ParameterName parameterName)
        {
            var memoryStream = new MemoryStream();

            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            int payloadFrameSize = 6;
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            // The enum is cast to a byte, so only its low eight bits are sent.
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameRead, GID_FN_INFO, OID_HW_BASIC_DATA_ADC_VALUE, new byte[] { (byte)parameterName }));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);
        }

        /// <summary>
        /// Writes the state's byte value to OID 0x2001 in GID 0x4010. This is the same OID number
        /// as the ADC read, but in another GID.
        /// </summary>
        internal byte[] CreateSetStateFrame(StateName state)
        {
          
            var memoryStream = new MemoryStream();

            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            int payloadFrameSize = 6;
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameWrite, GID_FN_CALIBRATION, OID_HW_BASIC_CONTROL_SET_STATE, new byte[] { (byte)state }));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);
        }

        /// <summary>
        /// A read in GID 0x4010 for OID 0x2003 that carries one zero data byte, which is why the
        /// size is 6.
        /// </summary>
        internal byte[] CreateCheckSignalStateFrame()
        {
            
            var memoryStream = new MemoryStream();

            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            int payloadFrameSize = 6;
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameRead, GID_FN_CALIBRATION, OID_HW_BASIC_CONTROL_SIGNAL_STATE, new byte[1]));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);
        }

        /// <summary>
        /// Read request for OID 2 in GID 0x4010, with no data.
        /// </summary>
        internal byte[] CreateGetProgressFrame()
        {
            var memoryStream = new MemoryStream();

            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            int payloadFrameSize = 5;
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameRead, GID_FN_CALIBRATION, OID_HW_BASIC_CONTROL_GET_PROGRESS));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);
        }

        /// <summary>
        /// Writes one byte, 0x01 for true and 0x00 for false, to OID 0x200A in GID 0x4020. That GID
        /// has the same value as GID_HW_CURRENT_INPUT_TYPE.
        /// </summary>
        internal byte[] CreateSetRelaysAndFanFrame(bool state)
        {
            int gidCommand = 0x4020;

            var memoryStream = new MemoryStream();
            var bw = new BinaryWriter(memoryStream);
            var br = new BinaryReader(memoryStream);

            int payloadFrameSize = 6;
            bw.Write(CreateHeaderFrame(payloadFrameSize));
            bw.Write(CreatePayloadFrame(
                TelbetorFrameWrite,
                gidCommand,
                0x200A,
                new byte[] { (byte)(state ? 0x01 : 0x00) }));

            return ReturnCompleteFrame(br, payloadFrameSize);
        }

        #region 1Wire
        /// <summary>
        /// A one-byte write of 0x01 to GID 0x0061.
        /// </summary>
        internal byte[] CreateSearch1WireDevicesFrame()
        {
            // The OID 9203 is decimal, not hex.
            int gidCommand = GID_GROUP_PQ_CONFIG;

            var memoryStream = new MemoryStream();
            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            int payloadFrameSize = 6;
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(
                TelbetorFrameWrite,
                gidCommand, 9203,
                new byte[] { 0x01 }));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);
        }

        /// <summary>
        /// Reads one 1-Wire sensor in GID 0x0071. The OID is found by building its PqLiveBasic
        /// member name.
        /// </summary>
        internal byte[] CreateRead1WireTemperaturesFrame(int sensorNumber)
        {
            int gidCommand = GID_PQ_LIVE;

            var memoryStream = new MemoryStream();
            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            // sensorNumber 2 looks up OID_FN_PQ_BASIC_TEMPERATURE_1WIRE_2. A number with no such
            // member makes Enum.Parse throw ArgumentException before anything is written.
            var oid = (int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_TEMPERATURE_1WIRE_{sensorNumber}");

            int payloadFrameSize = 5;
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(
                TelbetorFrameRead,
                gidCommand,
                oid, new byte[] { }));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);
        }
        #endregion

        #region Inputs

        /// <summary>
        /// Reads one internal digital input in GID 0x0071, looked up by name in the same way as the
        /// 1-Wire sensors.
        /// </summary>
        internal byte[] CreateReadDigitalInputStateFrame(int inputNumber)
        {
            int gidCommand = GID_PQ_LIVE;

            var memoryStream = new MemoryStream();
            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            // An inputNumber without a matching PqLiveBasic member makes Enum.Parse throw.
            var oid = (int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_INPUT_DIGITAL_INTERNAL_{inputNumber}");

            int payloadFrameSize = 5;
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(
                TelbetorFrameRead,
                gidCommand,
                oid, new byte[] { }));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);
        }
        #endregion
        /// <summary>
        /// Reads the CPU temperature OID in GID 0x0071, with no data.
        /// </summary>
        internal byte[] CreateReadCPUTemperatureFrame()
        {
            int gidCommand = GID_PQ_LIVE;

            var memoryStream = new MemoryStream();
            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            Int32 oid = (Int32)Families.PQM750.OID.PqLiveBasic.OID_FN_PQ_BASIC_TEMPERATURE_CPU;

            int payloadFrameSize = 5;
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(
                TelbetorFrameRead,
                gidCommand,
                oid, new byte[] { }));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);
        }

        /// <summary>
        /// Reads the battery voltage OID in GID 0x0071, with no data.
        /// </summary>
        internal byte[] CreateReadBatteryVoltageFrame()
        {
            int gidCommand = GID_PQ_LIVE;

            var memoryStream = new MemoryStream();
            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            Int32 oid = (Int32)Families.PQM750.OID.PqLiveBasic.OID_FN_PQ_BASIC_VOLTAGE_BATTERY;

            int payloadFrameSize = 5;
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(
                TelbetorFrameRead,
                gidCommand,
                oid, new byte[] { }));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);
        }

        /// <summary>
        /// Reads the main and PoE voltages together in one list request in GID 0x0071.
        /// </summary>
        internal byte[] CreateReadMainAndPoeVoltageFrame()
        {
            int gidCommand = GID_PQ_LIVE;

            var memoryStream = new MemoryStream();
            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            var oids = new List<Int32> { (Int32)Families.PQM750.OID.PqLiveBasic.OID_FN_PQ_BASIC_VOLTAGE_MAIN,
                                         (Int32)Families.PQM750.OID.PqLiveBasic.OID_FN_PQ_BASIC_VOLTAGE_POE};

            // Two OIDs give 3 + 2 × 2 = 7. The main OID comes first, the order in which
            // ReadMainAndPoeVoltage takes the values.
            int payloadFrameSize = 7;
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(
                TelbetorFrameRead,
                gidCommand,
                oids, new byte[] { }));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);
        }

        /// <summary>
        /// Reads ten OIDs, 5 to 14, in GID 0x0071.
        /// </summary>
        internal byte[] CreateGetVoltageAcMeasureFrame()
        {
            var memoryStream = new MemoryStream();

            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            var oids = new List<int> { 5, 6, 7, 8, 9, 10, 11, 12, 13, 14 };
            // 3 + 10 × 2 = 23. This constant must change if the list length changes.
            int payloadFrameSize = 23;

            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameRead, GID_PQ_LIVE, oids, new byte[] { }));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);
        }

        /// <summary>
        /// Reads ten OIDs, 15 to 24, in GID 0x0071. The size is again 3 + 10 × 2 = 23.
        /// </summary>
        internal byte[] CreateGetVoltageDcMeasureFrame()
        {
         
            var memoryStream = new MemoryStream();

            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            var oids = new List<int> { 15, 16, 17, 18, 19, 20, 21, 22, 23, 24 };
            int payloadFrameSize = 23;

            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameRead, GID_PQ_LIVE, oids, new byte[] { }));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);

        }

        /// <summary>
        /// Asks for band values in GID 0x007B. Each OID is found by a PqLiveEvent member name built
        /// from a frequency in hertz and a channel number.
        /// </summary>
        internal byte[] CreateReadBand2_9khzFrame(PhaseConnectorsEnum phaseConnectorsEnum, int first, int count)
        {
            var memoryStream = new MemoryStream();

            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            var oids = new List<int>();
            int frez_hz = first;
            // The bound is inclusive, so count + 1 OIDs are added. i only counts steps; the
            // frequency comes from frez_hz.
            for (int i = first; i <= first + count; i++)
            {
                // The channel number is the phase enum's numeric value plus one. A frequency with
                // no matching member makes Enum.Parse throw.
                oids.Add((int)Enum.Parse(typeof(PqLiveEvent),
                        $"OID_FN_PQ_2_150_KHZ_{frez_hz}_HZ_CH{(int)phaseConnectorsEnum + 1}"));
                // With first 2000 and count 2, the names use 2000, 2200 and 2400 Hz.
                frez_hz += 200;
            }

            int payloadFrameSize = 3 + oids.Count * 2;
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameRead, GID_FN_PQ_LIVE_2_150_KHZ, oids, new byte[] { }));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);
        }

        /// <summary>
        /// Same as the 2 to 9 kHz reader, but the names carry a frequency in kilohertz, in steps of
        /// 2.
        /// </summary>
        internal byte[] CreateReadBand8_150khzFrame(PhaseConnectorsEnum phaseConnectorsEnum, int first, int count)
        {
            var memoryStream = new MemoryStream();

            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            var oids = new List<int>();
            int frez_hz = first;
            // The bound is inclusive again, so count + 1 OIDs are added.
            for (int i = first; i <= first + count; i++)
            {
                oids.Add((int)Enum.Parse(typeof(PqLiveEvent),
                        $"OID_FN_PQ_2_150_KHZ_{frez_hz}_KHZ_CH{(int)phaseConnectorsEnum + 1}"));
                // With first 8 and count 2, the names use 8, 10 and 12 kHz.
                frez_hz += 2;
            }

            int payloadFrameSize = 3 + oids.Count * 2;
            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameRead, GID_FN_PQ_LIVE_2_150_KHZ, oids, new byte[] { }));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);
        }

        /// <summary>
        /// Reads five current OIDs in GID 0x0071. 41 comes before 40 in the list, and the OIDs go
        /// into the frame in list order.
        /// </summary>
        internal byte[] CreateGetCurrentAcMeasureFrame()
        {
           
            var memoryStream = new MemoryStream();

            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            var oids = new List<int> { 37, 38, 39, 41, 40 };
            // 3 + 5 × 2 = 13.
            int payloadFrameSize = 13;

            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameRead, GID_PQ_LIVE, oids, new byte[] { }));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);
        }

        /// <summary>
        /// Reads harmonicCount consecutive harmonics for one channel.
        /// </summary>
        internal byte[] CreateReadHarmonicsFrame(PhaseConnectorsEnum phaseConnectorsEnum, int harmonicStart, int harmonicCount, Families.PQM750.Enums.GID.SubGroupPqLive harmonicType)
        {
          
            var memoryStream = new MemoryStream();

            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            var oids = new List<int>();

            // The upper bound is exclusive. Start 2 with count 3 requests harmonics 2, 3 and 4; a
            // count of 0 gives an empty list and a size of 3.
            for (int i = harmonicStart; i < harmonicStart + harmonicCount; i++)
            {
                oids.Add((int)Enum.Parse(typeof(PqLiveHarmonics), $"OID_FN_PQ_HARMONIC_{i}_CH{(int)phaseConnectorsEnum + 1}"));
            }
            int payloadFrameSize = 3 + oids.Count * 2;

            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            // The GID is the harmonic type's numeric value plus 0x0070. A value of 2 gives 0x0072,
            // the value of GID_FN_PQ_LIVE_HARMONICS_U.
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameRead, (int)harmonicType + 0x0070, oids, new byte[] { }));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);

        }

        /// <summary>
        /// Reads the harmonics from harmonicStart to harmonicEnd inclusive, every harmonicStep. The
        /// GID comes from harmonicType as in the other overloads.
        /// </summary>
        internal byte[] CreateReadHarmonicsFrame(PhaseConnectorsEnum phaseConnectorsEnum, int harmonicStart, int harmonicEnd, int harmonicStep, Families.PQM750.Enums.GID.SubGroupPqLive harmonicType)
        {
          
            var memoryStream = new MemoryStream();

            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            var oids = new List<int>();

            // For example, start 1, end 9, step 2
            // requests 1, 3, 5, 7 and 9. The step must be positive for the loop to reach
            // harmonicEnd.
            for (int i = harmonicStart; i <= harmonicEnd; i = i + harmonicStep)
            {
                oids.Add((int)Enum.Parse(typeof(PqLiveHarmonics), $"OID_FN_PQ_HARMONIC_{i}_CH{(int)phaseConnectorsEnum + 1}"));
            }
            int payloadFrameSize = 3 + oids.Count * 2;

            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameRead, (int)harmonicType + 0x0070, oids, new byte[] { }));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);

        }

        /// <summary>
        /// Reads the harmonics listed by the caller, in list order, with duplicates kept. An empty
        /// list gives a size of 3.
        /// </summary>
        internal byte[] CreateReadHarmonicsFrame(PhaseConnectorsEnum phaseConnectorsEnum, List<int> harmonicNo, Families.PQM750.Enums.GID.SubGroupPqLive harmonicType)
        {
          
            var memoryStream = new MemoryStream();

            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            var oids = new List<int>();

            foreach (var harmonicNoElem in harmonicNo)
            {
                oids.Add((int)Enum.Parse(typeof(PqLiveHarmonics), $"OID_FN_PQ_HARMONIC_{harmonicNoElem}_CH{(int)phaseConnectorsEnum + 1}"));
            }

            int payloadFrameSize = 3 + oids.Count * 2;

            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameRead, (int)harmonicType + 0x0070, oids, new byte[] { }));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);

        }

        /// <summary>
        /// Reads a fixed set of measurements for one phase in a single request in GID 0x0071.
        /// </summary>
        internal byte[] CreateReadPhaseFrame(PhaseConnectorsEnum phaseConnectorsEnum)
        {
          
            var memoryStream = new MemoryStream();

            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            var oids = new List<int>();

            // Any value other than L1, L2 or L3 maps to "N".
            var phase = phaseConnectorsEnum switch
            {
                PhaseConnectorsEnum.L1 => "1",
                PhaseConnectorsEnum.L2 => "2",
                PhaseConnectorsEnum.L3 => "3",
                _ => "N"
            };

            // Voltage, power, energy, power-factor and flicker names use phase 1 when the phase is
            // "N". Current names keep "N", so the N request mixes L1 voltages with N currents.
            oids.Add((int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_VOLTAGE_RMS_U{(phase == "N" ? "1" : phase)}N"));

            // This OID is given as a number, not looked up by name: 0x000C for phases 1 and N,
            // 0x000D for 2 and 0x000E for 3.
            switch (phase)
            {
                case "1":
                    oids.Add(0x000C);
                    break;
                case "2":
                    oids.Add(0x000D);
                    break;
                case "3":
                    oids.Add(0x000E);
                    break;
                default:
                    oids.Add(0x000C);
                    break;
            }
            oids.Add((int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_VOLTAGE_DC_U{(phase == "N" ? "1" : phase)}N"));
            // The current names take the phase text directly, so "N" looks up members ending in
            // IN.
            oids.Add((int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_CURRENT_RMS_I{phase}"));
            oids.Add((int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_CURRENT_DC_I{phase}"));
            oids.Add((int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_POWER_ACTIVE_L{(phase == "N" ? "1" : phase)}"));
            oids.Add((int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_POWER_REACTIVE_L{(phase == "N" ? "1" : phase)}"));
            oids.Add((int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_POWER_APPARENT_L{(phase == "N" ? "1" : phase)}"));
            oids.Add((int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_DISTORTION_BUDEANU_L{(phase == "N" ? "1" : phase)}"));
            oids.Add((int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_ENERGY_ACTIVE_PLUS_L{(phase == "N" ? "1" : phase)}"));
            oids.Add((int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_ENERGY_ACTIVE_MINUS_L{(phase == "N" ? "1" : phase)}"));
            oids.Add((int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_ENERGY_REACTIVE_Q1_L{(phase == "N" ? "1" : phase)}"));
            oids.Add((int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_ENERGY_REACTIVE_Q1_L{(phase == "N" ? "1" : phase)}"));
            oids.Add((int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_ENERGY_APPARENT_L{(phase == "N" ? "1" : phase)}"));
            oids.Add((int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_POWER_FACTOR_L{(phase == "N" ? "1" : phase)}"));
            oids.Add((int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_DPF_L{(phase == "N" ? "1" : phase)}"));
            oids.Add((int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_TANGENT_Q1_L{(phase == "N" ? "1" : phase)}"));
            oids.Add((int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_VOLTAGE_THDR_U{(phase == "N" ? "1" : phase)}N"));
            oids.Add((int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_VOLTAGE_THDF_U{(phase == "N" ? "1" : phase)}N"));
            oids.Add((int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_CURRENT_THDR_I{phase}"));
            oids.Add((int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_CURRENT_THDF0_I{phase}"));
            oids.Add((int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_VOLTAGE_TIDR_U{(phase == "N" ? "1" : phase)}N"));
            oids.Add((int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_VOLTAGE_TIDF_U{(phase == "N" ? "1" : phase)}N"));
            oids.Add((int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_CURRENT_TIDR_I{phase}"));
            oids.Add((int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_CURRENT_TIDF_I{phase}"));
            oids.Add((int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_FACTORK_I{phase}"));
            oids.Add((int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_VOLTAGE_CREST_FACTOR_U{(phase == "N" ? "1" : phase)}N"));
            oids.Add((int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_CURRENT_CREST_FACTOR_I{phase}"));
            oids.Add((int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_FLICKER_PST_U{(phase == "N" ? "1" : phase)}"));
            oids.Add((int)Enum.Parse(typeof(PqLiveBasic), $"OID_FN_PQ_BASIC_FLICKER_PLT_U{(phase == "N" ? "1" : phase)}"));

            // The list holds 30 OIDs, so the size is 3 + 30 × 2 = 63. Any missing member name
            // makes Enum.Parse throw before anything is written.
            int payloadFrameSize = 3 + oids.Count * 2;

            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameRead, GID_PQ_LIVE, oids, new byte[] { }));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);
        }

        /// <summary>
        /// Reads a single OID in GID 0x0071, found by its PqLiveBasic name, so the size is 3 + 2 =
        /// 5.
        /// </summary>
        internal byte[] CreateReadAggregateFrame()
        {
            var memoryStream = new MemoryStream();

            var writeBinaryWriter = new BinaryWriter(memoryStream);
            var readBinaryReader = new BinaryReader(memoryStream);

            var oids = new List<int>
            {
                (int)Enum.Parse(typeof(PqLiveBasic),"OID_FN_PQ_BASIC_FREQUENCY_10S")
            };

            int payloadFrameSize = 3 + oids.Count * 2;

            writeBinaryWriter.Write(CreateHeaderFrame(payloadFrameSize));
            writeBinaryWriter.Write(CreatePayloadFrame(TelbetorFrameRead, GID_PQ_LIVE, oids, new byte[] { }));

            return ReturnCompleteFrame(readBinaryReader, payloadFrameSize);
        }

        /// <summary>
        /// Returns the finished frame, using the same payloadSize that went into the header.
        /// </summary>
        private byte[] ReturnCompleteFrame(BinaryReader binaryReader, int payloadSize)
        {
            // Both writes left the position at the end of the stream. Without this reset,
            // ReadBytes would find nothing to read.
            binaryReader.BaseStream.Position = 0;
            // For payloadSize 5 this reads 15 bytes: the 8-byte header array plus the 7-byte
            // single-OID payload array. ReadBytes returns fewer bytes only if the stream is
            // shorter.
            return binaryReader.ReadBytes(8 + payloadSize + 2);
        }

        /// <summary>
        /// Produces frame for Command type "Device" - 0
        /// </summary>
        /// <param name="lenght"></param>
        /// <returns></returns>
        private byte[] CreateHeaderFrame(int lenght)
        {
            // The length goes in low byte first, so 23 becomes 0x17 0x00; values above 0xFFFF lose
            // their high bits. The last two bytes are zero when the array is passed to the CRC
            // helper.
            return PQMStandardCrcHelper.AppendCrcMsb(new byte[] { TelbetorFrameStartOfFrame, TelbetorFrameFrameVariant, TelbetorFrameSenderAddress, TelbetorFrameReceiverAddres, (byte)((lenght) & 0xFF), (byte)(((lenght) >> 8) & 0xFF), 0x00, 0x00 });
        }

        /// <summary>
        /// Used by reads that send no data. It passes an empty array to the four-argument overload.
        /// </summary>
        private byte[] CreatePayloadFrame(byte flags, int gid, int oid)
        {
            return CreatePayloadFrame(flags, gid, oid, new byte[] { });
        }

        /// <summary>
        /// Lays out the flag at byte 0, the GID at bytes 1 and 2, the OID at bytes 3 and 4 and the
        /// data from byte 5, each number low byte first.
        /// </summary>
        private byte[] CreatePayloadFrame(byte flags, int gid, int oid, byte[] data)
        {
            // 5 header-like bytes, plus the data, plus two trailing bytes left zero for the CRC
            // helper. That is payloadFrameSize + 2 whenever payloadFrameSize is 5 plus the data
            // length.
            var payloadArray = new byte[7 + data.Length];

            payloadArray[0] = flags;

            // GID 0x4011 becomes 0x11, 0x40.
            payloadArray[1] = (byte)((gid) & 0xFF);
            payloadArray[2] = (byte)(((gid) >> 8) & 0xFF);

            // OID 0xB002 becomes 0x02, 0xB0.
            payloadArray[3] = (byte)((oid) & 0xFF);
            payloadArray[4] = (byte)(((oid) >> 8) & 0xFF);

            for (int i = 0; i < data.Length; i++)
            {
                payloadArray[i + 5] = data[i];
            }

            // As in CreateHeaderFrame, the array reaches the helper with its last two bytes still
            // zero.
            payloadArray = PQMStandardCrcHelper.AppendCrcMsb(payloadArray);

            return payloadArray;
        }

        /// <summary>
        /// The same layout as the single-OID overload, but with every OID written back to back
        /// after the GID.
        /// </summary>
        private byte[] CreatePayloadFrame(byte flags, int gid, List<int> oids, byte[] data)
        {
            // For GID 0x0071 with OIDs 5 and 6 and no data, the array is flag, 0x71, 0x00, 0x05,
            // 0x00, 0x06, 0x00, then two zero bytes: 9 bytes.
            var payloadArray = new byte[5 + oids.Count * 2 + data.Length];

            payloadArray[0] = flags;

            payloadArray[1] = (byte)((gid) & 0xFF);
            payloadArray[2] = (byte)(((gid) >> 8) & 0xFF);

            // i is a byte offset that grows by 2 per OID, so it ends at twice the OID count.
            var i = 0;
            foreach (var oid in oids)
            {
                payloadArray[3 + i] = (byte)((oid) & 0xFF);
                payloadArray[4 + i] = (byte)(((oid) >> 8) & 0xFF);
                i = i + 2;
            }

            // Data starts right after the last OID, at offset 3 + 2 × count.
            for (int y = 0; y < data.Length; y++)
            {
                payloadArray[y + 3 + i] = data[y];
            }

            payloadArray = PQMStandardCrcHelper.AppendCrcMsb(payloadArray);

            return payloadArray;
        }

        /// <summary>
        /// Converting from HexString to an array of decimal representations
        /// </summary>
        /// <param name="hexString"></param>
        /// <returns></returns>
        private byte[] StringToBytes(string hexString)
        {
            // Parses two hex characters per byte, so "AABB" gives 0xAA, 0xBB.
            var bytes = new List<byte>();

            // An odd-length string makes the final Substring throw, because it asks for two
            // characters where only one is left.
            for (int i = 0; i < hexString.Length; i = i + 2)
            {
                // Convert.ToByte with base 16 accepts upper- or lower-case digits. Any other
                // character makes it throw.
                bytes.Add(Convert.ToByte(hexString.Substring(i, 2), 16));
            }

            return bytes.ToArray();
        }
    }
}
