/*
 * Decodes a 638-byte charging diagnostic frame into typed fields: status and error bits, battery
 * and supply voltages with their raw counts, temperature, and three float histories. The frame is
 * copied into a MemoryStream and read strictly in sequence, so the order of reads in the
 * constructor defines the byte layout. ChargingFlag constants and the text properties turn the
 * Flags and Error bit fields into readable names.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

    /// <summary>
    /// Suppresses the StyleCop underscore rule for the upper-case constant names below.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Reviewed.")]
    public class DebugCharging
    {
        /// <summary>
        /// Flag bits and error bits reuse the values 0x01 and 0x02; they are told apart only by
        /// being tested against Flags or against Error.
        /// </summary>
        public static readonly ChargingFlag CHARGING_FLAG_ACU_DISCONNECTED = new ChargingFlag(0x01ul);
        public static readonly ChargingFlag CHARGING_FLAG_SUPPLY_CONNECTED = new ChargingFlag(0x02ul);

        public static readonly ChargingFlag ERROR_CHARGING_BATTERY_DEAD = new ChargingFlag(0x0001ul);
        public static readonly ChargingFlag ERROR_CHARGING_TEMPERATURE_TOO_LOW = new ChargingFlag(0x0002ul);
        public static readonly ChargingFlag ERROR_CHARGING_TEMPERATURE_TOO_HIGH = new ChargingFlag(0x0004ul);

        /// <summary>
        /// 638 = 6 header bytes + 22 for the three readings with their 2-byte raw values + 8 for
        /// the two diffs + 240 + 240 for the two 60-float arrays + 2 counter bytes + 120 for the
        /// 30-float array.
        /// </summary>
        public const int Size = 638;

        /// <summary>
        /// Each access builds a new list, so a caller can change the result without touching the
        /// shared constants.
        /// </summary>
        public static List<ChargingFlag> ChargingErrors => new List<ChargingFlag>()
            {
                ERROR_CHARGING_BATTERY_DEAD,
                ERROR_CHARGING_TEMPERATURE_TOO_LOW,
                ERROR_CHARGING_TEMPERATURE_TOO_HIGH
            };

        public static List<ChargingFlag> ChargingFlags => new List<ChargingFlag>()
            {
                CHARGING_FLAG_ACU_DISCONNECTED,
                CHARGING_FLAG_SUPPLY_CONNECTED
            };

        public DebugCharging(byte[] frame)
        {
            // A frame of any other length throws ArgumentOutOfRangeException, and DebugStatus
            // passes this exception on when its frame is too short.
            if (frame.Length != Size)
            {
                throw new ArgumentOutOfRangeException();
            }

            var memory = new MemoryStream();
            var reader = new BinaryReader(memory);
            new BinaryWriter(memory).Write(frame);
            memory.Position = 0;

            // These array lengths set how many floats are read below, so changing any of them
            // changes the expected Size.
            this.VoltChargingMaximals = new float[60];
            this.VoltChargingLast = new float[60];
            this.TemperaturesMinutesMinimal = new float[30];

            this.StateNumeric = reader.ReadByte();
            this.Flags = reader.ReadByte();
            // In the frame, BatteryStateNumeric sits between Flags and Error, though the
            // properties are declared in a different order.
            this.BatteryStateNumeric = reader.ReadUInt16();
            this.Error = reader.ReadUInt16();
            this.AcuVoltageLowest = reader.ReadSingle();
            this.AcuVoltage = reader.ReadSingle();
            this.AcuVoltageBit = reader.ReadInt16();
            this.SupplyVoltage = reader.ReadSingle();
            this.SupplyVoltageBit = reader.ReadInt16();
            this.Temperature = reader.ReadSingle();
            this.TemperatureBit = reader.ReadInt16();

            this.VoltChargingDiff = reader.ReadSingle();
            this.TemperatureDiff = reader.ReadSingle();

            for (var i = 0; i < this.VoltChargingMaximals.Length; i++)
            {
                this.VoltChargingMaximals[i] = reader.ReadSingle();
            }

            for (var i = 0; i < this.VoltChargingLast.Length; i++)
            {
                this.VoltChargingLast[i] = reader.ReadSingle();
            }

            // The two counter bytes lie between the second 60-float array and the 30-float array,
            // so their place in this read sequence matters.
            this.VoltChargingCounter = reader.ReadByte();

            this.TemperaturesMinutesMinimalCounter = reader.ReadByte();

            for (var i = 0; i < this.TemperaturesMinutesMinimal.Length; i++)
            {
                this.TemperaturesMinutesMinimal[i] = reader.ReadSingle();
            }
        }

        public byte StateNumeric { get; private set; }

        /// <summary>
        /// The cast does no range check; a byte not defined in StateCharging passes through as an
        /// unnamed enum value.
        /// </summary>
        public StateCharging State => (StateCharging)this.StateNumeric;

        public byte Flags { get; private set; }

        /// <summary>
        /// Each set bit adds its name with a space on either side; for Flags = 0x03 both names
        /// appear separated by two spaces, and for 0 the result is an empty string.
        /// </summary>
        public string FlagsText => string.Empty
            + (((this.Flags & CHARGING_FLAG_ACU_DISCONNECTED) != 0) ? " CHARGING_FLAG_ACU_DISCONNECTED " : string.Empty)
            + (((this.Flags & CHARGING_FLAG_SUPPLY_CONNECTED) != 0) ? " CHARGING_FLAG_SUPPLY_CONNECTED " : string.Empty);

        public ushort Error { get; private set; }

        /// <summary>
        /// Bits other than 0x0001, 0x0002 and 0x0004 are ignored here, so an Error of 0x0008 yields
        /// an empty string.
        /// </summary>
        public string ErrorText => string.Empty
            + (((this.Error & ERROR_CHARGING_BATTERY_DEAD) != 0) ? " ERROR_CHARGING_BATTERY_DEAD " : string.Empty)
            + (((this.Error & ERROR_CHARGING_TEMPERATURE_TOO_LOW) != 0) ? " ERROR_CHARGING_TEMPERATURE_TOO_LOW " : string.Empty)
            + (((this.Error & ERROR_CHARGING_TEMPERATURE_TOO_HIGH) != 0) ? " ERROR_CHARGING_TEMPERATURE_TOO_HIGH " : string.Empty);

        public float AcuVoltageLowest { get; private set; }

        public ushort BatteryStateNumeric { get; private set; }

        /// <summary>
        /// Same unchecked cast as State, applied to the 16-bit field.
        /// </summary>
        public BatteryStatePat86 BatteryState => (BatteryStatePat86)this.BatteryStateNumeric;

        public float AcuVoltage { get; private set; }

        public short AcuVoltageBit { get; private set; }

        public float SupplyVoltage { get; private set; }

        public short SupplyVoltageBit { get; private set; }

        public float Temperature { get; private set; }

        public short TemperatureBit { get; private set; }

        public float VoltChargingDiff { get; private set; }

        public float TemperatureDiff { get; private set; }

        public float[] VoltChargingMaximals { get; private set; }

        public float[] VoltChargingLast { get; private set; }

        public byte VoltChargingCounter { get; private set; }

        public float[] TemperaturesMinutesMinimal { get; private set; }

        public byte TemperaturesMinutesMinimalCounter { get; private set; }
    }
}
