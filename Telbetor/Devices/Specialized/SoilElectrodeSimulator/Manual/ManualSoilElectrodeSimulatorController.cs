/*
 * Manual soil electrode simulator controller that drives no hardware. Each call shows the operator
 * a message saying which resistance to set, or telling them to disconnect the resistances when the
 * state flag is false. Resistances are shown by converting the enum value to double and formatting
 * it with UnitsConverter. SecureDevice reuses the disconnect message, and ApplySettings always
 * reports success.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.SF;
using Telbetor.Utilities;

namespace Telbetor.Devices.Specialized.SoilElectrodeSimulator.Manual;

[ComponentDataStoragePlace("Manual")]
[ComponentDescription(nameof(Resources.CID_ManualSoilElectrodeSimulatorController))]
[DeviceControllerOpenAccessTimeAttribute(DeviceControllerOpenAccessTime.ClosedController)]
public class ManualSoilElectrodeSimulatorController : ManualDeviceController<ManualSimpleControllerSettings>, ISoilElectrodeSimulatorFunctionality, ISecureDevice
{
    /// <summary>
    /// When the state flag is false, the operator is told to disconnect. The enum value is shown as a resistance, so its numeric value
    /// must equal ohms.
    /// </summary>
    public void SetElectrodeE_ES(ResistanceElectrodeE_ES resistance, bool state)
    {
        if (!state)
        {
            ShowInfo(Resources.M_SoilElectrodeSimulator_DisconnectResistance);
            return;
        }
        // The enum is cast straight to double, so an enum whose numeric value is 100 is formatted
        // as a 100-ohm resistance.
        ShowInfo(Resources.M_SoilElectrodeSimulator_SetElectrodeE_ESResistance + UnitsConverter.ConvertResistanceToString((double)resistance));
    }

    public void SetElectrodeH_S(ResistanceElectrodeH_S resistance, bool state)
    {
        if (!state)
        {
            ShowInfo(Resources.M_SoilElectrodeSimulator_DisconnectResistance);
            return;
        }
        ShowInfo(Resources.M_SoilElectrodeSimulator_SetElectrodeH_SResistance + UnitsConverter.ConvertResistanceToString((double)resistance));
    }

    public void SetElectrodes(ResistanceElectrodeH_S resistanceHS, ResistanceElectrodeE_ES resistanceEES, bool state)
    {
        if (!state)
        {
            ShowInfo(Resources.M_SoilElectrodeSimulator_DisconnectResistance);
            return;
        }
        // Both instructions go into one message, H-S first and E-ES second, so the operator gets a
        // single prompt.
        var info = Resources.M_SoilElectrodeSimulator_SetElectrodeH_SResistance + UnitsConverter.ConvertResistanceToString((double)resistanceHS);       
        info += Resources.M_SoilElectrodeSimulator_SetElectrodeE_ESResistance + UnitsConverter.ConvertResistanceToString((double)resistanceEES);
        ShowInfo(info);
    }

    public void DisconnectAllElectrodes()
    {
        ShowInfo(Resources.M_SoilElectrodeSimulator_DisconnectResistance);
    }

    public override bool ApplySettings()
    {
        return true;
    }

    public void SecureDevice()
    {
        // Securing the device only shows the disconnect message; this class keeps no electrode
        // state.
        this.DisconnectAllElectrodes();
    }
}
