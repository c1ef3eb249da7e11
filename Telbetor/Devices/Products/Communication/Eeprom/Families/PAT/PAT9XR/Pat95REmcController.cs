/*
 * Joins the measurement-board and charger/USB-board controllers into one IEmcOrders device. Test
 * names and test starts go only to the measurement board. GetMeasures reads the charger only when
 * the measurement board returned measures. It then merges both into one row of its own shared
 * results object, with measurement-board entries first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Interfaces.Emc;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR;


public class Pat95REmcController : IEmcOrders
{
    private readonly PAT9XRMeasBoardEmcController _MeasBoardEmcController;

    private readonly PAT9XRChargerUsbBoardEmcController _ChargerUsbBoardEmcController;

    private readonly EmcMeasureResults _MeasuresResults;

    public Pat95REmcController(PAT9XRMeasBoardEmcController measBoardEmcController, PAT9XRChargerUsbBoardEmcController chargerUsbBoardEmcController)
    {
        this._MeasBoardEmcController = measBoardEmcController;
        this._ChargerUsbBoardEmcController = chargerUsbBoardEmcController;
        this._MeasuresResults = new EmcMeasureResults();
    }

    public List<string> GetFunctionTypes()
    {
        // Duplicate names are dropped while first-occurrence order is kept, so board names A, B,
        // A, C become A, B, C. Each call also makes the board rebuild its test list.
        return this._MeasBoardEmcController.GetFunctionTypes().GroupBy(x => x).Select(z => z.First()).ToList();
    }

    public EmcMeasureResults GetMeasures()
    {
        var measBoardMeasures = this._MeasBoardEmcController.GetMeasures();
        var chargerBoardMeasures = new EmcMeasureResults();

        // When no measurement is running, a new empty object is used for the charger, so the merge
        // below adds nothing from it.
        if (measBoardMeasures.Measures.Count > 0)
        {
           chargerBoardMeasures = this._ChargerUsbBoardEmcController.GetMeasures();
        }
        
        var measure = new List<double>();
        var text = new List<string>();
        var name = new List<string>();
        var flags = new List<bool>();
        var flagsText = new List<string>();
        
        measBoardMeasures.Measures.ForEach(x =>
        {
            measure.Add(x.Last);
            text.Add(x.LastText);
            name.Add(x.MeasureName);
        });
        measBoardMeasures.Flags.ForEach( x =>
        {
            flags.Add(x.GetLastState);
            flagsText.Add(x.FlagName);
        });

        chargerBoardMeasures.Measures.ForEach(x =>
        {
            measure.Add(x.Last);
            text.Add(x.LastText);
            name.Add(x.MeasureName);
        });
        chargerBoardMeasures.Flags.ForEach(x =>
        {
            flags.Add(x.GetLastState);
            flagsText.Add(x.FlagName);
        });
        
        // Only each entry's latest value and text are carried over. SetLimit indexes this merged
        // list, where charger values follow the measurement board's values.
        this._MeasuresResults.AddResult(measure,text,name,DateTime.Now);
        this._MeasuresResults.AddFlags(flags, flagsText);
        this._MeasuresResults.FunctionName = measBoardMeasures.FunctionName;

        return this._MeasuresResults;
    }

    public string GetMeterIdentification()
    {
        return $"{this._MeasBoardEmcController.GetMeterIdentification()}" +
               $"_{this._ChargerUsbBoardEmcController.GetMeterIdentification()}";
    }

    public void ResetMeasureResults()
    {
        this._MeasuresResults.Measures.Clear();
        this._MeasuresResults.Flags.Clear();
        this._MeasBoardEmcController.ResetMeasureResults();
        this._ChargerUsbBoardEmcController.ResetMeasureResults();
    }

    public void SetLimit(int indexOfFunction, double limitDown, double limitUp)
    {
        this._MeasuresResults.Measures[indexOfFunction].LimitDown = limitDown;
        this._MeasuresResults.Measures[indexOfFunction].LimitUp = limitUp;
    }

    public void StartMeasure(int indexOfFunction)
    {
        this._MeasuresResults.Measures.Clear();
        this._MeasuresResults.Flags.Clear();
        var boardFunctionTypes = this._MeasBoardEmcController.GetFunctionTypes().ToList();
        // The index in the de-duplicated list is mapped back to the board's list by name. IndexOf
        // returns the first match, so with board names A, B, A, C, index 2 (C) becomes 3.
        this._MeasBoardEmcController.StartMeasure(boardFunctionTypes.IndexOf(this.GetFunctionTypes()[indexOfFunction]));
    }

    public void StopMeasure()
    {
        this._MeasBoardEmcController.StopMeasure();
        this._ChargerUsbBoardEmcController.StopMeasure();
    }
}
