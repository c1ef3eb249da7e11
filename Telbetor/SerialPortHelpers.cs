/*
 * Lists serial ports from either a remote gRPC backend or the local multi-platform layer, chosen
 * by the shared IsRemote flag, and labels each port with the device occupying it. IsRemote is read
 * on every call, so it must be set before listing ports to pick the backend. BusyPortsNames is a
 * shared map from device name to port name, which the description listing reverses to tag ports
 * that are in use.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Net;
using Telbetor.Hal.GrpcSerialPort;
using Telbetor.Hal.MultiPlatform;

public static class SerialPortHelpers
{
    public static string RemoteAddress { get; set; } = "127.0.0.1";

    public static bool IsRemote { get; set; }

    public static int RemoteConnectionInactivityTimeout { get; set; } = 600_000;

    /// <summary>
    /// Only IP literals pass this check, so a host name fails it.
    /// </summary>
    public static bool IsValidRemoteAddress(string remoteAddress) => IPAddress.TryParse(remoteAddress, out _);

    /// <summary>
    /// Keyed by device name, with the port name as the value.
    /// </summary>
    public static ConcurrentDictionary<string, string> BusyPortsNames = new();

    public static string GetBusyPortDeviceName(string portName)
    {
        // This is a reverse lookup by value. A port that is not in use yields the default pair,
        // whose Key is null. If several devices map to one port, the first one enumerated wins.
        return BusyPortsNames.FirstOrDefault(x => x.Value == portName).Key;
    }

    public static string[] GetPortNames()
    {
        if (IsRemote)
        {
            return GrpcSerialPortHal.GetPortNames();
        }

        return SerialPortMultiPlatform.GetPortNames();
    }

    public static void DisposeRemoteConnections()
    {
        if (IsRemote)
        {
            GrpcSerialPortHal.DisposeRemoteConnections();
        }
    }

    public static void DisposeMyRemoteConnection()
    {
        if (IsRemote)
        {
            // Any exception from remote disposal is caught and discarded, so callers never see it.
            try
            {
                GrpcSerialPortHal.DisposeMyRemoteConnection();
            }
            catch
            {

            }
        }
    }

    public static Dictionary<string, string> GetPortNamesWithDescription()
    {
        if (IsRemote)
        {
            return GrpcSerialPortHal.GetPortNamesWithDescription();
        }

        return SerialPortMultiPlatform.GetPortNamesWithDescription();
    }

    public static Dictionary<string, string>
        GetPortNamesWithDescriptionAndDeviceName()
    {
        var portNamesWithDescription = GetPortNamesWithDescriptionSorted();

        var result = new Dictionary<string, string>();

        foreach (var item in portNamesWithDescription)
        {
            var deviceName =
                GetBusyPortDeviceName(item.Key) != null
                    ? "<" + GetBusyPortDeviceName(item.Key) + ">"
                    : string.Empty;

            // Ports that are not in use still get a trailing space, e.g. "USB Serial " versus "USB
            // Serial <Scale>".
            result[item.Key] = item.Value.TrimEnd() + " " + deviceName;
        }

        return result;
    }

    /// <summary>
    /// Shorter names sort first, so COM2 precedes COM10; names of equal length then sort by name.
    /// </summary>
    public static Dictionary<string, string> GetPortNamesWithDescriptionSorted() =>
        GetPortNamesWithDescription()
        .OrderBy(y => y.Key.Length)
        .ThenBy(z => z.Key)
        .ToDictionary(x => x.Key, x => x.Value);

    public static string[] GetUniquePortNames()
    {
        var ports = GetPortNames();

        var repeatedPorts = ports
            .GroupBy(x => x)
            .Where(g => g.Count() > 1)
            .Select(y => y.Key)
            .ToList();

        if (repeatedPorts.Count > 0)
        {
            _ = string.Format(Telbetor.Properties.Resources.E_DuplicatedSerialPort, string.Join(", ", repeatedPorts));
        }

        // Repeated names collapse to a single entry each.
        return ports.Distinct().ToArray();
    }
}
