/*
 * Holds a keys bitmask and an AcuVoltage value; each Keys property tests one bit of KeysFlags,
 * from bit 0 for KeysLeft up to bit 8 for KeysPower.
 */
using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Emc
{
    public class Mpi506EmcAdditionalResults
    {
        public UInt16 KeysFlags { get; set; }
        public float AcuVoltage { get; set; }
        /// <summary>
        /// For example KeysFlags 0x0005 sets bits 0 and 2, so KeysLeft and KeysEnter are true and
        /// every other key property is false.
        /// </summary>
        public bool KeysLeft => (KeysFlags & 1) > 0;
        public bool KeysDown => (KeysFlags & 2) > 0;
        public bool KeysEnter => (KeysFlags & 4) > 0;
        public bool KeysRight => (KeysFlags & 8) > 0;
        public bool KeysUp => (KeysFlags & 16) > 0;
        public bool KeysEsc => (KeysFlags & 32) > 0;
        public bool KeysStart => (KeysFlags & 64) > 0;
        public bool KeysSetSel => (KeysFlags & 128) > 0;
        public bool KeysPower => (KeysFlags & 256) > 0;
    }
}
