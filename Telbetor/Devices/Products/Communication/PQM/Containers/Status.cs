/*
 * Decodes a device status record from a 52-byte little-endian buffer into nullable fields, or
 * creates an empty record with null fields and an empty serial number. The buffer constructor
 * reads in wire order: two single-byte fields, scaled counters, a supply value, a packed status
 * word, temperature, a packed GSM word, a six-byte ASCII serial number, two timestamps, a time
 * counter and a fixed-point position.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Telbetor.Devices.Products.Communication.PQM.Enums;

namespace Telbetor.Devices.Products.Communication.PQM.Containers;

public class Status
{
    public Status()
    {
        StateNumeric = null;
        Point = null;
        FreeMemory = null;
        Events = null;
        PowerVoltage = null;
        Power = null;
        Charger = null;
        Heater = null;
        GpsTimesync = null;
        PllOutofsync = null;
        Mode = null;
        GpsPosition = null;
        TimeValid = null;
        GpsSignal = null;
        Unused1 = null;
        Temperature = null;
        GsmState = null;
        GsmCmeError = null;
        SerialNumber = String.Empty;
        RegistrationBegin = null;
        RegistrationEnd = null;
        Time = null;
        PositionLongitiude = null;
        PositionLatitude = null;
    }

    public Status(byte[] buffer)
    {
        #region READ

        var ms = new MemoryStream();
        var reader = new BinaryReader(ms);
        var binaryWriter = new BinaryWriter(ms);
        binaryWriter.Write(buffer);
        ms.Position = 0;

        this.StateNumeric = reader.ReadByte();
        this.Point = reader.ReadByte();
        // The raw count is in tenths: 1234 becomes 123.4.
        this.FreeMemory = reader.ReadUInt16() * 0.1;
        this.Events = reader.ReadUInt32();
        var electric = reader.ReadSingle();
        // A negative value is stored scaled: -250000 becomes 2.5; zero and positive values pass
        // through unchanged.
        if (electric < 0)
        {
            electric = Math.Abs(electric)/100000f;
        }
        this.PowerVoltage = electric;
                
        // Bit layout: bit 0 Power, bits 1-2 Charger (0 to 3), bit 3 Heater, bit 4 GpsTimesync, bit
        // 5 PllOutofsync, bits 6-8 Mode (0 to 7), bit 9 GpsPosition, bit 10 TimeValid, bits 11-13
        // GpsSignal, bits 14-15 Unused1. For example 0x0241 sets Power and GpsPosition true and
        // Mode to 1.
        var statusBits = reader.ReadUInt16();
        this.Power = (statusBits & 0x0001) == 0x0001;
        this.Charger = (byte)((statusBits >> 1) & 0x0003);
        this.Heater = ((statusBits >> 3) & 0x0001) == 0x0001;
        this.GpsTimesync = ((statusBits >> 4) & 0x0001) == 0x0001;
        this.PllOutofsync = ((statusBits >> 5) & 0x0001) == 0x0001;
        this.Mode = (byte)((statusBits >> 6) & 0x0007);
        this.GpsPosition = ((statusBits >> 9) & 0x0001) == 0x0001;
        this.TimeValid = ((statusBits >> 10) & 0x0001) == 0x0001;
        this.GpsSignal = (byte) ((statusBits >> 11) & 0x0007);
        // After a 14-bit shift a 16-bit word has only two bits left, so Unused1 ranges from 0 to
        // 3.
        this.Unused1 = (byte)((statusBits >> 14) & 0x01FF);

        this.Temperature = reader.ReadSingle();
                
        var gsmStatus = reader.ReadUInt16();                
        // The low six bits give GsmState, 0 to 63; bits 6 to 9 and 13 to 15 are not read.
        this.GsmState = (ushort) (gsmStatus & 0x3F);
        // Bits 10-12 hold the CME error, 0 to 7.
        this.GsmCmeError = (ushort) ((gsmStatus & 0x1C00)>>10);
                
                
        // Encoding.ASCII turns any byte above 0x7F into '?'.
        this.SerialNumber = Encoding.ASCII.GetString(reader.ReadBytes(6));
        var year = reader.ReadUInt16();
        var month = reader.ReadByte();
        var day = reader.ReadByte();
        var hour = reader.ReadByte();
        var minute = reader.ReadByte();
        var sec = reader.ReadByte();

        // All seven timestamp bytes set to their maximum mark an absent timestamp and give null;
        // any other combination must form a valid date, or the DateTime constructor throws
        // ArgumentOutOfRangeException, for example with month 0.
        if (year == ushort.MaxValue && month == byte.MaxValue && day == byte.MaxValue && hour == byte.MaxValue && minute == byte.MaxValue && sec == byte.MaxValue)
        {
            this.RegistrationBegin = null;
        }
        else
        {
            this.RegistrationBegin = new DateTime(year, month, day, hour, minute, sec);
        }

        year = reader.ReadUInt16();
        month = reader.ReadByte();
        day = reader.ReadByte();
        hour = reader.ReadByte();
        minute = reader.ReadByte();
        sec = reader.ReadByte();

        if (year == ushort.MaxValue && month == byte.MaxValue && day == byte.MaxValue && hour == byte.MaxValue && minute == byte.MaxValue && sec == byte.MaxValue)
        {
            this.RegistrationEnd = null;
        }
        else
        {
            this.RegistrationEnd = new DateTime(year, month, day, hour, minute, sec);
        }       
                            
        var timeTmp =  reader.ReadUInt32();
        // 0xFFFFFFFF marks no time and gives null; any other value is widened to ulong.
        this.Time = timeTmp == uint.MaxValue ? new ulong?() : timeTmp;
            
        // Coordinates are signed fixed-point with seven decimal places: 123456789 becomes
        // 12.3456789.
        this.PositionLongitiude = reader.ReadInt32() * 0.0000001;
        this.PositionLatitude = reader.ReadInt32() * 0.0000001;
        #endregion
    }

    #region PROPERTIES
    public byte? StateNumeric { get; set; }

    /// <summary>
    /// Every byte value satisfies at least the last predicate and each action does the same cast,
    /// so a non-null StateNumeric maps straight to its StateEnum value (12 gives (StateEnum)12) and
    /// the Error default is overwritten. When StateNumeric is null every lifted comparison is
    /// false, so First finds no match and throws InvalidOperationException.
    /// </summary>
    public StateEnum State
    {
        get
        {
            var state = StateEnum.Error;

            new Dictionary<Func<byte?, bool>, Action>
            {
                {
                    x => x < 3, () => { state = (StateEnum) StateNumeric.Value; }
                },
                {
                    x => x < 10, () => { state = (StateEnum) StateNumeric.Value; }
                },
                {
                    x => x < 11, () => { state = (StateEnum) StateNumeric.Value; }
                },
                {
                    x => x < 15, () => { state = (StateEnum) StateNumeric.Value; }
                },
                {
                    x => x < 16, () => { state = (StateEnum) StateNumeric.Value; }
                },
                {
                    x => x < 100, () => { state = (StateEnum) StateNumeric.Value; }
                },
                {
                    x => x <= 255, () => { state = (StateEnum) StateNumeric.Value; }
                },
            }.First(sw => sw.Key(this.StateNumeric)).Value();

            return state;
        }
    }

    public byte? Point { get; set; }
    
    public double? FreeMemory { get; set; }
    
    public uint? Events { get; set; }
    
    public float? PowerVoltage { get; set; }
    
    public ushort? Other1 { get; set; }
    
    public bool? Power { get; set; }
    
    public byte? Charger { get; set; }
    
    public bool? Heater { get; set; }
    
    public bool? GpsTimesync { get; set; }
    
    public bool? PllOutofsync { get; set; }
    
    public byte? Mode { get; set; }
    
    public bool? GpsPosition { get; set; }
    
    public bool? TimeValid { get; set; }
    
    public byte? GpsSignal { get; set; }
    
    public byte? Unused1 { get; set; }
    
    public float? Temperature { get; set; }
    
    public ushort? GsmState { get; set; }
    
    public ushort? GsmCmeError { get; set; }
    
    public string SerialNumber { get; set; }

    public DateTime? RegistrationBegin { get; set; }

    public DateTime? RegistrationEnd { get; set; }
    
    public ulong? Time { get; set; }
    
    public double? PositionLongitiude { get; set; }
    
    public double? PositionLatitude { get; set; }
    #endregion
}
