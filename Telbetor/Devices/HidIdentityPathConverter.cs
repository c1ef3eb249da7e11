/*
 * Supplies the property grid with the paths of the HID devices attached right now, taken as the
 * Key of each entry Hid.GetDevices returns, in that order.
 */
using Telbetor.IO.HidCommunication;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Telbetor.Devices;

public class HidIdentityPathConverter : TypeConverter
{
    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
        return true;
    }

    /// <summary>
    /// Exclusive, so only a listed path can be picked, not typed in.
    /// </summary>
    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
        return true;
    }

    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
        var foundDevices = Hid.GetDevices();

        var paths = new List<string>();

        foreach (var foundDevice in foundDevices)
        {
            paths.Add(foundDevice.Key);
        }

        return new StandardValuesCollection(paths.ToArray());
    }
}
