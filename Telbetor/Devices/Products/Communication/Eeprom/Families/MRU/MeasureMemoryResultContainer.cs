/*
 * Decodes one 262-byte measurement record read from device memory into flags and values, and
 * formats them as display strings. The constructor does all the parsing; null or any other length
 * gives an empty record with Empty type, zero bytes and NaN floats. Each text property first
 * checks MeasureType and returns an empty string for types it does not apply to. It then picks a
 * number format by magnitude band and caps large values with a leading '>'. MainResultText
 * dispatches to ReText, RContText or ResistivityText by type.
 */
using System;
using System.IO;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.Enums;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU
{
    public class MeasureMemoryResultContainer
    {
        public MeasureMemoryResultContainer(byte[] memoryArray)
        {
            // Only exactly 262 bytes are parsed, and the fields read take at most 39 of them (4
            // flag bytes, 2 single bytes, 8 floats, an optional Ld byte); the rest is ignored.
            if (memoryArray != null && (memoryArray.Length == 262))
            {
                // The array is written into a memory stream, which is then rewound so that the
                // reader starts at offset 0; BinaryReader decodes multibyte values little-endian.
                var memoryStream = new MemoryStream();
                var bw = new BinaryWriter(memoryStream);
                var br = new BinaryReader(memoryStream);
                bw.Write(memoryArray);
                memoryStream.Position = 0;
                // Bit map of the flag word: bit 0 AC voltage, 1 noise, 2 limit, bits 8–14
                // measurement type, 15 feet units, 16 60 Hz, 17 autozero, 18 Ld byte present.
                // Example: 0x00040305 sets VoltAc and Limit, type 0x300 and the Ld flag.
                var firstFlash = br.ReadUInt32();
                VoltAc = ((firstFlash & (1 << 0)) != 0);
                Noise = ((firstFlash & (1 << 1)) != 0);
                Limit = ((firstFlash & (1 << 2)) != 0);
                // The type is the masked bits 8–14 left in place, not shifted down; if bit 31 is
                // set or those bits are all zero, 0x80000000 is used instead. For example,
                // 0x00000200 gives 0x200, and 0x80000200 gives 0x80000000.
                MeasureType = (MemoryMeasureTypesEnum)(((firstFlash & 0x80000000) != 0) || ((firstFlash & 0x00007f00) == 0) ? 0x80000000 : firstFlash & 0x00007f00);
                ResistivityResultInFeet = ((firstFlash & (1 << 15)) != 0);
                Result60Hz = ((firstFlash & (1 << 16)) != 0);
                ResultRContAutozero = ((firstFlash & (1 << 17)) != 0);
                NominalVoltage = br.ReadByte();
                ResisitivityLength = br.ReadByte();
                // Eight 4-byte floats follow from offset 6 in this fixed order; reordering these
                // reads would shift every later field.
                VoltageNosie = br.ReadSingle();
                CurrentLeak = br.ReadSingle();
                Re = br.ReadSingle();
                RCont = br.ReadSingle();
                Rh = br.ReadSingle();
                Rs = br.ReadSingle();
                Error = br.ReadSingle();
                Resistivity = br.ReadSingle();
                // The Ld byte at offset 38 is read only when bit 18 is set; otherwise Ld stays 0,
                // which LengthSchlumbergerText treats as absent.
                Ld = ((firstFlash & (1 << 18)) > 0) ? br.ReadByte() : (byte) 0;
            }
            else
            {
                // Fallback for null or wrongly sized input: with Empty type, every text property
                // below returns an empty string.
                VoltAc = false;
                Noise = false;
                Limit = false;
                MeasureType = MemoryMeasureTypesEnum.Empty;
                ResistivityResultInFeet = false;
                Result60Hz = false;
                ResultRContAutozero = false;
                NominalVoltage = 0;
                ResisitivityLength = 0;
                VoltageNosie = float.NaN;
                CurrentLeak = float.NaN;
                Re = float.NaN;
                RCont = float.NaN;
                Rh = float.NaN;
                Rs = float.NaN;
                Error = float.NaN;
                Resistivity = float.NaN;
                Ld = 0;
            }
        }
        /// <summary>
        /// The constructor is the only place that sets these properties, so a record does not
        /// change after it is built.
        /// </summary>
        public bool VoltAc { get; private set; }
        public bool Noise { get; private set; }
        public bool Limit { get; private set; }
        public MemoryMeasureTypesEnum MeasureType { get; private set; }
        public bool ResistivityResultInFeet { get; private set; }
        public bool Result60Hz { get; private set; }
        public bool ResultRContAutozero { get; private set; }
        public byte NominalVoltage { get; private set; }
        public byte ResisitivityLength { get; private set; }
        public float VoltageNosie { get; private set; }
        public float CurrentLeak { get; private set; }
        public float Re { get; private set; }
        public float RCont { get; private set; }
        public float Rh { get; private set; }
        public float Rs { get; private set; }
        public float Error { get; private set; }
        public float Resistivity { get; private set; }
        public byte Ld { get; private set; }

        #region GUI

        public string VoltageNoiseText
        {
            get
            {
                // Shown for every type except Empty and Re2xClamps. Values beyond ±100 get a '<'
                // or '>' prefix but are still printed unclamped, and '~' marks AC. Example: -150
                // with VoltAc gives '<~' followed by the formatted -150.
                if ((MeasureType != MemoryMeasureTypesEnum.Empty) &&
                    (MeasureType != MemoryMeasureTypesEnum.Re2xClamps))
                {
                    string result;
                    if (VoltageNosie < -100.0f)
                    {
                        result = "<";
                        result += VoltAc ? "~" : string.Empty;
                        result += new UnitsPrefixMetric(UnitPrefixEnum.kilo, VoltageNosie).TextValue(Units.Volt, "{0:0}");
                    }
                    else if (VoltageNosie > 100.0f)
                    {
                        result = ">";
                        result += VoltAc ? "~" : string.Empty;
                        result += new UnitsPrefixMetric(UnitPrefixEnum.kilo, VoltageNosie).TextValue(Units.Volt, "{0:0}");
                    }
                    else
                    {
                        result = VoltAc ? "~" : string.Empty;
                        result += new UnitsPrefixMetric(UnitPrefixEnum.kilo, VoltageNosie).TextValue(Units.Volt, "{0:0}");
                    }
                    return result;
                }
                return string.Empty;
            }
        }

        public string CurrentLeakText
        {
            get
            {
                // Only for the two clamp types. Below 0.1 it uses one optional decimal and below 1
                // an integer (both with mili); below 5 it uses two decimals with kilo; otherwise
                // the fixed 5 is shown, with '>' written in the format string. NaN fails every
                // comparison and ends in that capped branch.
                if ((MeasureType == MemoryMeasureTypesEnum.Re3pClamps) || (MeasureType == MemoryMeasureTypesEnum.Re2xClamps))
                {
                    if (CurrentLeak < 0.1)
                    {
                        return new UnitsPrefixMetric(UnitPrefixEnum.mili, CurrentLeak).TextValue(Units.Ampere, "{0:0.#}");
                    }
                    if (CurrentLeak < 1)
                    {
                        return new UnitsPrefixMetric(UnitPrefixEnum.mili, CurrentLeak).TextValue(Units.Ampere, "{0:0}");
                    }
                    if (CurrentLeak < 5)
                    {
                        return new UnitsPrefixMetric(UnitPrefixEnum.kilo, CurrentLeak).TextValue(Units.Ampere, "{0:0.##}");
                    }
                    return new UnitsPrefixMetric(UnitPrefixEnum.kilo, 5).TextValue(Units.Ampere, ">{0:0.##}");
                }
                return string.Empty;
            }
        }

        public string ReText
        {
            get
            {
                // Applies to every type except Rcont, Resistivity and Empty. Precision drops as Re
                // grows: 15.3 gets two optional decimals, 150 one, and 1500 and 5000 none. At 9999
                // or more, '>' and the fixed value 9999 are shown.
                if ((MeasureType != MemoryMeasureTypesEnum.Rcont) &&
                    (MeasureType != MemoryMeasureTypesEnum.Resistivity) &&
                    (MeasureType != MemoryMeasureTypesEnum.Empty))
                {
                    if (Re < 20)
                    {
                        return new UnitsPrefixMetric(UnitPrefixEnum.kilo, Re).TextValue(Units.Ohm, "{0:0.##}");
                    }
                    if (Re < 200)
                    {
                        return new UnitsPrefixMetric(UnitPrefixEnum.kilo, Re).TextValue(Units.Ohm, "{0:0.#}");
                    }
                    if (Re < 2000)
                    {
                        return new UnitsPrefixMetric(UnitPrefixEnum.kilo, Re).TextValue(Units.Ohm, "{0:0}");
                    }
                    if (Re < 9999)
                    {
                        return new UnitsPrefixMetric(UnitPrefixEnum.kilo, Re).TextValue(Units.Ohm, "{0:0}");
                    }
                    return ">" + new UnitsPrefixMetric(UnitPrefixEnum.kilo, 9999).TextValue(Units.Ohm, "{0:0}");
                }
                return string.Empty;
            }
        }

        public string RContText
        {
            get
            {
                // Same banding as ReText, with thresholds of 10, 100 and 1000 and a cap of 1999;
                // only for Rcont records.
                if (MeasureType == MemoryMeasureTypesEnum.Rcont)
                {
                    if (RCont < 10)
                    {
                        return new UnitsPrefixMetric(UnitPrefixEnum.kilo, RCont).TextValue(Units.Ohm, "{0:0.##}");
                    }
                    if (RCont < 100)
                    {
                        return new UnitsPrefixMetric(UnitPrefixEnum.kilo, RCont).TextValue(Units.Ohm, "{0:0.#}");
                    }
                    if (RCont < 1000)
                    {
                        return new UnitsPrefixMetric(UnitPrefixEnum.kilo, RCont).TextValue(Units.Ohm, "{0:0}");
                    }
                    if (RCont < 1999)
                    {
                        return new UnitsPrefixMetric(UnitPrefixEnum.kilo, RCont).TextValue(Units.Ohm, "{0:0}");
                    }
                    return ">" + new UnitsPrefixMetric(UnitPrefixEnum.kilo, 1999).TextValue(Units.Ohm, "{0:0}");
                }
                return string.Empty;
            }
        }

        public string RhText
        {
            get
            {
                if ((MeasureType == MemoryMeasureTypesEnum.Re3p) ||
                    (MeasureType == MemoryMeasureTypesEnum.Re3pClamps) ||
                    (MeasureType == MemoryMeasureTypesEnum.Re4p) ||
                    (MeasureType == MemoryMeasureTypesEnum.Resistivity))
                {
                    // Below 1000 the value is an integer with kilo; from 1000 to under 20000 it
                    // switches to mega with two, then one decimal; 20000 or more, or NaN, shows
                    // '>' and the fixed value 19900.
                    if (Rh < 1000)
                    {
                        return new UnitsPrefixMetric(UnitPrefixEnum.kilo, Rh).TextValue(Units.Ohm, "{0:0}");
                    }
                    if (Rh < 10000)
                    {
                        return new UnitsPrefixMetric(UnitPrefixEnum.mega, Rh).TextValue(Units.Ohm, "{0:0.##}");
                    }
                    if (Rh < 20000)
                    {
                        return new UnitsPrefixMetric(UnitPrefixEnum.mega, Rh).TextValue(Units.Ohm, "{0:0.#}");
                    }
                    return ">" + new UnitsPrefixMetric(UnitPrefixEnum.mega, 19900).TextValue(Units.Ohm, "{0:0.#}");
                }
                return string.Empty;
            }
        }

        public string RsText
        {
            get
            {
                if ((MeasureType == MemoryMeasureTypesEnum.Re3p) ||
                    (MeasureType == MemoryMeasureTypesEnum.Re3pClamps) ||
                    (MeasureType == MemoryMeasureTypesEnum.Re4p) ||
                    (MeasureType == MemoryMeasureTypesEnum.Resistivity))
                {
                    // Same types, bands and cap as RhText, applied to Rs.
                    if (Rs < 1000)
                    {
                        return new UnitsPrefixMetric(UnitPrefixEnum.kilo, Rs).TextValue(Units.Ohm, "{0:0}");
                    }
                    if (Rs < 10000)
                    {
                        return new UnitsPrefixMetric(UnitPrefixEnum.mega, Rs).TextValue(Units.Ohm, "{0:0.##}");
                    }
                    if (Rs < 20000)
                    {
                        return new UnitsPrefixMetric(UnitPrefixEnum.mega, Rs).TextValue(Units.Ohm, "{0:0.#}");
                    }
                    return ">" + new UnitsPrefixMetric(UnitPrefixEnum.mega, 19900).TextValue(Units.Ohm, "{0:0.#}");
                }
                return string.Empty;
            }
        }

        public string ErrorText
        {
            get
            {
                if ((MeasureType == MemoryMeasureTypesEnum.Re3p) ||
                    (MeasureType == MemoryMeasureTypesEnum.Re3pClamps) ||
                    (MeasureType == MemoryMeasureTypesEnum.Re4p) ||
                    (MeasureType == MemoryMeasureTypesEnum.Resistivity))
                {
                    // Below 100 the value is shown as a whole percent; 100 or more, or NaN, shows
                    // '>' with a fixed 100.
                    if (Error < 100.0f)
                    {
                        return new UnitsPrefixMetric(UnitPrefixEnum.kilo, Error).TextValue(Units.Percent, "{0:0}");
                    }
                    return ">" + new UnitsPrefixMetric(UnitPrefixEnum.kilo, 100).TextValue(Units.Percent, "{0:0}");
                }
                return string.Empty;
            }
        }

        public string MainResultText
        {
            get
            {
                // Any MeasureType not listed here, such as one decoded from unexpected type bits,
                // throws ArgumentOutOfRangeException rather than returning text.
                switch (MeasureType)
                {
                    case MemoryMeasureTypesEnum.Re2p:
                    case MemoryMeasureTypesEnum.Re3p:
                    case MemoryMeasureTypesEnum.Re4p:
                    case MemoryMeasureTypesEnum.Re3pClamps:
                    case MemoryMeasureTypesEnum.Re2xClamps:
                        return ReText;
                    case MemoryMeasureTypesEnum.Rcont:
                        return RContText;
                    case MemoryMeasureTypesEnum.Resistivity:
                        return ResistivityText;
                    case MemoryMeasureTypesEnum.Empty:
                        return string.Empty;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

            }
        }

        public string ResistivityText
        {
            get
            {
                // The unit is chosen from bit 15 of the flag word before the type check, but it is
                // used only for Resistivity records.
                var unitResit = ResistivityResultInFeet ? Units.Ohm_ft : Units.Ohm_m;
                if (MeasureType == MemoryMeasureTypesEnum.Resistivity)
                {
                    var result = string.Empty;

                    // The cap equals 2π·10000·ResisitivityLength (π/2, doubled twice), about 62832
                    // per unit of length. Example: a length of 10 gives about 628318.5, so a
                    // Resistivity of 700000 is replaced by the cap and printed in the last,
                    // no-decimal mega band. With a length of 0 the cap is 0, so any positive value
                    // shows '>' and 0.
                    var localresisitivity = Resistivity > ((((Math.PI * 2) / 4) * 2) * 2 * 10000 * ResisitivityLength) ? ((((Math.PI * 2) / 4) * 2) * 2 * 10000 * ResisitivityLength) : Resistivity;

                    // Compared against the original value, so '>' appears exactly when the clamp
                    // above replaced it.
                    if (Resistivity > ((((Math.PI * 2) / 4) * 2) * 2 * 10000 * ResisitivityLength))
                        result += ">";
                    // Bands at 10, 100 and 1000 use kilo with two, one and zero decimals; 10000
                    // and 100000 switch to mega with two, then one decimal; larger values get
                    // none.
                    if (localresisitivity < 10)
                    {
                        result += new UnitsPrefixMetric(UnitPrefixEnum.kilo, localresisitivity).TextValue(unitResit, "{0:0.##}");
                    }
                    else if (localresisitivity < 100)
                    {
                        result += new UnitsPrefixMetric(UnitPrefixEnum.kilo, localresisitivity).TextValue(unitResit, "{0:0.#}");
                    }
                    else if (localresisitivity < 1000)
                    {
                        result += new UnitsPrefixMetric(UnitPrefixEnum.kilo, localresisitivity).TextValue(unitResit, "{0:0}");
                    }
                    else if (localresisitivity < 10000)
                    {
                        result += new UnitsPrefixMetric(UnitPrefixEnum.mega, localresisitivity).TextValue(unitResit, "{0:0.##}");
                    }
                    else if (localresisitivity < 100000)
                    {
                        result += new UnitsPrefixMetric(UnitPrefixEnum.mega, localresisitivity).TextValue(unitResit, "{0:0.#}");
                    }
                    else
                    {
                        result += new UnitsPrefixMetric(UnitPrefixEnum.mega, localresisitivity).TextValue(unitResit, "{0:0}");
                    }
                    return result;
                }
                return string.Empty;
            }
        }

        public string NominalVoltageText
        {
            get
            {
                // Nominal voltage is shown for Re2p, Re3p, Re4p, Re3pClamps and Resistivity, but
                // not for Re2xClamps, Rcont or Empty.
                switch (MeasureType)
                {
                    case MemoryMeasureTypesEnum.Re2p:
                    case MemoryMeasureTypesEnum.Re3p:
                    case MemoryMeasureTypesEnum.Re4p:
                    case MemoryMeasureTypesEnum.Re3pClamps:
                    case MemoryMeasureTypesEnum.Resistivity:
                        return new UnitsPrefixMetric(UnitPrefixEnum.kilo, NominalVoltage).TextValue(Units.Volt, "{0:0}");
                    case MemoryMeasureTypesEnum.Re2xClamps:
                    case MemoryMeasureTypesEnum.Empty:
                    case MemoryMeasureTypesEnum.Rcont:
                    default:
                        return string.Empty;
                }
            }
        }

        public string FnText
        {
            get
            {
                switch (MeasureType)
                {
                    case MemoryMeasureTypesEnum.Re2p:
                    case MemoryMeasureTypesEnum.Re3p:
                    case MemoryMeasureTypesEnum.Re4p:
                    case MemoryMeasureTypesEnum.Re3pClamps:
                    case MemoryMeasureTypesEnum.Re2xClamps:
                    case MemoryMeasureTypesEnum.Resistivity:
                        // The mains frequency is not stored as a number: bit 16 of the flag word
                        // selects 60, otherwise 50.
                        var value = Result60Hz ? (byte) 60 : (byte) 50;
                        return new UnitsPrefixMetric(UnitPrefixEnum.kilo, value).TextValue(Units.Hz, "{0:0}");
                    case MemoryMeasureTypesEnum.Rcont:
                    case MemoryMeasureTypesEnum.Empty:
                    default:
                        return string.Empty;
                }
            }
        }

        public string LengthText
        {
            get
            {
                if (MeasureType == MemoryMeasureTypesEnum.Resistivity)
                {
                    // Bit 15 picks feet over metres for both length texts as well as for the
                    // resistivity unit.
                    if (ResistivityResultInFeet)
                    {
                        return new UnitsPrefixMetric(UnitPrefixEnum.kilo, ResisitivityLength).TextValue(Units.Feet, "{0:0}");
                    }
                    return new UnitsPrefixMetric(UnitPrefixEnum.kilo, ResisitivityLength).TextValue(Units.Metre, "{0:0}");
                }
                return string.Empty;
            }
        }

        public string LengthSchlumbergerText
        {
            get
            {
                // An Ld of zero, also the value when flag bit 18 was clear, hides this text even
                // for Resistivity records.
                if ((MeasureType == MemoryMeasureTypesEnum.Resistivity) && (Ld != 0))
                {
                    if (ResistivityResultInFeet)
                    {
                        return new UnitsPrefixMetric(UnitPrefixEnum.kilo, Ld).TextValue(Units.Feet, "{0:0}");
                    }
                    return new UnitsPrefixMetric(UnitPrefixEnum.kilo, Ld).TextValue(Units.Metre, "{0:0}");
                }
                return string.Empty;
            }
        }
        #endregion

    }
}
