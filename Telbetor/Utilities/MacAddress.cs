/*
 * Wraps a MAC address held as a string and converts it to and from a ulong whose low 48 bits are
 * the six address bytes.
 */
using System;
using System.Linq;

namespace Telbetor.Utilities;

public struct MacAddress
{
    public MacAddress(string address)
    {
        _address = address;
    }

    public MacAddress(ulong address)
    {
        _address = MacToString(address);
    }

    public override string ToString()
    {
        return _address;
    }

    public ulong ToUlong()
    {
        return MacToUlong(_address);
    }

    public bool IsValid()
    {
        // A default struct has a null address and is invalid; a string that is not hex makes
        // Convert.ToUInt64 throw instead of returning false.
        return !string.IsNullOrEmpty(_address) && MacToUlong(_address) != 0;
    }

    private static string MacToString(ulong macAddress)
    {
        // On a little-endian machine the reversed bytes come most significant first, and
        // Substring(6) drops the top two "XX:" groups, so 0x0000AABBCCDDEEFF becomes
        // "AA:BB:CC:DD:EE:FF".
        return string.Join(":", BitConverter.GetBytes(macAddress).AsEnumerable().Reverse()
            .Select(b => b.ToString("X2"))).Substring(6);
    }

    private static ulong MacToUlong(string macAddress)
    {
        return Convert.ToUInt64(macAddress.Replace(":", ""), 16);
    }

    private string _address;
}
