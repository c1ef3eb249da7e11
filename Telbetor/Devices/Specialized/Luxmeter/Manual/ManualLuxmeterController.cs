/*
 * Luxmeter controller with no hardware link. ApplySettings always reports success, and each light
 * intensity reading is typed in by the operator at a prompt.
 */
using System;
using Telbetor.ComponentModel;
using Telbetor.Enums;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.SF;


namespace Telbetor.Devices.Specialized.Luxmeter.Manual;

[ComponentDataStoragePlace(@"Luxmeter\Manual")]
[ComponentDescription("CID_ManualLuxmeterController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.FOR_EXCHANGE_SESSION)]
public class ManualLuxmeterController : ManualDeviceController<ManualSimpleControllerSettings>, ILuxmeterFunctionality
{
    public override bool ApplySettings()
    {
        return true;
    }
    

    public double GetLightIntensityValue()
    {
        var input = GetDouble(Resources.M_EnterMeasuredLightIntensityValue);

        // Any dialog result other than OK throws OperationCanceledException, so a dismissed prompt
        // never comes back as a reading.
        if(input.DialogResult == DialogResultCross.OK)
        {
            return input.DoubleValue;
        }
        else
            throw new OperationCanceledException();

    }

    
}
