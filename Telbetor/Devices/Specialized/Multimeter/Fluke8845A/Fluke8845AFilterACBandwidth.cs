/*
 * AC filter choices whose numeric value equals the frequency in each Description, e.g. Medium_20Hz
 * is 20 with text "20Hz".
 */
using System;
using System.ComponentModel;

namespace Telbetor.Devices.Specialized.Multimeter.Fluke8845A
{
    [Flags]
    internal enum Fluke8845AFilterACBandwidth
    {
        [Description("3Hz")]Slow_3Hz = 3,
        [Description("20Hz")] Medium_20Hz = 20,
        [Description("200Hz")] Fast_200Hz = 200
    }
}
