/*
 * Drives one meter through its status interface to run EMC test functions and collect their
 * readings. GetFunctionTypes reads every test the meter offers, keeps those matching Patterns,
 * adjusts their settings and stores them so that a function index selects a stored test; it must
 * run before StartMeasure or GetMeasures. StartMeasure requests a pre-measure, polls the meter
 * every 50 ms until mains are measured or time runs out, then starts the test. Each GetMeasures
 * call reads status and, depending on validity and meter state, adds readings, shows pre-measure
 * values or re-sends the start sequence.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1.Emc;

public class MPIMP1EmcController : IEmcOrders
{
    private readonly IStatus _mpi;
    private readonly IDiscoverableDeviceController _discoverableDeviceController;
    /// <summary>
    /// Tests kept by GetFunctionTypes, in the same order as the names it returns. It is null until
    /// that method runs, so any call that indexes it before then throws.
    /// </summary>
    private List<TestParameters> _emcTests;
    /// <summary>
    /// Every GetMeasures path returns this one reused object, so readings accumulate across calls
    /// until StartMeasure or ResetMeasureResults clears the measures.
    /// </summary>
    private readonly EmcMeasureResults _measuresResults;
    /// <summary>
    /// Set by StartMeasure and reused by GetMeasures when it has to resend pre-measure or start
    /// events; it starts at 0.
    /// </summary>
    private int _indexOfFunction;

    public MPIMP1EmcController(IStatus status, IDiscoverableDeviceController discoverableDeviceController)
    {
        _mpi = status;
        _discoverableDeviceController = discoverableDeviceController;
        _measuresResults = new EmcMeasureResults();
    }

    /// <summary>
    /// Each pattern pairs a measure type with required flag bits and, where given, a mask of bits
    /// to compare. The getter builds a fresh collection on every access, and a derived class can
    /// replace the list.
    /// </summary>
    public virtual Collection<MeasurePattern> Patterns =>
        new()
        {
            new MeasurePattern(MeasureType.ZLoopEvse, (ulong)MeasureFlagsType.ZloopL1N,
                (ulong)(MeasureFlagsType.ZloopL1N | MeasureFlagsType.ZloopLPeRcdEv)),
            new MeasurePattern(MeasureType.ZLoopEvse, (ulong)MeasureFlagsType.ZloopL1Pe,
                (ulong)(MeasureFlagsType.ZloopL1Pe | MeasureFlagsType.ZloopLPeRcdEv)),
            new MeasurePattern(MeasureType.ZLoopEvse, (ulong)MeasureFlagsType.ZloopL1PeRcd,
                (ulong)(MeasureFlagsType.ZloopL1PeRcd | MeasureFlagsType.ZloopLPeRcdEv)),
            new MeasurePattern(MeasureType.RContEvse, (ulong)MeasureFlagsType.RcontL1N),
            new MeasurePattern(MeasureType.RisoEvse,
                (ulong)(MeasureFlagsType.RisoPairL1Space | MeasureFlagsType.RisoPairSpacePe |
                        MeasureFlagsType.Riso100V),
                MeasureFlagsType.RisoPairMask | (ulong)MeasureFlagsType.Riso100V),
            new MeasurePattern(MeasureType.RisoEvse,
                (ulong)(MeasureFlagsType.RisoPairL1Space | MeasureFlagsType.RisoPairSpacePe |
                        MeasureFlagsType.Riso1000V),
                MeasureFlagsType.RisoPairMask | (ulong)MeasureFlagsType.Riso1000V),
            new MeasurePattern(MeasureType.RisoEvse,
                (ulong)(MeasureFlagsType.RisoPairL1Space | MeasureFlagsType.RisoPairSpaceN |
                        MeasureFlagsType.Riso500V),
                MeasureFlagsType.RisoPairMask | (ulong)MeasureFlagsType.Riso500V),
            new MeasurePattern(MeasureType.RisoEvse,
                (ulong)(MeasureFlagsType.RisoPairL1Space | MeasureFlagsType.RisoPairSpaceN |
                        MeasureFlagsType.Riso1000V),
                MeasureFlagsType.RisoPairMask | (ulong)MeasureFlagsType.Riso1000V),
            new MeasurePattern(MeasureType.RcdTa, (ulong)MeasureFlagsType.RcdL1_V2),
            new MeasurePattern(MeasureType.RcdRe, (ulong)MeasureFlagsType.RcdL1_V2),
            new MeasurePattern(MeasureType.ReEvse, 0),
            new MeasurePattern(MeasureType.DiagnosticEvse, 0)
        };

    public EmcMeasureResults GetMeasures()
    {
        var measurement = _mpi.GetStatusInfo();

        // The label is refreshed on every call, even when nothing else in the result changes.
        _measuresResults.FunctionName = $"MeterState: {measurement.MeterState}; {measurement.Measure.MeasureName}";

        var isMeasurementValid = IsValidMeasurement(measurement);

        if (isMeasurementValid)
        {
            return HandleValidMeasurement(measurement);
        }

        // Only a time-adjustable measure in PreMeasure reaches this switch, since a
        // non-time-adjustable one in that state already counted as valid. States not listed return
        // the accumulated results unchanged.
        return measurement.MeterState switch
        {
            MeterState.Udet or MeterState.None => HandleDefaultMeterState(),
            MeterState.TurnOnRcd => HandleTurnOnRcd(measurement),
            MeterState.PreMeasure => HandlePreMeasure(measurement),
            MeterState.PrepareClampChannel => HandlePreMeasure(measurement),
            MeterState.OutRcd => HandlePreMeasure(measurement),
            MeterState.PrepareCurrentChannel => HandlePreMeasure(measurement),
            MeterState.PrepareVoltageChannel => HandlePreMeasure(measurement),
            MeterState.OutZloop => HandlePreMeasure(measurement),
            MeterState.RestaurePrepareClampChannel => HandlePreMeasure(measurement),
            _ => _measuresResults
        };
    }

    private bool IsValidMeasurement(Status measurement)
    {
        // A status counts as a reading in three cases: a time-adjustable measure in the Measure
        // state, a non-time-adjustable measure in PreMeasure, or a non-time-adjustable diagnostic
        // measure in any state.
        var validStandardMeasurement = measurement.Measure.Is(MeasureFlagsGlobal.TimeAdjustable)
                                       && measurement.MeterState == MeterState.Measure;

        var validSpecialMeasurement = !measurement.Measure.Is(MeasureFlagsGlobal.TimeAdjustable)
                                      && measurement.MeterState == MeterState.PreMeasure;

        var validDiagnosticMeasurement = !measurement.Measure.Is(MeasureFlagsGlobal.TimeAdjustable)
                                         && measurement.Measure is EvseDiagnosticMeasure;

        return validStandardMeasurement || validSpecialMeasurement || validDiagnosticMeasurement;
    }

    private EmcMeasureResults
        HandleValidMeasurement(Status measurement)
    {
        var measures = new List<double>();
        var textValue = new List<string>();
        var name = new List<string>();

        measurement.Measure.AddEmcMeasureResults(_measuresResults, measures, textValue, name);

        // A valid status in PreMeasure means a non-time-adjustable measure. The loop runs while
        // time is at most 500, so it stops after at most 11 polls (550 ms), then sends Start
        // whether or not the mains flag appeared. Readings were already taken from the first
        // status, not from these polls.
        if (measurement.MeterState == MeterState.PreMeasure)
        {
            var timeoutTaster = 500;
            var time = 0;

            do
            {
                Thread.Sleep(50);
                time += 50;
                measurement = _mpi.GetStatusInfo();
            } while (time <= timeoutTaster && (measurement.Flags & Status.FlagMainsMeasured) == 0);

            _mpi.SetEvent(Event.Start, _emcTests[_indexOfFunction]);
        }

        return _measuresResults;
    }

    private EmcMeasureResults
        HandleDefaultMeterState()
    {
        // For Udet or None the pre-measure request is sent again, with the same 550 ms polling
        // bound as above.
        _mpi.SetEvent(Event.StartPreMeasure, _emcTests[_indexOfFunction]);

        var timeoutTaster = 500;
        var time = 0;
        Status measurement;
        do
        {
            Thread.Sleep(50);
            time += 50;
            measurement = _mpi.GetStatusInfo();
        } while (time <= timeoutTaster && !(measurement.MeterState == MeterState.PreMeasure &&
                                            (measurement.Flags & Status.FlagMainsMeasured) > 0));

        // Start is sent only if the meter reached PreMeasure, with or without the mains flag;
        // otherwise the next GetMeasures call retries.
        if (measurement.MeterState == MeterState.PreMeasure)
        {
            _mpi.SetEvent(Event.Start, _emcTests[_indexOfFunction]);
        }

        return _measuresResults;
    }

    /// <summary>
    /// Reads the measure's results as for a valid reading but sends no event, so the meter stays in
    /// its current state.
    /// </summary>
    private EmcMeasureResults HandleTurnOnRcd(Status measurement)
    {
        var measures = new List<double>();
        var textValue = new List<string>();
        var name = new List<string>();

        measurement.Measure.AddEmcMeasureResults(_measuresResults, measures, textValue, name);

        return _measuresResults;
    }

    /// <summary>
    /// Either pre-measure list may be null and then adds nothing. Values and names are collected
    /// separately, so their counts need not match.
    /// </summary>
    private EmcMeasureResults HandlePreMeasure(Status measurement)
    {
        var measures = new List<double>();
        var textValue = new List<string>();
        var names = new List<string>();

        if (measurement.PreMeasure.MeasuresValuesToShow != null)
        {
            foreach (var item in measurement.PreMeasure.MeasuresValuesToShow)
            {
                measures.Add(item.Value);
                textValue.Add(item.TextValue);
            }
        }

        if (measurement.PreMeasure.MeasuresNamesToShow != null)
        {
            foreach (var item in measurement.PreMeasure.MeasuresNamesToShow)
            {
                names.Add(item);
            }
        }


        _measuresResults.AddResult(measures, textValue, names, DateTime.Now);
        return _measuresResults;
    }


    public List<string> GetFunctionTypes()
    {
        var functionTypeNames = new List<string>();

        // Each call rebuilds the list, so an index taken from an earlier call now selects from the
        // new list; a test is kept only if some pattern accepts it.
        _emcTests = new List<TestParameters>();

        foreach (var measure in _mpi.GetAllTestParameters())
        {
            if (CheckMeasureInPatterns(measure))
            {
                // Kept tests are adjusted before being stored. Settle time goes to its maximum,
                // mains voltage is set to Un230V and 60 Hz mode is off. RcdRe gains Rcd100mA_V2,
                // RcdTa also gains RcdTAMul1_V2, and MainsNeed is cleared.
                measure.TimeSetled = UInt16.MaxValue;
                measure.SetMainsVoltage(MainsVoltages.Un230V);
                measure.SetMainsFrequency60Hz(false);
                if (measure.MeasureType == MeasureType.RcdRe)
                {
                    measure.FlagsType |= (ulong)MeasureFlagsType.Rcd100mA_V2;
                }
                else if (measure.MeasureType == MeasureType.RcdTa)
                {
                    measure.FlagsType |= (ulong)(MeasureFlagsType.Rcd100mA_V2 | MeasureFlagsType.RcdTAMul1_V2);
                }

                measure.FlagsGlobal &= ~(ulong)MeasureFlagsGlobal.MainsNeed;
                _emcTests.Add(measure);
                functionTypeNames.Add(measure.MeasureName);
            }
        }

        return functionTypeNames;
    }

    public string GetMeterIdentification()
    {
        var discoverableResult = _discoverableDeviceController.ObtainDeviceDiscoveryParameters();
        // Produces DeviceName-SerialNumber_SoftwareVersion, which EVSE100EmcController joins with
        // the other boards' identifications.
        return $"{discoverableResult.DeviceName}-{discoverableResult.SerialNumber}_{discoverableResult.SoftwareVersion}";
    }

    public void SetLimit(int indexOfFunction, double limitDown, double limitUp)
    {
        _measuresResults.Measures[indexOfFunction].LimitDown = limitDown;
        _measuresResults.Measures[indexOfFunction].LimitUp = limitUp;
    }

    /// <summary>
    /// Clears measures only, so flags gathered earlier stay. The wait bound is 700, so polling
    /// stops after at most 15 polls (750 ms), and Start is sent even if the meter never reached
    /// PreMeasure with mains measured.
    /// </summary>
    public void StartMeasure(int indexOfFunction)
    {
        _measuresResults.Measures.Clear();
        _indexOfFunction = indexOfFunction;
        _mpi.SetEvent(Event.StartPreMeasure, _emcTests[_indexOfFunction]);

        var timeoutTaster = 700;
        var time = 0;
        Status measurement;
        do
        {
            Thread.Sleep(50);
            time += 50;
            measurement = _mpi.GetStatusInfo();
        } while (time <= timeoutTaster && !(measurement.MeterState == MeterState.PreMeasure &&
                                            (measurement.Flags & Status.FlagMainsMeasured) > 0));

        _mpi.SetEvent(Event.Start, _emcTests[_indexOfFunction]);
    }

    /// <summary>
    /// The Stop event carries an empty TestParameters rather than the selected test.
    /// </summary>
    public void StopMeasure() => _mpi.SetEvent(Event.Stop, new TestParameters());

    /// <summary>
    /// Clears measures only; flags in the result object are kept.
    /// </summary>
    public void ResetMeasureResults() => _measuresResults.Measures.Clear();

    /// <summary>
    /// A measure matches when its type equals the pattern's and its flags, masked, equal the
    /// pattern's flags. A ZLoopEvse test with ZloopL1N set and ZloopLPeRcdEv clear matches the
    /// first pattern, while one with both bits set masks to both bits and fails it. Patterns is
    /// read once per call, building a new collection each time.
    /// </summary>
    private bool CheckMeasureInPatterns(TestParameters measure)
    {
        foreach (var pattern in Patterns)
        {
            if (measure.MeasureType == pattern.FunctionType &&
                (measure.FlagsType & (pattern.FlagsTypeMask)) == pattern.FlagsType)
            {
                return true;
            }
        }

        return false;
    }
}
