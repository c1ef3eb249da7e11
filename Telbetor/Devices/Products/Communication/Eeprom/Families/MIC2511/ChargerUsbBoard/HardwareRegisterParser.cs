/*
 * Splits a raw hardware register value into named bit fields and formats them for display. One of
 * the public Parse overloads must run first. It stores the description, address, value bytes and
 * per-field lists in instance fields, and ToContainerString later reads them. The generic Parse
 * turns the value and each mask into bytes through a type table, builds a hex string, and rejects
 * masks that are all zero or that overlap. ToContainerString masks the value with each field,
 * shifts the result down to the mask's lowest set bit, then applies the LSB weight and offset
 * before adding the field's name and unit.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;

public class HardwareRegisterParser
{
    /// <summary>
    /// Each public overload passes its arguments to the generic Parse with a mask list of the same
    /// type as the value. It then returns this, so a call can chain straight into
    /// ToContainerString.
    /// </summary>
    public HardwareRegisterParser Parse(string inRegisterDescriptionString, string inRegisterAddressString, byte inRegisterValue,
        List<string> inPositionMaskNameStringList, List<byte> inPositionMaskList,
        List<float> inLsbValueList, List<float> inOffsetValueList, List<string> inPositionUnitStringList)
    {
        Parse<byte>(inRegisterDescriptionString, inRegisterAddressString, inRegisterValue, inPositionMaskNameStringList, inPositionMaskList,
            inLsbValueList, inOffsetValueList, inPositionUnitStringList);
        return this;
    }

    public HardwareRegisterParser Parse(string inRegisterDescriptionString, string inRegisterAddressString, ushort inRegisterValue,
        List<string> inPositionMaskNameStringList, List<ushort> inPositionMaskList,
        List<float> inLsbValueList, List<float> inOffsetValueList, List<string> inPositionUnitStringList)
    {
        Parse<ushort>(inRegisterDescriptionString, inRegisterAddressString, inRegisterValue, inPositionMaskNameStringList, inPositionMaskList,
            inLsbValueList, inOffsetValueList, inPositionUnitStringList);
        return this;
    }

    public HardwareRegisterParser Parse(string inRegisterDescriptionString, string inRegisterAddressString, ulong inRegisterValue,
        List<string> inPositionMaskNameStringList, List<ulong> inPositionMaskList,
        List<float> inLsbValueList, List<float> inOffsetValueList, List<string> inPositionUnitStringList)
    {
        Parse<ulong>(inRegisterDescriptionString, inRegisterAddressString, inRegisterValue, inPositionMaskNameStringList, inPositionMaskList,
            inLsbValueList, inOffsetValueList, inPositionUnitStringList);
        return this;
    }

    public HardwareRegisterParser Parse(string inRegisterDescriptionString, string inRegisterAddressString, uint inRegisterValue,
        List<string> inPositionMaskNameStringList, List<uint> inPositionMaskList,
        List<float> inLsbValueList, List<float> inOffsetValueList, List<string> inPositionUnitStringList)
    {
        Parse<uint>(inRegisterDescriptionString, inRegisterAddressString, inRegisterValue, inPositionMaskNameStringList, inPositionMaskList,
            inLsbValueList, inOffsetValueList, inPositionUnitStringList);
        return this;
    }

    /// <summary>
    /// The entry reads "description (address)", and the value starts with the bracketed hex string.
    /// If no field lists were kept, the value holds only that hex string. Example with byte 0xB4,
    /// mask 0x30, LSB 0.5, NaN offset and unit V: 0xB4 AND 0x30 is 0x30, the lowest mask bit is 4,
    /// and shifting gives 3. 3 × 0.5 + 0 prints as "(name:1.50 V) ".
    /// </summary>
    public ServiceCountersContainer ToContainerString()
    {
        var containerEntry = $"{registerDescriptionString} ({registerAddressString})";
        var containerValue = $"[{registerValueToDisplayInHexString}]  ";

        if (positionMaskNameStringList != null)
        {
            // Bit index n of a BitArray built from bytes is bit n%8 of byte n/8, so lower indexes
            // hold less significant bits of the value bytes.
            var valueByteBitArray = new BitArray(registerValueLittleEndianByteArray);
            // The scratch buffer is reused for every field, and CopyTo rewrites all of it each
            // time because the result has exactly registerSizeInB × 8 bits.
            var tempByteArray = new byte[registerSizeInB];
            for (byte i = 0; i < positionMaskNameStringList.Count; i++)
            {
                containerValue += $"({positionMaskNameStringList[i]}:";

                // A fresh mask BitArray is needed per field because And changes the instance it is
                // called on.
                var maskByteBitArray = new BitArray(positionMaskValueByteArray[i]);
                // The position comes from the mask before the And. If the field's value bits were
                // all zero, the ANDed result would have no set bit, and the search would throw.
                var lsbPosition = GetFirstLsbBitPositionFromMask(maskByteBitArray);

                var bitArrayOperationResult = maskByteBitArray.And(valueByteBitArray);
                bitArrayOperationResult = bitArrayOperationResult.And(valueByteBitArray);
                // The shift moves the field down to bit 0, so its bytes read as a plain integer.
                BitArrayRightShift(bitArrayOperationResult, lsbPosition);
                bitArrayOperationResult.CopyTo(tempByteArray, 0);

                var offsetValue = 0f;
                // A NaN offset means the field has no offset, and 0 is added instead.
                if (!float.IsNaN(offsetValueList[i]))
                {
                    offsetValue = offsetValueList[i];
                }

                // A NaN LSB weight means the raw integer plus offset is printed with default
                // formatting, for example "3". Any other weight multiplies the integer and prints
                // two decimals using the current culture's separator.
                if (!float.IsNaN(lsbBitValueList[i]))
                {
                    containerValue += (ConvertByteArrayToValue(tempByteArray) * lsbBitValueList[i] + offsetValue).ToString("0.00");
                }
                else
                {
                    containerValue += (ConvertByteArrayToValue(tempByteArray) + offsetValue).ToString();
                }

                // The unit is added after a space only when it is non-empty.
                if (positionUnitStringList[i].Length > 0)
                {
                    containerValue += $" {positionUnitStringList[i]}";
                }

                containerValue += ") ";
            }
        }

        return new ServiceCountersContainer(containerEntry, containerValue);
    }

    /// <summary>
    /// Shifts a copy of the mask right until bit 0 is set, and the number of shifts is the index of
    /// the lowest set bit. For example, 0x30 gives 4. An all-zero mask shifts until the count
    /// reaches the bit length, then throws.
    /// </summary>
    private static byte GetFirstLsbBitPositionFromMask(BitArray bInArray)
    {
        byte lsbPosition = 0;
        var valueByteBitArray = new BitArray(bInArray);
        var bitLength = (byte)bInArray.Count;

        while ((valueByteBitArray[0] == false) && (lsbPosition < bitLength))
        {
            BitArrayRightShift(valueByteBitArray, 1);
            lsbPosition++;
        }

        if (lsbPosition < bitLength)
        {
            return lsbPosition;
        }

        throw new ArgumentException("Binary mask cannot be empty.");
    }

    /// <summary>
    /// Copies the bytes into an 8-byte buffer so ToUInt64 works for every register size. On a
    /// little-endian host, shorter inputs read as zero-extended values.
    /// </summary>
    private static ulong ConvertByteArrayToValue(byte[] bInArray)
    {
        var tempByteArray = new byte[sizeof(ulong)];
        bInArray.CopyTo(tempByteArray, 0);
        return BitConverter.ToUInt64(tempByteArray, 0);
    }

    /// <summary>
    /// Moves each bit from index ix + n down to ix and clears the top n bits. A shift of 0 leaves
    /// the array unchanged, and a shift of n ≥ Count clears it.
    /// </summary>
    private static void BitArrayRightShift(BitArray bArrToShift, byte bPositions)
    {
        if (bPositions >= bArrToShift.Count)
        {
            bArrToShift.SetAll(false);
            return;
        }

        if (bPositions > 0)
        {
            var bitArrLenToShift = bArrToShift.Count - bPositions;
            var tempBitArray = new BitArray(bArrToShift);
            bArrToShift.SetAll(false);

            for (byte ix = 0; ix < bitArrLenToShift; ix++)
            {
                // Bits are read from the snapshot, because the array being written was cleared by
                // SetAll.
                bArrToShift[ix] = tempBitArray[bPositions + ix];
            }
        }
    }

    /// <summary>
    /// Maps each supported value type to its byte size and a converter from the boxed value to
    /// bytes. Only these four types are listed, so any other type makes Parse throw. A new
    /// dictionary is built on every call.
    /// </summary>
    private static Dictionary<System.Type, (byte, Func<object, byte[]>)> AllowedHardwareRegistersTypeDictionary()
    {
        return new Dictionary<Type, (byte, Func<object, byte[]>)>
        {
            { typeof(byte), (sizeof(byte), x => { return new[] { (byte)x }; }) },
            { typeof(ushort), (sizeof(ushort), x => BitConverter.GetBytes((ushort)x)) },
            { typeof(uint), (sizeof(uint), x => BitConverter.GetBytes((uint)x)) },
            { typeof(ulong), (sizeof(ulong), x => BitConverter.GetBytes((ulong)x)) },
        };
    }

    private string registerDescriptionString;
    private string registerAddressString;
    /// <summary>
    /// "0x" followed by two uppercase hex digits per byte, in registerValueBigEndianByteArray
    /// order.
    /// </summary>
    private string registerValueToDisplayInHexString;
    /// <summary>
    /// Register width in bytes, which is 1, 2, 4 or 8.
    /// </summary>
    private byte registerSizeInB;
    /// <summary>
    /// Value bytes in the order BitConverter.GetBytes returns them. For byte, this is a one-element
    /// array.
    /// </summary>
    private byte[] registerValueLittleEndianByteArray;
    /// <summary>
    /// The same bytes in reverse order, used only to build the hex string.
    /// </summary>
    private byte[] registerValueBigEndianByteArray;

    private List<string> positionMaskNameStringList;
    private List<float> lsbBitValueList;
    private List<float> offsetValueList;
    /// <summary>
    /// One byte array per mask, each as long as the value bytes. Index i lines up with the name,
    /// LSB, offset and unit lists.
    /// </summary>
    private List<byte[]> positionMaskValueByteArray;
    private List<string> positionUnitStringList;

    /// <summary>
    /// Fills every instance field used by ToContainerString. Field decoding is enabled only when
    /// all five lists are non-null and the name, mask, LSB and offset lists have equal counts.
    /// Otherwise, the field lists are cleared and only the hex value is shown.
    /// </summary>
    private void Parse<hardwareRegisterType>(string inRegisterDescriptionString, string inRegisterAddressString,
        hardwareRegisterType inRegisterValue,
        List<string> inPositionMaskNameStringList, List<hardwareRegisterType> inPositionMaskList,
        List<float> inLsbValueList, List<float> inOffsetValueList, List<string> inPositionUnitStringList) where hardwareRegisterType : struct
    {
        // GetType on the boxed struct returns the exact runtime type, which is the lookup key.
        if (AllowedHardwareRegistersTypeDictionary().TryGetValue(inRegisterValue.GetType(), out var registerData))
        {
            registerSizeInB = registerData.Item1;
            registerValueLittleEndianByteArray = registerData.Item2.Invoke(inRegisterValue);

            registerDescriptionString = inRegisterDescriptionString;
            registerAddressString = inRegisterAddressString;
            positionMaskNameStringList = inPositionMaskNameStringList;
            lsbBitValueList = inLsbValueList;
            offsetValueList = inOffsetValueList;
            positionUnitStringList = inPositionUnitStringList;

            // Stack.ToArray returns items in pop order, which reverses the bytes. On a
            // little-endian host, ushort 0x1234 gives {0x34,0x12}, which becomes {0x12,0x34} and
            // then "0x1234".
            var stackModeByteArray = new Stack<byte>();
            foreach (var valueByte in registerValueLittleEndianByteArray)
            {
                stackModeByteArray.Push(valueByte);
            }

            registerValueBigEndianByteArray = stackModeByteArray.ToArray();

            registerValueToDisplayInHexString = "0x";
            foreach (var valueByte in registerValueBigEndianByteArray)
            {
                registerValueToDisplayInHexString += valueByte.ToString("X2");
            }

            // If any of the five lists is null, execution falls through to the clearing block
            // below.
            if ((inPositionMaskNameStringList != null) && (inPositionMaskList != null) && (inLsbValueList != null) && (inOffsetValueList != null) && (inPositionUnitStringList != null))
            {
                if ((inPositionMaskNameStringList.Count == inPositionMaskList.Count) && (inPositionMaskList.Count == inLsbValueList.Count) && (inLsbValueList.Count == inOffsetValueList.Count))
                {
                    positionMaskValueByteArray = new List<byte[]>();
                    foreach (var posMaskValue in inPositionMaskList)
                    {
                        var posMaskValueLittleEndianByteArray = registerData.Item2.Invoke(posMaskValue);
                        positionMaskValueByteArray.Add(posMaskValueLittleEndianByteArray);
                        // Mask bytes are never negative, so the sum is zero only when every byte
                        // is zero. The largest sum, 8 × 255, fits in a short.
                        short posMaskSum = 0;
                        foreach (var posMaskValueByte in posMaskValueLittleEndianByteArray)
                        {
                            posMaskSum += posMaskValueByte;
                        }

                        if (posMaskSum == 0)
                        {
                            throw new ArgumentException($"Register: {inRegisterDescriptionString}. Bitmask cannot be null.");
                        }
                    }

                    // For each byte position, checkingSummary ORs together the bits of earlier
                    // masks, so any bit shared with a later mask throws and names that later mask.
                    // Example: masks 0x30 then 0x10 give 0x30 & 0x10 = 0x10, which throws for the
                    // second mask.
                    for (byte ix = 0; ix < registerSizeInB; ix++)
                    {
                        byte checkingSummary = 0;
                        for (byte iy = 0; iy < positionMaskValueByteArray.Count; iy++)
                        {
                            var checkedValue = positionMaskValueByteArray[iy][ix];
                            if ((checkingSummary & checkedValue) > 0)
                            {
                                throw new ArgumentException("Bitmask overlapping in register " +
                                                            inRegisterDescriptionString +
                                                            ", mask " + inPositionMaskNameStringList[iy]);
                            }

                            checkingSummary |= checkedValue;
                        }
                    }

                    // Returning here keeps the validated field lists and skips the clearing below.
                    return;
                }
                else
                {
                    throw new ArgumentException("Lists count not equal (inPositionMaskNameStringList == " +
                                                $"{inPositionMaskNameStringList.Count}, inPositionMaskList == {inPositionMaskList.Count}, inLsbValueList == " +
                                                $"{inLsbValueList.Count})");
                }
            }

            // The lists were already stored earlier, so they must be set back to null here.
            // Otherwise ToContainerString would try to decode fields with no mask bytes.
            positionMaskNameStringList = null;
            positionMaskValueByteArray = null;
            lsbBitValueList = null;
            offsetValueList = null;
            positionUnitStringList = null;
        }
        else
        {
            throw new ArgumentException($"hardwareRegisterType {typeof(hardwareRegisterType)} not supported");
        }
    }
}
