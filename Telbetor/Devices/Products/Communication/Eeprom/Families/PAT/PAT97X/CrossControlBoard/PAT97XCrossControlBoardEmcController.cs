/*
 * Adapts the cross-control board serial controller to IEmcOrders. StartMeasure clears the stored
 * results and sends the chosen test's events to the board. GetMeasures reads the board's
 * measurement container and records a result named after the reported socket option.
 * GetMeterIdentification joins the discovered name and software version. StartMeasure indexes the
 * test list that GetFunctionTypes creates, so GetFunctionTypes must run first, and one
 * EmcMeasureResults instance is reused and changed across calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT97X.CrossControlBoard.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT97X.CrossControlBoard;

public class PAT97XCrossControlBoardEmcController : IEmcOrders
{
    private readonly
        PAT97XCrossControlBoardSerialController<PAT97XCrossControlBoardSerialPortCommunication<
            PAT97XCrossControlBoardFrameBuilder>, PAT97XCrossControlBoardFrameBuilder>
        _pat97XCrossControlBoardController;

    private readonly EmcMeasureResults _MeasuresResults;

    /// <summary>
    /// Each entry pairs the events to send for a test with its display name. The position in this
    /// list is the indexOfFunction that StartMeasure takes.
    /// </summary>
    private List<Tuple<List<EventContainer>, string>> _EmcTests;

    public PAT97XCrossControlBoardEmcController(
        PAT97XCrossControlBoardSerialController<PAT97XCrossControlBoardSerialPortCommunication<
            PAT97XCrossControlBoardFrameBuilder>, PAT97XCrossControlBoardFrameBuilder> Pat97XCrossControlBoardController)
    {
        _pat97XCrossControlBoardController = Pat97XCrossControlBoardController;

        _MeasuresResults = new EmcMeasureResults();
    }

    public List<string> GetFunctionTypes()
    {
        _EmcTests = new List<Tuple<List<EventContainer>, string>>();

        return _EmcTests.Select(x => x.Item2).ToList();
    }

    public EmcMeasureResults GetMeasures()
    {
        var measures = _pat97XCrossControlBoardController.GetMeasurmentsContainer();
        var flags = new List<bool>();
        var messages = new List<string>();

        _MeasuresResults.AddFlags(flags, messages);

        var value = new List<double>();
        var measuresText = new List<string>();
        var measuresNames = new List<string>();

        _MeasuresResults.AddResult(value, measuresText, measuresNames, DateTime.Now);

        // Only the function name comes from the board: the socket option it reports, shown by enum
        // name. The value, flag and name lists added above are empty.
        _MeasuresResults.FunctionName = ((SocketOptions)measures.GetValue<byte>(IdValueEnum.SocketOptionId)).ToString();

        return _MeasuresResults;
    }

    public string GetMeterIdentification()
    {
        var result = _pat97XCrossControlBoardController.ObtainDeviceDiscoveryParameters();

        // Example: a discovered name PAT-97 and version 1.05 give "PAT-97-1.05".
        return result.DeviceName + "-" + result.SoftwareVersion;
    }

    public void ResetMeasureResults()
    {
        _MeasuresResults.Measures.Clear();
        _MeasuresResults.Flags.Clear();
    }

    /// <summary>
    /// indexOfFunction must address an existing entry in Measures. ResetMeasureResults and
    /// StartMeasure empty that list, so this call must follow a GetMeasures that added results.
    /// </summary>
    public void SetLimit(int indexOfFunction, double limitDown, double limitUp)
    {
        _MeasuresResults.Measures[indexOfFunction].LimitDown = limitDown;
        _MeasuresResults.Measures[indexOfFunction].LimitUp = limitUp;
    }

    public void StartMeasure(int indexOfFunction)
    {
        _MeasuresResults.Measures.Clear();
        _MeasuresResults.Flags.Clear();

        if (_EmcTests[indexOfFunction].Item1 != null)
        {
            foreach (var item in _EmcTests[indexOfFunction].Item1)
                _pat97XCrossControlBoardController.SetEvent(item);
        }
    }

    public void StopMeasure()
    {
    }
}
