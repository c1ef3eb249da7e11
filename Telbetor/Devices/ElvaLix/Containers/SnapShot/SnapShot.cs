/*
 * Turns raw snapshot bytes into readable results. ParseFlags and ParseStructData return text
 * lines. ParseData takes a list of field definitions, gives each field an offset, and calls that
 * field's own parse function to build name, offset and value entries. Subclasses implement
 * ParseResultFrame and GetSnapShotStructureDefinition, which return entries and field definitions
 * of the same types ParseData uses. GetEnumNames can supply the name list for ParseFlags. None of
 * the helpers keep any state between calls.
 */
using System;
using System.Collections.Generic;

namespace Telbetor.Devices.ElvaLix.Containers.SnapShot;

/// <summary>
/// Abstract base class whose static members can be used without creating a subclass.
/// </summary>
public abstract class SnapShot
{
    /// <summary>
    /// Each named bit gives exactly one line, so the result has min(names, bits) entries. For
    /// example, byte 0x05 with names a, b and c gives "a is set", "b is unset" and "c is set".
    /// </summary>
    public static List<string> ParseFlags(byte[] flagBytes, string[] flagNames)
    {
        var result = new List<string>();

        // Bits are read least significant first in each byte; bits with no name are skipped.
        var maxFlags = flagBytes.Length * 8;

        for (int i = 0; i < maxFlags; i++)
        {
            // Bit i lives in byte i / 8 at position i % 8, so bit 9 is position 1 of the second
            // byte.
            var byteIndex = i / 8;
            var bitIndex = i % 8;

            var isSet = (flagBytes[byteIndex] & (1 << bitIndex)) != 0;

            if (isSet && i < flagNames.Length)
                result.Add($"{flagNames[i]} is set");
            else if (!isSet && i < flagNames.Length)
                result.Add($"{flagNames[i]} is unset");
        }

        return result;
    }

    /// <summary>
    /// Fields are packed back to back in definition order and read with platform byte order.
    /// </summary>
    public static List<string> ParseStructData(byte[] bytes, List<SnapShotStructsData> definitions)
    {
        var result = new List<string>();
        // The offset moves forward only after a field has been read, so each exception message
        // reports where the failing field starts.
        int offset = 0;

        foreach (var def in definitions)
        {
            var name = def.Name;
            var type = def.Type;

            // Any field that fails to read throws, so no partial list is ever returned.
            switch (type)
            {
                case IdVarEnum.ID_VAR_FLOAT:
                    if (offset + 4 <= bytes.Length)
                    {
                        float value = BitConverter.ToSingle(bytes, offset);
                        result.Add($"{name} = {value}");
                        offset += 4;
                    }
                    else
                    {
                        throw new Exception($"Not enough bytes to read FLOAT type at {name} (offset={offset})");
                    }

                    break;

                case IdVarEnum.ID_VAR_UINT16:
                    if (offset + 2 <= bytes.Length)
                    {
                        ushort value = BitConverter.ToUInt16(bytes, offset);
                        result.Add($"{name} = {value}");
                        offset += 2;
                    }
                    else
                    {
                        throw new Exception($"Not enough bytes to read UINT16 type at {name} (offset={offset})");
                    }

                    break;

                case IdVarEnum.ID_VAR_UINT8:
                    if (offset + 1 <= bytes.Length)
                    {
                        byte value = bytes[offset];
                        result.Add($"{name} = {value}");
                        offset += 1;
                    }
                    else
                    {
                        throw new Exception($"Not enough bytes to read UINT8 type at {name} (offset={offset})");
                    }

                    break;

                // Only float, 16-bit unsigned and 8-bit unsigned fields are supported here.
                default:
                    throw new Exception($"Unsupported type: {type} for field '{name}' (offset={offset})");
            }
        }

        return result;
    }

    public abstract List<SnapShotDataEntry> ParseResultFrame(byte[] resultFrame);

    public abstract List<SnapShotFieldDefinitionHelper> GetSnapShotStructureDefinition(
        SnapShotStructureVersionsEnum structVersion);

    /// <summary>
    /// Names come back in Enum.GetValues order, which is sorted by underlying value. When they are
    /// passed to ParseFlags, bit i maps to the i-th value in that order, not to its numeric value.
    /// </summary>
    public static string[] GetEnumNames<T>() where T : System.Enum
    {
        var names = new List<string>();

        foreach (var value in System.Enum.GetValues(typeof(T)))
        {
            names.Add(System.Enum.GetName(typeof(T), value));
        }

        return names.ToArray();
    }

    /// <summary>
    /// Offsets are cumulative sizes in definition order, for example sizes 4, 2 and 1 give offsets
    /// 0, 4 and 6.
    /// </summary>
    public static List<SnapShotDataEntry> ParseData(List<SnapShotFieldDefinitionHelper> snapShotStructure,
        byte[] resultFrame, int expectedResultsCount)
    {
        // The first pass only assigns offsets, so the declared sizes must match the device layout.
        // A wrong size shifts every later field.
        int offset = 0;
        var snapShotStructureFilled = new List<SnapShotFieldDefinition>();

        foreach (var snapShotDefinition in snapShotStructure)
        {
            snapShotStructureFilled.Add(new SnapShotFieldDefinition
            {
                Name = snapShotDefinition.Name,
                Offset = offset,
                ParseFunc = snapShotDefinition.ParseFunc
            });

            offset += snapShotDefinition.Size;
        }

        var result = new List<SnapShotDataEntry>();

        // The second pass parses fields in definition order and adds one entry per field.
        foreach (var field in snapShotStructureFilled)
        {
            // Only checks that the field's first byte exists; a shorter tail is left to ParseFunc
            // to reject.
            if (resultFrame.Length < field.Offset + 1)
            {
                throw new ArgumentException("Array is too short for filed: " + field.Name);
            }
            
            // The parse function gets the whole frame plus the field's start offset, not a slice
            // of the frame.
            var value = field.ParseFunc(resultFrame, field.Offset);

            result.Add(new SnapShotDataEntry
            {
                Offset = field.Offset,
                Name = field.Name,
                Value = value
            });
        }

        // Guards against a structure definition whose field count differs from what the caller
        // expects.
        if (result.Count != expectedResultsCount)
        {
            throw new ArgumentException("Expected number of results: " + expectedResultsCount + ", received: " +
                                        result.Count);
        }

        return result;
    }
}
