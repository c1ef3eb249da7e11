using System;

namespace Telbetor.Devices.Products.Major.MIC.MIC2501;

public partial class MIC2501
{
    /// <summary>
    /// As on the MIC5001 (same MIC2501 pattern), these upgrade steps throw NotSupportedException.
    /// </summary>
    public void UpgradeEraseMemoryEnterCalibrationMode() => throw new NotSupportedException();
    public void UpgradeSendPage(ushort pageNumber, byte[] quarterPage) => throw new NotSupportedException();
    public void UpgradeSendCrcAndComplete(ushort crc) => throw new NotSupportedException();
    public bool CheckBootloaderMode() => throw new NotSupportedException();
    public string ObtainDeviceType() => throw new NotSupportedException();
    public string GetUpgradeInstruction() => throw new NotSupportedException();
}
