/*
 * Holds the HID device path chosen for a HID controller. The property grid offers the paths of the
 * currently attached HID devices through HidIdentityPathConverter, and SetDefault picks the first
 * one found.
 */
using System.ComponentModel;
using JetBrains.Annotations;
using Telbetor.ComponentModel;
using Telbetor.Data;
using Telbetor.IO.HidCommunication;
using Telbetor.Security;


namespace Telbetor.Devices;

[RefreshProperties(RefreshProperties.All)]
public class HidControllerSettings : DeviceControllerSettings
{
    private string m_HidIdentityPath = string.Empty;


    [GlobalizedProperty("C_HidIdentityPath", "C_HidIdentityPathDesc", "C_CategoryDevices")]
    [TypeConverter(typeof(HidIdentityPathConverter))]
    [RefreshProperties(RefreshProperties.All)]
    public string HidIdentityPath
    {
        get => m_HidIdentityPath;

        set => m_HidIdentityPath = value;
    }

    /// <summary>
    /// With no device attached the path becomes empty, which HidController.ValidateSettings reports
    /// as no HID selected.
    /// </summary>
    public override void SetDefault()
    {
        var foundDevices = Hid.GetDevices();
        if (foundDevices.Length == 0)
        {
            m_HidIdentityPath = string.Empty;
        }
        else
        {
            m_HidIdentityPath = foundDevices[0].Key;
        }
    }
}
