/*
 * Exposes an FT01 flash-test board through the PAT status, setup and adapter interfaces. It
 * delegates to helper classes built around the same board. It owns the current measurement and
 * pre-measurement parameters and the mains flag. It passes them by ref to both the status reader
 * and the event handler, so an event and a later status poll work on the same values.
 */
using System.Collections.Generic;
using System.Linq;
using TestParameters = Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.TestParameters;
using Event = Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums.Event;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01.IStatus;

public class FT01Status(Telbetor.Devices.Products.Major.FT.FT01.FT01FlashTestBoard  ft)
    : Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces.IStatus,
      Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces.ISetup,
      Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces.IAdapters
{
    private readonly FT01GetStatus _ft01GetStatus = new(ft);
    private readonly FT01SetEvent _ft01SetEvent = new(ft);
    private readonly FT01Adapters  _ft01Adapters = new(ft);
    /// <summary>
    /// Starts false. Set only reads it, so within this class only the ref passed to GetFtStatus can
    /// change it; until then, Start events are dropped.
    /// </summary>
    private bool _isMainsVoltage;
    
    private TestParameters _testParameterMeasureActuall = new();
    private TestParameters _testParameterPreMeasureActuall = new();
    
    public Dictionary<Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums.AdapterCode, Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums.AdapterStates> GetAdapters()
    {
        return _ft01Adapters.GetAdapters();
    }

    public List<TestParameters> GetAllTestParameters()
    {
        // Test parameters are offered only when the device serial number contains one of the
        // board's prefixes, or when the realizer is a virtual module; otherwise the list is empty.
        // With an empty prefix list, only the virtual case yields parameters.
        return ft.Prefixes.Any(x =>  ft.ObtainDeviceDiscoveryParameters().SerialNumber.Contains(x)) || ft.Realizer.VirtualModule
            ? FT01TestParameters.GetAllTestParameters() : [];
    }

    public Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.SetupContainerBase GetSetup() => ft.GetSetup();

    public Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Status GetStatusInfo() => _ft01GetStatus.GetFtStatus(ref _testParameterMeasureActuall, ref _testParameterPreMeasureActuall, ref _isMainsVoltage);

    public void SetEvent(Event eventPat, TestParameters testParameters)
    {
        _ft01SetEvent.Set(eventPat, testParameters, ref _testParameterMeasureActuall, ref _testParameterPreMeasureActuall, ref _isMainsVoltage);
    }
}
