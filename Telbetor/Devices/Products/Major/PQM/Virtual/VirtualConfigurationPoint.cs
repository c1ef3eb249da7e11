/*
 * Keeps one measurement-point configuration for the virtual device. It is built with defaults on
 * the first read unless one was set before, and SetConfigurationPoint can replace it at any time.
 * The getter hands back the stored object itself.
 */
using Telbetor.Devices.Products.Communication.PQM.Containers;
using Telbetor.Devices.Products.Communication.PQM.Enums;
using System;
namespace Telbetor.Devices.Products.Major.PQM.Virtual;

public class VirtualConfigurationPoint
{
    private ConfigurationPoint _configurationPoint;

    public ConfigurationPoint GetConfigurationPoint(byte pointNumber)
    {
        // pointNumber is only used here. Once a point is stored, later calls return it whatever
        // number they pass.
        if (_configurationPoint == null)
        {
            _configurationPoint = new ConfigurationPoint
            {
                PointNumber = pointNumber,
                PointName = GetPointNameByteArray("POINT1"),
                Voltage = 230f,
                Frequency = FrequencyTypeEnum._50Hz,
                MainsType = Mains.SinglePhase,
                ClampsTypeI1 = ClampsTypeEnum.C4,
                ClampsTypeI2 = ClampsTypeEnum.C4,
                ClampsTypeI3 = ClampsTypeEnum.C4,
                ClampsTypeIN = ClampsTypeEnum.C4,
                VoltageNPe = true,
                HarmonicCount = HarmonicCountEnum.Count50
            };
        }

        return _configurationPoint;
    }
    
    public void SetConfigurationPoint(ConfigurationPoint configurationPoint)
    {
        _configurationPoint = configurationPoint;
    }
    
    private static byte[] GetPointNameByteArray(string text)
    {
        var result = System.Text.Encoding.ASCII.GetBytes(text);
        // Pads with zero bytes to a fixed 32 bytes: "POINT1" becomes 6 ASCII bytes followed by 26
        // zeros. Longer text is cut at 32 bytes.
        Array.Resize(ref result, 32);
        return result;
    }
}
