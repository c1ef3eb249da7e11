/*
 * Manual capacity decade controller. SetCapacity shows the operator the requested capacitance,
 * scaled to an SI prefix, and remembers it so that asking again for the same value shows nothing.
 * ResetCapacityOnStart and DischargeObject overwrite the remembered value, so the next SetCapacity
 * with an ordinary positive capacitance prompts again. Securing the device discharges the object.
 */
using Telbetor.ComponentModel;
using Telbetor.SF;
using Telbetor.Utilities;
using Action = System.Action;
using System.Globalization;

namespace Telbetor.Devices.Specialized.CapacityDecade.Manual;

[ComponentDataStoragePlace("Manual")]
[ComponentDescription("CID_ManualCapacityDecadeController")]
[DeviceControllerOpenAccessTimeAttribute(DeviceControllerOpenAccessTime.AfterConnecting)]
public class ManualCapacityDecadeController : ManualDeviceController<ManualSimpleControllerSettings>, ICapacityDecadeFunctionality, ISecureDevice
{
    /// <summary>
    /// Remembers the last capacitance shown. The negative start value keeps the first positive
    /// request from being skipped as a repeat.
    /// </summary>
    double m_ActuallCapacity = -double.MaxValue;

    public static string ConvertCapacityToString(double capacity)
    {
        double inputValue = capacity;
        double multiplier = double.NaN;
        UnitPrefixEnum siPrefix = UnitPrefixEnum.pico;

        // Rows are tried until the first upper bound that holds. Example: 4.7e-8 fails ≤1e-9,
        // matches ≤1e-6, picks nano, and prints 47 with the nano prefix and the farad unit in
        // brackets. Zero and negative values land in the pico row. Values above 1.99 match
        // nothing, and First throws InvalidOperationException.
        new Dictionary<Func<double, bool>, Action>()
        {
            {
                x=>x<= 1e-9,
                ()=>
                {
                    siPrefix = UnitPrefixEnum.pico;
                    multiplier = 1e-12;
                }
            },
            {
                x=>x<= 1e-6,
                ()=>
                {
                    siPrefix = UnitPrefixEnum.nano;
                    multiplier = 1e-9;
                }
            },
            {
                x=>x<= 1e-3,
                ()=>
                {
                    siPrefix = UnitPrefixEnum.micro;
                    multiplier = 1e-6;
                }
            },
            {
                x=>x<= 1e-0,
                ()=>
                {
                    siPrefix = UnitPrefixEnum.mili;
                    multiplier = 1e-3;
                }
            },
            {
                x=>x<= 1.99,
                ()=>
                {
                    siPrefix = UnitPrefixEnum.none;
                    multiplier = 1e0;
                }
            },
        }.First(sw => sw.Key.Invoke(inputValue)).Value.Invoke();


        string result = (inputValue / multiplier).ToString("G10", CultureInfo.InvariantCulture)
                        + " [" + new UnitsPrefixMetric(siPrefix).Prefix + Units.Farad + "]";
        return result;
    }
    public override bool ApplySettings()
    {
        return true;
    }

    public void ResetCapacityOnStart()
    {
        m_ActuallCapacity = -1;
    }

    /// <summary>
    /// The comparison is exact double equality, so only an identical value is skipped. Umax is not
    /// read, and neither ref argument is written.
    /// </summary>
    public void SetCapacity(ref double capacity, ref double Umax)
    {
        if (capacity == m_ActuallCapacity)
            return;

        ShowInfo(Properties.Resources.M_SetCapacity + " " + ConvertCapacityToString(capacity));
        m_ActuallCapacity = capacity;
    }

    public void DischargeObject()
    {
        ShowInfo(Properties.Resources.M_DischargObject);
        // double.MaxValue is above the formatter's 1.99 limit and so cannot be matched by a
        // capacitance that the formatter accepts. After a discharge, any valid capacitance is
        // shown again.
        m_ActuallCapacity = double.MaxValue;
    }

    public void SecureDevice()
    {
        DischargeObject();
    }
}
