using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT97X.CrossControlBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98;

/// <summary>
/// Combines the PAT measuring board with the charger/USB, cross control and MPI boards, like
/// Pat95REmcController: the function list and start come from the PAT measuring board, and every
/// poll appends one merged row in the order measuring board, charger, cross control, MPI.
/// </summary>
public class PAT98EmcController : IEmcOrders
{
    private readonly PAT9XRMeasBoardEmcController _measBoardEmcController;

    private readonly List<IEmcOrders> _otherBoardsEmcControllers;

    private readonly EmcMeasureResults _measuresResults = new();

    public PAT98EmcController(PAT9XRMeasBoardEmcController measBoardEmcController,
        PAT98ChargerUsbBoardEmcController chargerUsbBoardEmcController,
        PAT97XCrossControlBoardEmcController crossControlBoardEmcController,
        PAT9XMPIEmcController measBoardMpiEmcController)
    {
        _measBoardEmcController = measBoardEmcController;
        _otherBoardsEmcControllers = new List<IEmcOrders>
            { chargerUsbBoardEmcController, crossControlBoardEmcController, measBoardMpiEmcController };
    }

    public List<string> GetFunctionTypes() =>
        _measBoardEmcController.GetFunctionTypes().GroupBy(x => x).Select(z => z.First()).ToList();

    public EmcMeasureResults GetMeasures()
    {
        var results = new List<EmcMeasureResults> { _measBoardEmcController.GetMeasures() };

        // The other boards are read only while the measuring board has results, which keeps the
        // boards' rows aligned in one result.
        if (results[0].Measures.Count > 0)
        {
            results.AddRange(_otherBoardsEmcControllers.Select(x => x.GetMeasures()));
        }

        var measure = new List<double>();
        var text = new List<string>();
        var name = new List<string>();
        var flags = new List<bool>();
        var flagsText = new List<string>();

        foreach (var result in results)
        {
            result.Measures.ForEach(x =>
            {
                measure.Add(x.Last);
                text.Add(x.LastText);
                name.Add(x.MeasureName);
            });
            result.Flags.ForEach(x =>
            {
                flags.Add(x.GetLastState);
                flagsText.Add(x.FlagName);
            });
        }

        _measuresResults.AddResult(measure, text, name, DateTime.Now);
        _measuresResults.AddFlags(flags, flagsText);
        _measuresResults.FunctionName = results[0].FunctionName;

        return _measuresResults;
    }

    public string GetMeterIdentification() =>
        string.Join("_", new[] { _measBoardEmcController.GetMeterIdentification() }
            .Concat(_otherBoardsEmcControllers.Select(x => x.GetMeterIdentification())));

    public void ResetMeasureResults()
    {
        _measuresResults.Measures.Clear();
        _measuresResults.Flags.Clear();
        _measBoardEmcController.ResetMeasureResults();
        _otherBoardsEmcControllers.ForEach(x => x.ResetMeasureResults());
    }

    public void SetLimit(int indexOfFunction, double limitDown, double limitUp)
    {
        _measuresResults.Measures[indexOfFunction].LimitDown = limitDown;
        _measuresResults.Measures[indexOfFunction].LimitUp = limitUp;
    }

    public void StartMeasure(int indexOfFunction)
    {
        _measuresResults.Measures.Clear();
        _measuresResults.Flags.Clear();
        // The other boards are not started; their readings are polled through GetMeasures.
        var boardFunctionTypes = _measBoardEmcController.GetFunctionTypes();
        _measBoardEmcController.StartMeasure(boardFunctionTypes.IndexOf(GetFunctionTypes()[indexOfFunction]));
    }

    public void StopMeasure()
    {
        _measBoardEmcController.StopMeasure();
        _otherBoardsEmcControllers.ForEach(x => x.StopMeasure());
    }
}
