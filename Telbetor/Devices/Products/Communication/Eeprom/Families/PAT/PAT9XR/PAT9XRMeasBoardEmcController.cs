/*
 * Adapts the measurement board's serial controller to IEmcOrders. GetFunctionTypes asks the board
 * for all its test parameter sets. It keeps those that match a fixed pattern, adjusts them, and
 * stores them in _emcTests in the same order as the returned names. StartMeasure then sends the
 * chosen set with a Start event. GetMeasures polls the board status and fills the shared results
 * only during measuring or user validation.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Containers;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR.MeasBoard;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR ;

// Inside the namespace, so that Enums names the PAT-86 enums rather than the Families.PAT.Enums namespace.
using Enums = Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

public class PAT9XRMeasBoardEmcController : IEmcOrders
{
    private readonly PAT9XRMeasBoardSerialController<PAT9XRMeasBoardSerialPortCommunication<PAT9XRMeasBoardFrameBuilder>, PAT9XRMeasBoardFrameBuilder> _pat9xRMeasBoardController;
    /// <summary>
    /// Filled by GetFunctionTypes. Index i holds the parameters whose name is at index i of the
    /// list that method returns.
    /// </summary>
    private List<TestParameters> _emcTests;
    private readonly EmcMeasureResults _measuresResults;
    private readonly int _indexOfFunction;
    
     public PAT9XRMeasBoardEmcController(PAT9XRMeasBoardSerialController<PAT9XRMeasBoardSerialPortCommunication<PAT9XRMeasBoardFrameBuilder>, PAT9XRMeasBoardFrameBuilder> pat9xRMeasBoardController)
    {
        this._pat9xRMeasBoardController = pat9xRMeasBoardController;
        this._measuresResults = new EmcMeasureResults();
    }


    /// <summary>
    /// This is an expression-bodied property, so each access builds a new collection of eight
    /// patterns.
    /// </summary>
    private Collection<MeasurePattern> Patterns => new()
    {
        new MeasurePattern(MeasureType.Riso, MeasureFlagsType.Riso100V | MeasureFlagsType.RisoLNPe),
        new MeasurePattern(MeasureType.Riso, MeasureFlagsType.Riso1000V | MeasureFlagsType.RisoLNPe),
        new MeasurePattern(MeasureType.ISub),
        new MeasurePattern(MeasureType.Rpe, MeasureFlagsType.Rpe10A | MeasureFlagsType.RpeProbeProbe),
        new MeasurePattern(MeasureType.IDelta),
        new MeasurePattern(MeasureType.Power),
        new MeasurePattern(MeasureType.Power, MeasureFlagsType.PowerClamps | MeasureFlagsType.PowerVoltIec),
        new MeasurePattern(MeasureType.Rpe, MeasureFlagsType.Rpe200mA | MeasureFlagsType.RpeProbeProbe),
    };

    public EmcMeasureResults GetMeasures()
    {
        var meterState = this._pat9xRMeasBoardController.GetStatusInfo();
        if (meterState.MeterState == MeterState.Measure || meterState.MeterState == MeterState.UserValidate)
        {
            var measure = new List<double>();
            var text = new List<string>();
            var name = new List<string>();
            var flags = new List<bool>();
            var flagsText = new List<string>();
            
            
            // The flag lists are empty, so no flags are added at this step. The measure object
            // then writes its values into the shared results.
            this._measuresResults.AddFlags(flags,flagsText);
            
            meterState.Measure.AddEmcMeasureResults(this._measuresResults, measure, text, name);

            this._measuresResults.FunctionName = meterState.Measure.MeasureName;
            
            return this._measuresResults;
        }

        // In any other meter state the caller gets a new empty object. Pat95REmcController relies
        // on this to decide whether to read the charger board.
        return new EmcMeasureResults();
    }

    public List<string> GetFunctionTypes()
    {
        var functions = new List<string>();
        this._emcTests = new List<TestParameters>();
        
        foreach (var measure in this._pat9xRMeasBoardController.GetAllTestParameters())
        {
            if (this.CheckMeasureInPatterns(measure))
            {
                // Each kept set is changed before it is stored. The settle time is set to the
                // largest ushort, mains is set to 230 V with the 60 Hz option off, and the
                // MainsNeed global flag is cleared.
                measure.TimeSetled = ushort.MaxValue;
                measure.SetMainsVoltage(MainsVoltages.Un230V);
                measure.SetMainsFrequency60Hz(false);
                if (measure.MeasureType == MeasureType.RcdRe)
                {
                    measure.FlagsType |= (ulong)MeasureFlagsType.Rcd100mA_V2;
                }
                measure.FlagsGlobal &= ~(ulong)MeasureFlagsGlobal.MainsNeed;
                this._emcTests.Add(measure);
                functions.Add(measure.MeasureName);
            }
        }
        
        return functions;
    }

    public string GetMeterIdentification()
    {
        var deviceDiscoveryResult = this._pat9xRMeasBoardController.ObtainDeviceDiscoveryParameters();
        // Identification has the form name-serial_version.
        return $"{deviceDiscoveryResult.DeviceName}-{deviceDiscoveryResult.SerialNumber}_{deviceDiscoveryResult.SoftwareVersion}";
    }

    public void SetLimit(int indexOfFunction, double limitDown, double limitUp)
    {
        this._measuresResults.Measures[indexOfFunction].LimitDown = limitDown;
        this._measuresResults.Measures[indexOfFunction].LimitUp = limitUp;
    }

    public void StartMeasure(int indexOfFunction)
    {
        this._measuresResults.Measures.Clear();
        // The index must come from the latest GetFunctionTypes list. Clearing the measures first
        // keeps rows from the previous test out of the new results.
        this._pat9xRMeasBoardController.SetEvent(Enums.Event.Start, this._emcTests[indexOfFunction]);
    }

    public void StopMeasure()
    {
        this._pat9xRMeasBoardController.SetEvent(Enums.Event.Stop, new TestParameters());
        this._pat9xRMeasBoardController.SetEvent(Enums.Event.UserValidatePass, new TestParameters());
    }

    public void ResetMeasureResults()
    {
       // Only the measures are cleared; flags already added stay in place.
       this._measuresResults.Measures.Clear();
    }

    private bool CheckMeasureInPatterns(TestParameters measure)
    {
        foreach (var pattern in this.Patterns)
        {
            // A test matches when its type equals the pattern's and its flags, masked by the
            // pattern's mask, equal the pattern's flags. For example, a Riso test with Riso1000V
            // and RisoLNPe set, plus bits outside the mask, matches the second pattern. The first
            // match returns true.
            if (measure.MeasureType == pattern.FunctionType && (measure.FlagsType & pattern.FlagsTypeMask) == pattern.FlagsType)
            {
                return true;
            }
        }
        
        return false;
    }
}
