/*
 * Extends the shared MIC2510 parameter table with the entries only this model has.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Interfaces;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MIC.MIC2510.MIC2510;

/// <summary>
///     MIC2510
/// </summary>
[ComponentDataStoragePlace(nameof(MIC2510SerialController))]
[ComponentDescription("CID_MIC2510SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Short)]
public class MIC2510SerialController : MIC2510PatternSerialController
{
    /// <summary>
    /// The base constructor has already added offsets 16 to 124, so these entries fill 0 to 12 and
    /// 128 to 144. Together they give one run of 4-byte slots from 0 through 144, and none of these
    /// names repeats a base name.
    /// </summary>
    public MIC2510SerialController()
    {
        DeviceParameterMemoryLocation.Add("A_VOLT_0_DC", 0);
        DeviceParameterMemoryLocation.Add("B_VOLT_0_DC", 4);
        DeviceParameterMemoryLocation.Add("A_VOLT_1_DC", 8);
        DeviceParameterMemoryLocation.Add("B_VOLT_1_DC", 12);
        DeviceParameterMemoryLocation.Add("A_RCON_HI", 128);
        DeviceParameterMemoryLocation.Add("B_RCON_HI", 132);
        DeviceParameterMemoryLocation.Add("A_RCON_LO", 136);
        DeviceParameterMemoryLocation.Add("B_RCON_LO", 140);
        DeviceParameterMemoryLocation.Add("Dummy.a", 144);
    }
}
