/*
 * Defines sixteen named error flags, one for each bit from 0 through 15 of an unsigned 32-bit
 * value. It also exposes two ready-made lists of them: one that leaves out the five mains-voltage
 * flags and one that holds all sixteen.
 */
using System.Collections.Generic;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86
{
    /// <summary>
    /// Each shift is used only once here. A new flag belongs at 1u &lt;&lt; 16, since reusing a
    /// taken shift would make two names share one bit.
    /// </summary>
    public static class ErrorFlags
    {
        public static readonly ErrorFlag DefaultCoeff = new(1u << 0, nameof(DefaultCoeff));
        public static readonly ErrorFlag Calibration = new(1u << 1, nameof(Calibration));
        public static readonly ErrorFlag Spi = new(1u << 2, nameof(Spi));
        public static readonly ErrorFlag I2c = new(1u << 3, nameof(I2c));
        public static readonly ErrorFlag Charging = new(1u << 4, nameof(Charging));
        public static readonly ErrorFlag Memory = new(1u << 5, nameof(Memory));
        public static readonly ErrorFlag Crc = new(1u << 6, nameof(Crc));
        public static readonly ErrorFlag Uart = new(1u << 7, nameof(Uart));
        public static readonly ErrorFlag InitTest = new(1u << 8, nameof(InitTest));
        /// <summary>
        /// Bits 9 to 13 are the voltage flags, and FakeList omits exactly these five.
        /// </summary>
        public static readonly ErrorFlag VoltLNTooHigh = new(1u << 9, nameof(VoltLNTooHigh));
        public static readonly ErrorFlag VoltNPeTooHigh = new(1u << 10, nameof(VoltNPeTooHigh));
        public static readonly ErrorFlag VoltBadFreq = new(1u << 11, nameof(VoltBadFreq));
        public static readonly ErrorFlag VoltSupply = new(1u << 12, nameof(VoltSupply));
        public static readonly ErrorFlag VoltLNInv = new(1u << 13, nameof(VoltLNInv));
        public static readonly ErrorFlag Relay = new(1u << 14, nameof(Relay));
        public static readonly ErrorFlag ProgramIndex = new(1u << 15, nameof(ProgramIndex));

        /// <summary>
        /// Each access builds a new list, so a caller can modify the result without affecting later
        /// reads. It holds eleven flags: every one except VoltLNTooHigh, VoltNPeTooHigh,
        /// VoltBadFreq, VoltSupply and VoltLNInv.
        /// </summary>
        public static List<ErrorFlag> FakeList =>
        [
            DefaultCoeff,
            Calibration,
            Spi,
            I2c,
            Charging,
            Memory,
            Crc,
            Uart,
            InitTest,
            Relay,
            ProgramIndex
        ];

        /// <summary>
        /// Also rebuilt on each access and holds all sixteen flags. The five voltage flags are
        /// moved after ProgramIndex, so from index 9 on the list position no longer matches the bit
        /// position.
        /// </summary>
        public static List<ErrorFlag> ListAll =>
        [
            DefaultCoeff,
            Calibration,
            Spi,
            I2c,
            Charging,
            Memory,
            Crc,
            Uart,
            InitTest,
            Relay,
            ProgramIndex,
            VoltLNTooHigh,
            VoltNPeTooHigh,
            VoltBadFreq,
            VoltSupply,
            VoltLNInv,
        ];
    }
}
