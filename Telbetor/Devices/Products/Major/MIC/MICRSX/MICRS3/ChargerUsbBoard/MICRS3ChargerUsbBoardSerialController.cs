/*
 * Reuses the charger/USB board pattern controller without changes.
 */
using Telbetor.Devices.Products.Major.MIC.MICRSX.ChargerUsbBoard;

namespace Telbetor.Devices.Products.Major.MIC.MICRSX.MICRS3.ChargerUsbBoard;

public class MICRS3ChargerUsbBoardSerialController : MICRSXChargerUsbBoardPatternSerialController
{
}
