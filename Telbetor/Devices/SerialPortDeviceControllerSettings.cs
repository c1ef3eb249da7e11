using System.ComponentModel;
using System.Linq;
using Telbetor.ComponentModel;

namespace Telbetor.Devices;

/// <summary>
/// Settings of a controller that reaches its device through one serial port.
/// </summary>
[RefreshProperties(RefreshProperties.All)]
public class SerialPortDeviceControllerSettings : DeviceControllerSettings
{
    private string m_PortName = string.Empty;

    [GlobalizedProperty("C_PortName", "C_PortNameDesc", "C_CategoryDevices")]
    [TypeConverter(typeof(SerialPortNameConverter))]
    [RefreshProperties(RefreshProperties.All)]
    public string PortName
    {
        get => m_PortName;
        set => m_PortName = value ?? string.Empty;
    }

    /// <summary>
    /// Picks the first port found, or an empty name when the machine has none, which
    /// ValidateSettings then reports as no selection.
    /// </summary>
    public override void SetDefault()
    {
        m_PortName = SerialPortHelpers.GetPortNames().FirstOrDefault() ?? string.Empty;
    }
}

/// <summary>
/// Makes the property grid show a closed drop-down of the serial ports found when the list is opened.
/// </summary>
public class SerialPortNameConverter : StringConverter
{
    public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => true;

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) => true;

    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) =>
        new StandardValuesCollection(SerialPortHelpers.GetPortNames());
}
