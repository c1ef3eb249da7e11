/*
 * Holds one calibration coefficient (name, EEPROM address, value and type) and turns it into, or
 * builds it from, one semicolon-separated line of a coefficient file. The type is stored once, as
 * a text/size pair in TypeText, and TypeDeviceParameter translates that pair to and from
 * DeviceParameterValueType. EepromSeFileLineContain's getter writes the line's seven fields, and
 * its setter reads back the same field order by position.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Telbetor.Devices.Eeprom
{
    /// <summary>
    /// Класс описывает контейнер коэффицентов калибровки
    /// </summary>
    public class CoefficientContainer
    {
        /// <summary>
        /// Takes the type as a ready text/size pair; the text is not checked until
        /// TypeDeviceParameter is read.
        /// </summary>
        public CoefficientContainer(string name, UInt16 address, double value, Tuple<string, uint> type)
        {
            Name = name;
            Address = address;
            Value = value;
            TypeText = type;
        }

        /// <summary>
        /// Goes through the TypeDeviceParameter setter, which fills TypeText with the matching text
        /// and byte size, or throws ArgumentException for any other enum value.
        /// </summary>
        public CoefficientContainer(string name, UInt16 address, double value, DeviceParameterValueType type)
        {
            Name = name;
            Address = address;
            Value = value;
            TypeDeviceParameter = type;
        }

        /// <summary>
        /// Parses the whole object through the EepromSeFileLineContain setter; a malformed line
        /// throws from here.
        /// </summary>
        public CoefficientContainer(string line)
        {
            EepromSeFileLineContain = line;
        }

        public string Name { get; private set; }

        public UInt16 Address { get; private set; }

        public double Value { get; private set; }

        public Tuple<string, uint> TypeText { get; private set; }

        /// <summary>
        /// Derived entirely from TypeText.Item1, so it throws ArgumentException whenever the stored
        /// text is not one of the six known names, for example a type read from a file with a
        /// misspelling.
        /// </summary>
        public DeviceParameterValueType TypeDeviceParameter
        {
            get
            {
                switch (TypeText.Item1)
                {
                    case "BYTE": return DeviceParameterValueType.Byte;
                    case "WORD": return DeviceParameterValueType.UInt16;
                    case "SMALLINT": return DeviceParameterValueType.Int16;
                    case "DWORD": return DeviceParameterValueType.UInt32;
                    case "INTEGER": return DeviceParameterValueType.Int32;
                    case "SINGLE": return DeviceParameterValueType.Single;
                    default: throw new ArgumentException("Incorrect value type in file:" + TypeText.Item1);
                }
            }
            // Each enum value maps to its file name and size in bytes, e.g. UInt16 gives ("WORD",
            // 2).
            set
            {
                switch (value)
                {
                    case DeviceParameterValueType.Byte: TypeText = new Tuple<string, uint>("BYTE", 1); break;
                    case DeviceParameterValueType.UInt16: TypeText = new Tuple<string, uint>("WORD", 2); break;
                    case DeviceParameterValueType.Int16: TypeText = new Tuple<string, uint>("SMALLINT", 2); break;
                    case DeviceParameterValueType.UInt32: TypeText = new Tuple<string, uint>("DWORD", 4); break;
                    case DeviceParameterValueType.Int32: TypeText = new Tuple<string, uint>("INTEGER", 4); break;
                    case DeviceParameterValueType.Single: TypeText = new Tuple<string, uint>("SINGLE", 4); break;
                    default: throw new ArgumentException("Incorrect device type:" + value.ToString());
                }
            }
        }

        /// <summary>
        /// The field order is name, type, size, address, page, group, value, each followed by
        /// ";\t", and the value ends with a newline.
        /// </summary>
        public string EepromSeFileLineContain
        {
            get
            {
                // Uses the current culture's decimal separator but forces "NaN", so a NaN value is
                // written in the form the setter's invariant-culture parse can read back.
                var numberInfo = (NumberFormatInfo)NumberFormatInfo.CurrentInfo.Clone();
                numberInfo.NaNSymbol = "NaN";
                const string separator = ";\t";

                string description = Name + separator;
                string type = TypeText.Item1 + separator;
                string size = TypeText.Item2.ToString() + separator;
                // The address is written as four lowercase hex digits after a '$', e.g. 16 becomes
                // "$0010".
                string address = $"${Address:x4}" + separator;
                // Page and group are written as fixed text, and the setter skips both fields when
                // reading.
                const string pageOfWrite = "7" + separator;
                const string groupe = "E" + separator;
                string value = Value.ToString(numberInfo) + Environment.NewLine;
                return description + type + size + address + pageOfWrite + groupe + value;
            }
            set
            {
                // Удаляем все пробелы
                string lineIgnoreSpaces = new string(value.Where(c => !Char.IsWhiteSpace(c)).ToArray());
                // Because all whitespace is removed first, the tabs and the trailing newline
                // vanish, but so do any spaces inside the name. A line with fewer than seven
                // fields throws IndexOutOfRangeException.
                string[] elements = lineIgnoreSpaces.Split(';');

                //Первым Элементом в строке должно быть описание параметра
                Name = elements[0];

                // The size is taken as written and is not checked against the type name.
                if (!uint.TryParse(elements[2], out var size)) { throw new FormatException(); }
                TypeText = new Tuple<string, uint>(elements[1], size);

                // The '$' is dropped and the rest is read as hex, so "$0010" gives address 16.
                if (!(ushort.TryParse(elements[3].Replace("$", string.Empty), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var address)))
                {
                    throw new FormatException();
                }
                Address = address;

                // Commas become points before the invariant parse, so a value written as "1,5"
                // under a comma-decimal culture reads back as 1.5.
                if (!double.TryParse(elements[6].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var parsedValue))
                {
                    throw new FormatException();
                }
                Value = parsedValue;
            }
        }
    }
}
