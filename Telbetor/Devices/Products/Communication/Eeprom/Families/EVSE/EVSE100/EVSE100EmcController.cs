/*
 * Presents three board controllers as one EMC device through the same IEmcOrders calls. Function
 * names are merged and de-duplicated, and start, stop and reset go to every board. Each
 * GetMeasures call polls the measuring board and, only if it has measures, the other two, then
 * flattens their values and flags into one result object owned here. GetFunctionTypes must run
 * before StartMeasure, because the measuring board builds its test list there and StartMeasure
 * indexes into it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.ChargerUsbBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1.Emc;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100;

public class EVSE100EmcController : IEmcOrders
{
    /// <summary>
    /// Measuring board controller; its results decide whether the other two boards are read at all.
    /// </summary>
    private readonly MPIMP1EmcController _measBoardEmcController;
    private readonly EVSE100ChargerUsbBoardEmcController _chargerUsbBoardEmcController;
    private readonly EVSE100CrossControlBoardEmcController _crossControlBoardEmcController;
    /// <summary>
    /// The same instance is returned by every GetMeasures call, so callers hold an object that
    /// StartMeasure and ResetMeasureResults later empty.
    /// </summary>
    private readonly EmcMeasureResults _measuresResults;
    private int _indexOfFunction = int.MinValue;

    public EVSE100EmcController(MPIMP1EmcController measBoardEmcController,
        EVSE100ChargerUsbBoardEmcController chargerUsbBoardEmcController,
        EVSE100CrossControlBoardEmcController crossControlBoardEmcController)
    {
        _measBoardEmcController = measBoardEmcController;
        _chargerUsbBoardEmcController = chargerUsbBoardEmcController;
        _crossControlBoardEmcController = crossControlBoardEmcController;
        _measuresResults = new EmcMeasureResults();
    }

    public List<string> GetFunctionTypes()
    {
        var measBoardFunctionTypes = _measBoardEmcController.GetFunctionTypes();
        measBoardFunctionTypes.AddRange(_chargerUsbBoardEmcController.GetFunctionTypes());
        measBoardFunctionTypes.AddRange(_crossControlBoardEmcController.GetFunctionTypes());
        // GroupBy keeps keys in order of first appearance, so repeats are dropped while board
        // order is kept: [A, B] + [B] + [C] gives [A, B, C].
        return measBoardFunctionTypes.GroupBy(x => x).Select(z => z.First()).ToList();
    }

    public EmcMeasureResults GetMeasures()
    {
        var measBoardResult = _measBoardEmcController.GetMeasures();

        var crossControlBoardResult = new EmcMeasureResults();
        var chargerBoardResult = new EmcMeasureResults();

        // When the measuring board has no measures, the other two results stay empty and add
        // nothing.
        if (measBoardResult.Measures.Count > 0)
        {
            crossControlBoardResult = _crossControlBoardEmcController.GetMeasures();
            chargerBoardResult = _chargerUsbBoardEmcController.GetMeasures();
        }

        var measure = new List<double>();
        var text = new List<string>();
        var name = new List<string>();
        var flags = new List<bool>();
        var flagsText = new List<string>();

        // Values, texts and names are appended board by board: measuring board first, then
        // charger, then cross-control. Positions in the combined lists follow that order, and
        // flags follow the same order in their own lists.
        measBoardResult.Measures.ForEach(x =>
        {
            measure.Add(x.Last);
            text.Add(x.LastText);
            name.Add(x.MeasureName);
        });
        measBoardResult.Flags.ForEach(x =>
        {
            flags.Add(x.GetLastState);
            flagsText.Add(x.FlagName);
        });

        chargerBoardResult.Measures.ForEach(x =>
        {
            measure.Add(x.Last);
            text.Add(x.LastText);
            name.Add(x.MeasureName);
        });
        chargerBoardResult.Flags.ForEach(x =>
        {
            flags.Add(x.GetLastState);
            flagsText.Add(x.FlagName);
        });


        crossControlBoardResult.Measures.ForEach(x =>
        {
            measure.Add(x.Last);
            text.Add(x.LastText);
            name.Add(x.MeasureName);
        });
        crossControlBoardResult.Flags.ForEach(x =>
        {
            flags.Add(x.GetLastState);
            flagsText.Add(x.FlagName);
        });


        // Everything gathered from the three boards goes into the one shared result object,
        // stamped with the current local time.
        _measuresResults.AddResult(measure, text, name, DateTime.Now);
        _measuresResults.AddFlags(flags, flagsText);
        _measuresResults.FunctionName = $"{measBoardResult.FunctionName} {crossControlBoardResult.FunctionName}";

        return _measuresResults;
    }

    public string GetMeterIdentification() =>
        $"{_measBoardEmcController.GetMeterIdentification()}_{_chargerUsbBoardEmcController.GetMeterIdentification()}_{_crossControlBoardEmcController.GetMeterIdentification()}";

    public void ResetMeasureResults()
    {
        _measuresResults.Measures.Clear();
        _measuresResults.Flags.Clear();
        _measBoardEmcController.ResetMeasureResults();
        _chargerUsbBoardEmcController.ResetMeasureResults();
        _crossControlBoardEmcController.ResetMeasureResults();
    }

    /// <summary>
    /// Limits are set only on the combined result object, and the boards' own results keep theirs.
    /// The index must already exist in Measures, so it needs results from an earlier GetMeasures.
    /// </summary>
    public void SetLimit(int indexOfFunction, double limitDown, double limitUp)
    {
        _measuresResults.Measures[indexOfFunction].LimitDown = limitDown;
        _measuresResults.Measures[indexOfFunction].LimitUp = limitUp;
    }

    /// <summary>
    /// Clears combined values and flags first, then starts cross-control, charger and measuring
    /// board in that order with the same index. The measuring board's start blocks while it polls
    /// the meter for up to 750 ms.
    /// </summary>
    public void StartMeasure(int indexOfFunction)
    {
        _measuresResults.Measures.Clear(); 
        _measuresResults.Flags.Clear();
        _crossControlBoardEmcController.StartMeasure(indexOfFunction);
        _chargerUsbBoardEmcController.StartMeasure(indexOfFunction);
        _measBoardEmcController.StartMeasure(indexOfFunction);
        _indexOfFunction = indexOfFunction;
    }

    public void StopMeasure()
    {
        _crossControlBoardEmcController.StopMeasure();
        _measBoardEmcController.StopMeasure();
        _chargerUsbBoardEmcController.StopMeasure();
    }
}
