/*
 * Names the two device states, Cooling and Heating. Cooling is 0, so it is also the default value.
 */
using NationalInstruments.VisaNS;
using Telbetor.ComponentModel;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.Enums;
using Telbetor.SF;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Imaging;

namespace Telbetor.Devices.Specialized.InfraredCalibrator.Fluke418X
{
    public enum Fluke418XDeviceStatusEnum { Cooling = 0, Heating = 1 }
}
