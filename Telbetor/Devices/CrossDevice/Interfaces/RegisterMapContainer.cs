/*
 * One register row for display and editing. Browsable(false) hides the raw numeric values so a
 * property grid shows only the text forms. The address is shown as "0x" plus two hex digits, and
 * values as four hex digits or "null" when absent. Only RegisterValue can be changed after
 * construction, directly or through RegisterValueText.
 */
using System;
using System.ComponentModel;

namespace Telbetor.Devices.CrossDevice.Interfaces;

public class RegisterMapContainer
{
    public RegisterMapContainer(byte address, string registerName, ushort? defaultRegisterValue, ushort? registerValue, string descrption = null)
    {
        Address = address;
        RegisterName = registerName;
        DefaultRegisterValue = defaultRegisterValue;
        RegisterValue = registerValue;
        Descrption = descrption;
    }

    [Browsable(false)] public byte Address { get; private set; }

    public string AddressText => $"0x{Address:X2}";

    public string RegisterName { get; private set; }

    [Browsable(false)] public ushort? DefaultRegisterValue { get; private set; }

    public string DefaultRegisterValueText => DefaultRegisterValue.HasValue ? $"0x{DefaultRegisterValue:X4}" : "null";

    [Browsable(false)] public ushort? RegisterValue { get; set; }

    public string RegisterValueText
    {
        get => RegisterValue.HasValue ? $"0x{RegisterValue:X4}" : "null";
        // Exactly "null" (case-sensitive) clears the value. Any other text is parsed as hex by
        // Convert.ToUInt16, which accepts an optional 0x prefix: "0x1A2B" gives 6699. Non-hex text
        // throws FormatException, values above FFFF throw OverflowException, and a null string
        // throws NullReferenceException at Equals.
        set
        {
            if (value.Equals("null"))
            {
                RegisterValue = null;
            }
            else
            {
                RegisterValue = Convert.ToUInt16(value, 16);
            }
        }
    }

    public string Descrption { get; private set; }
}
