/*
 * Extends the pattern serial controller for PAT806 with extra parameter memory offsets and its own
 * handling of configuration block 3. Each override loads that 28-byte block into a MemoryStream
 * that a BinaryWriter and a BinaryReader share, so the stream position has to be reset between
 * writing and reading. ObtainSerialNumber and ObtainVersionPCB only read the block.
 * SetSerialNumber reads it, overlays new fields, passes it through the CRC helper and writes it
 * back one byte at a time.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.IO.SerialCommunication;
using Telbetor.Security;
using Telbetor.SF;
using System;
using System.IO;
using System.Text;

namespace Telbetor.Devices.Products.Major.PAT.PAT805.PAT806
{
  [ComponentDataStoragePlace("PAT806SerialController")]
  [ComponentDescription("CID_PAT806SerialController")]
  [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AfterProductSelect)]
  public class PAT806SerialController : PAT805PatternSerialController
  {
    public PAT806SerialController()
    {
      // Adds byte offsets for calibration coefficients to the base class's lookup; each _a/_b pair
      // sits 4 bytes apart (224/228), and the groups from 440 to 500 are contiguous.
      DeviceParameterMemoryLocation.Add("COEF_I_T_minus_1_a", 224);
      DeviceParameterMemoryLocation.Add("COEF_I_T_minus_1_b", 228);

      DeviceParameterMemoryLocation.Add("COEF_U_WELDER_RMS_a", 440 );
      DeviceParameterMemoryLocation.Add("COEF_U_WELDER_RMS_b", 444 );

      DeviceParameterMemoryLocation.Add("COEF_U_PEAK_NORM_PLUS_a", 448 );
      DeviceParameterMemoryLocation.Add("COEF_U_PEAK_NORM_PLUS_b", 452 );

      DeviceParameterMemoryLocation.Add("COEF_U_PEAK_NORM_MINUS_a", 456 );
      DeviceParameterMemoryLocation.Add("COEF_U_PEAK_NORM_MINUS_b", 460 );

      DeviceParameterMemoryLocation.Add("COEF_U_PEAK_FAST_PLUS_a", 464 );
      DeviceParameterMemoryLocation.Add("COEF_U_PEAK_FAST_PLUS_b", 468 );
      
      DeviceParameterMemoryLocation.Add("COEF_U_PEAK_FAST_MINUS_a", 472 );
      DeviceParameterMemoryLocation.Add("COEF_U_PEAK_FAST_MINUS_b", 476 );

      DeviceParameterMemoryLocation.Add("COEF_I_L_0_a", 480 );
      DeviceParameterMemoryLocation.Add("COEF_I_L_0_b", 484 );

      DeviceParameterMemoryLocation.Add("COEF_I_L_1_a", 488 );
      DeviceParameterMemoryLocation.Add("COEF_I_L_1_b", 492 );

      DeviceParameterMemoryLocation.Add("COEF_I_L_2_a", 496 );
      DeviceParameterMemoryLocation.Add("COEF_I_L_2_b", 500 );
    }
    #region Overrides...
    public override string ObtainSerialNumber()
    {
      MemoryStream ms = new MemoryStream();
      BinaryWriter writer = new BinaryWriter(ms);
      BinaryReader reader = new BinaryReader(ms);

      string serialNumber = string.Empty;

      try
      {
        #region Чтение серийного
        writer.Write(ReadConfiguration(3, 28));

        // Rewinds after the write; otherwise ReadBytes would start at the end of the stream and
        // return nothing.
        ms.Position = 0;
        byte[] answerPacket = reader.ReadBytes(6);
        // The serial is the first 6 bytes as ASCII. If the device sent fewer, ReadBytes returns a
        // shorter array, GetString throws ArgumentOutOfRangeException and the method returns an
        // empty string.
        serialNumber = Encoding.ASCII.GetString(answerPacket, 0, 6); 

      }
      catch (AnswerIncorrectException) { return string.Empty; }
      catch (NoResponseException) { return string.Empty; }
      catch (PortOperationException) { return string.Empty; }
      catch (ArgumentNullException ) { return string.Empty; }
      catch (ArgumentOutOfRangeException ) { return string.Empty; }
      #endregion Чтение серийного
      return serialNumber;
    }
    public override void SetSerialNumber(string serialNumber)
    {
      MemoryStream ms = new MemoryStream();
      BinaryWriter writer = new BinaryWriter(ms);
      BinaryReader reader = new BinaryReader(ms);

      #region Запись серийного
      // Starts from the block's current contents, so bytes not overwritten below keep their device
      // values, for example offsets 8 to 13 and 26 to 27 when the serial has 6 characters.
      writer.Write(ReadConfiguration(3, 28));

      ms.Position = 0;
      // Overwrites from offset 0. A 6-character serial fills bytes 0 to 5, the version byte lands
      // at 6 and the PCB byte at 7, which is the offset ObtainVersionPCB reads; a serial of
      // another length shifts both.
      writer.Write(Encoding.ASCII.GetBytes(serialNumber));
      writer.Write((byte)0x04);//версия  
      writer.Write((byte)0x02);//PCB


      // Twelve fixed bytes go to offsets 14 to 25.
      ms.Position = 14;//параметры UART
      writer.Write((byte)0x01);
      writer.Write((byte)0x00);
      writer.Write((byte)0x01);
      writer.Write((byte)0x00);
      writer.Write((byte)0x01);
      writer.Write((byte)0x00);
      writer.Write((byte)0x014);
      writer.Write((byte)0x000);
      writer.Write((byte)0x0A);
      writer.Write((byte)0x00);

      writer.Write((byte)0x00);
      writer.Write((byte)0x00);

      ms.Position = 0;
      // Whatever this 28-byte array holds after the CRC call is written back over the start of the
      // stream and is what gets sent.
      byte[] calibData = reader.ReadBytes(28);
      StandardCrcHelper.AppendCrc(calibData);
                
      ms.Position = 0;
      writer.Write(calibData, 0, 28);
      ms.Position = 0;

      // Writes are paced at 100 ms, with one pause before the loop and one after each byte, so the
      // whole block takes about 2.9 s.
      System.Threading.Thread.Sleep(100);
      #region FristBlock
      for (UInt16 i = 0; i < 28; i++)//запись до CRC16
      {
        // Byte i of the rewound stream goes to offset i of block 3.
        WriteConfiguration(3, i, reader.ReadByte());
        System.Threading.Thread.Sleep(100);
      }
      #endregion
      #endregion Запись серийного
    }
    /// <summary>
    /// Byte 7 of block 3 is the PCB version. Raw 0 counts as 2, while 3 and 4 pass through
    /// unchanged. Any other value maps to 0xFF.
    /// </summary>
    public override byte ObtainVersionPCB()
    {
      MemoryStream ms = new MemoryStream();
      BinaryWriter writer = new BinaryWriter(ms);
      BinaryReader reader = new BinaryReader(ms);

      Byte PCB = 0xFF;
      writer.Write(ReadConfiguration(3, 28));

      ms.Position = 7;//версия PCB
      // If the device returns fewer than 8 bytes, ReadByte throws EndOfStreamException, which is
      // not caught here.
      switch (reader.ReadByte())
      {
        case (byte)0x00:
        case (byte)0x02: PCB = 0x02; break;
        case (byte)0x03: PCB = 0x03; break;
        case (byte)0x04: PCB = 0x04; break;
        default: PCB = 0xFF; break;
      }
      return PCB;
    }
    #endregion Overrides...
    
  }
}
