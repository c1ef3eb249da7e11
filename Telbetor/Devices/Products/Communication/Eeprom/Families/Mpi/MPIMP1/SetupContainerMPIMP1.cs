/*
 * Decodes a fixed 254-byte setup block into typed fields, read in order with little-endian
 * BinaryReader calls, and exposes them as labeled values for display. A null frame instead yields
 * zero-filled MAC arrays and a counters container built from null. Any other length throws
 * ArgumentOutOfRangeException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Security;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1
{
  public class SetupContainerMPIMP1 : SetupContainerBase
  {
    private const int AdressMacLenght = 6;
    /// <summary>
    /// Bit 29 of Flags; RcontRxAutoZeroEnable is true when it is set.
    /// </summary>
    private readonly uint _setupFlagsRcontRxAutozeroOn = 0x20000000;
    public SetupContainerMPIMP1(byte[] frame = null)
    {
      if (frame == null)
      {
        MacAddressLAN = new byte[AdressMacLenght];
        MacAddressWIFI = new byte[AdressMacLenght];
        MacAddressUSB = new byte[AdressMacLenght];
        CountersContainer = new CountersContainerMPIMP1(null);
        return;
      }

      if (frame.Length != Size)
      {
        throw new ArgumentOutOfRangeException();
      }

      var stream = new MemoryStream();
      var br = new BinaryReader(stream);
      var bw = new BinaryWriter(stream);
      bw.Write(frame);
      stream.Position = 0;

      // Read order is the byte layout. 226 bytes are read up to Free02 and 2 bytes of CRC come
      // last. That leaves 26 bytes between them, which the counters block reads using
      // CountersContainerMPIMP1.Size.
      Flags = br.ReadUInt32();
      AutoOffTimeout = br.ReadUInt16();
      Free00 = br.ReadBytes(6);
      Free03 = br.ReadBytes(4);
      TimeOfNextCalibrationDaysFrom2000 = br.ReadUInt16();
      FlagsMeasureGlobal = br.ReadUInt32();
      AutoZeroRcont = br.ReadSingle();
      MemoryBank = br.ReadByte();
      MemoryCell = br.ReadByte();
      AutoZeroRx = br.ReadSingle();
      RisoPair = br.ReadUInt16();
      MacAddressLAN = br.ReadBytes(AdressMacLenght);
      MacAddressWIFI = br.ReadBytes(AdressMacLenght);
      MacAddressUSB = br.ReadBytes(AdressMacLenght);
      Free01 = br.ReadBytes(6);
      TimeOfLastCalibrationDaysFrom2000 = br.ReadUInt16();
      Free02 = br.ReadBytes(166);
      CountersContainer = new CountersContainerMPIMP1(br.ReadBytes(CountersContainerMPIMP1.Size));
      CRC = br.ReadUInt16();
    }

    /// <summary>
    /// Hides the base Size with new, so code that reads SetupContainerBase.Size gets the base
    /// value, not 254.
    /// </summary>
    public new static int Size => 254;
    public uint Flags { get; set; }
    public uint FlagsMeasureGlobal { get; set; }
    public ushort AutoOffTimeout { get; set; }
    public CountersContainerMPIMP1 CountersContainer { get; set; }
    public float AutoZeroRx { get; set; }
    public float AutoZeroRcont { get; set; }
    public byte MemoryBank { get; set; }
    public byte MemoryCell { get; set; }
    public ushort RisoPair { get; set; }
    public byte[] MacAddressLAN { get; set; }
    public byte[] MacAddressWIFI { get; set; }
    public byte[] MacAddressUSB { get; set; }
    public bool RcontRxAutoZeroEnable => (Flags & _setupFlagsRcontRxAutozeroOn) != 0;

    /// <summary>
    /// Builds a fresh list on each ValuesToShow access. Each MAC byte gets its own entry labeled
    /// with its array's name. With 6-byte arrays there are 10 scalar entries, 18 MAC entries and 7
    /// counter entries, 35 in all.
    /// </summary>
    private List<Tuple<object, string>> CreateValuesToShowList()
    {
      var values = new List<Tuple<object, string>>();
      values.Add(Tuple.Create((object)Flags, "Flags"));
      values.Add(Tuple.Create((object)AutoOffTimeout, "AutoOffTimeout"));
      values.Add(Tuple.Create((object)TimeOfNextCalibrationDaysFrom2000, "TimeOfNextCalibrationDaysFrom2000"));
      values.Add(Tuple.Create((object)TimeOfLastCalibrationDaysFrom2000, "TimeOfLastCalibrationDaysFrom2000"));
      values.Add(Tuple.Create((object)FlagsMeasureGlobal, "FlagsMeasureGlobal"));
      values.Add(Tuple.Create((object)AutoZeroRcont, "AutoZeroRcont"));
      values.Add(Tuple.Create((object)MemoryBank, "MemoryBank"));
      values.Add(Tuple.Create((object)MemoryCell, "MemoryCell"));
      values.Add(Tuple.Create((object)AutoZeroRx, "AutoZeroRx"));
      values.Add(Tuple.Create((object)RisoPair, "RisoPair"));
      foreach (var item in MacAddressLAN)
      {
        values.Add(Tuple.Create((object)item, "MacAddressLAN"));
      }
      foreach (var item in MacAddressWIFI)
      {
        values.Add(Tuple.Create((object)item, "MacAddressWIFI"));
      }
      foreach (var item in MacAddressUSB)
      {
        values.Add(Tuple.Create((object)item, "MacAddressUSB"));
      }
      values.Add(Tuple.Create((object)CountersContainer.NumberOfPowersUp, "NumberOfPowersUp"));
      values.Add(Tuple.Create((object)CountersContainer.NumberOfMeasuresRcd, "NumberOfMeasuresRcd"));
      values.Add(Tuple.Create((object)CountersContainer.NumberOfMeasuresRcont, "NumberOfMeasuresRcont"));
      values.Add(Tuple.Create((object)CountersContainer.NumberOfMeasuresRe, "NumberOfMeasuresRe"));
      values.Add(Tuple.Create((object)CountersContainer.NumberOfMeasuresRiso, "NumberOfMeasuresRiso"));
      values.Add(Tuple.Create((object)CountersContainer.NumberOfMeasuresZlnZlpe, "NumberOfMeasuresZlnZlpe"));
      values.Add(Tuple.Create((object)CountersContainer.NumberOfMeasuresZlpeRcd, "NumberOfMeasuresZlpeRcd"));
      return values;
    }

    public override List<Tuple<object, string>> ValuesToShow => CreateValuesToShowList();
  }
}
