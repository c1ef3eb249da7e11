using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.IO.SerialCommunication;
using Telbetor.Security;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR;

/// <summary>
/// Timeouts dedicated to devices of PAT9xR family and its accessories.
/// </summary>
public static class PAT9XRCommunicationTimeouts
{
    /// <summary>
    /// Task timeout relative to measure board data read and write operations.
    /// </summary>
    public static uint PAT9XRMBCommunicationTimeout => 1000;

    /// <summary>
    /// Task timeout relative to measure board device upgrade.
    /// </summary>
    public static uint PAT9XRMBUpgradeTimeout => 2500;

    /// <summary>
    /// Inter frame delay before PAT9XR device write access.
    /// </summary>
    public static int PAT9XRMBInterFrameSeparation => 50;

    /// <summary>
    /// Inter frame delay before PAT9XR charger usb board write access.
    /// </summary>
    public static int PAT9XRCUInterFrameSeparation => 50;

    /// <summary>
    /// Inter frame delay before PAT9XR charger clamp board write access.
    /// </summary>
    public static int PAT9XRCCInterFrameSeparation => 50;

    /// <summary>
    /// Task timeout relative to obtaining charger usb board status.
    /// </summary>
    public static uint PAT9XRCUICommunicationTimeout => 250;
}
