/*
 * Adapts the EVSE100 cross control board's serial controller to the IEmcOrders interface, so that
 * EMC test steps can be driven and read back through one object. GetFunctionTypes builds the table
 * of test functions and returns their labels. StartMeasure takes an index into those labels and
 * sends that entry's events to the board. GetMeasures then reads the board's measurements
 * container into the one results object that this class keeps. GetFunctionTypes must run before
 * StartMeasure, because the table is null until then.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums.LedEnums;
using Telbetor.Utilities;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums;
using System.Linq;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Measure = Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums.MeasureType;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard;

/// <summary>
/// Клас-контроллер для виконання операцій згідно вимог EMC а контролера керування EVSE100
/// </summary>
public class EVSE100CrossControlBoardEmcController : IEmcOrders
{
	#region Private Fields  //-------------------------------------------------

	/// <summary>
	/// Every exchange with the board goes through this controller: reading the measurements
	/// container, device discovery and sending events.
	/// </summary>
	private readonly EVSE100CrossControlBoardSerialController<EVSE100CrossControlBoardSerialPortCommunication<EVSE100CrossControlBoardFrameBuilder>, EVSE100CrossControlBoardFrameBuilder> _evse100CrossControlBoardController;
	/// <summary>
	/// Null until GetFunctionTypes fills it. Each tuple pairs the events to send with a label, and
	/// a tuple's position in the list is the function index that StartMeasure takes.
	/// </summary>
	private          List<Tuple<List<EventContainer>, string>>                                                                                                                         _EmcTests;
	/// <summary>
	/// Created once and reused. GetMeasures returns this same instance, so a caller holding it sees
	/// it cleared and refilled by later calls.
	/// </summary>
	private readonly EmcMeasureResults                                                                                                                                                 _MeasuresResults;

	#endregion  //==============================================================

	public EVSE100CrossControlBoardEmcController(EVSE100CrossControlBoardSerialController<EVSE100CrossControlBoardSerialPortCommunication<EVSE100CrossControlBoardFrameBuilder>, EVSE100CrossControlBoardFrameBuilder> Evse100CrossControlBoardController)
	{
		_evse100CrossControlBoardController = Evse100CrossControlBoardController;
		_MeasuresResults = new EmcMeasureResults();
	}

	#region IEmcOrders contracts  //--------------------------------------------
	///<inheritdoc cref="IEmcOrders.GetFunctionTypes"/>
	public List<string> GetFunctionTypes()
	{
		// Rebuilt on every call, which replaces any earlier table, with 13 entries. Each entry
		// sends a relay container, then CP container 2, then PP container 3. The relay argument is
		// 1 for the loop, RCD, Re and diagnostic entries, 49 for continuity, 24 for the insulation
		// pairs with PE and 23 for the pairs with N. Each label comes from MeasureTypeText, given
		// the flags cast to ulong and the measure type. The diagnostic entry passes 0 flags.
		_EmcTests = new List<Tuple<List<EventContainer>, string>>
		{
			new(new List<EventContainer>
			{
				new CrossSetRelaysContainer(1),
				new EvseSetCpContainer(2),
				new EvseSetPpContainer(3)
			}, MeasureFlagsType.MeasureTypeText((ulong)MeasureFlagsType.ZloopL1N, Measure.ZLoopEvse)),

			new(new List<EventContainer>
			{
				new CrossSetRelaysContainer(1),
				new EvseSetCpContainer(2),
				new EvseSetPpContainer(3)
			}, MeasureFlagsType.MeasureTypeText((ulong)MeasureFlagsType.ZloopL1Pe, Measure.ZLoopEvse)),

			new(new List<EventContainer>
			{	new CrossSetRelaysContainer(1),
				new EvseSetCpContainer(2),
				new EvseSetPpContainer(3)
			}, MeasureFlagsType.MeasureTypeText((ulong)MeasureFlagsType.ZloopL1PeRcd, Measure.ZLoopEvse)),

			new(new List<EventContainer>
			{
				new CrossSetRelaysContainer(49),
				new EvseSetCpContainer(2),
				new EvseSetPpContainer(3)
			}, MeasureFlagsType.MeasureTypeText((ulong)MeasureFlagsType.RcontL1N, Measure.RContEvse)),

			new(new List<EventContainer>
			{
				new CrossSetRelaysContainer(24),
				new EvseSetCpContainer(2),
				new EvseSetPpContainer(3)
			}, MeasureFlagsType.MeasureTypeText((ulong)(MeasureFlagsType.RisoPairL1Space | MeasureFlagsType.RisoPairSpacePe | MeasureFlagsType.Riso100V), Measure.RisoEvse)),

			new(new List<EventContainer>
			{
				new CrossSetRelaysContainer(24),
				new EvseSetCpContainer(2),
				new EvseSetPpContainer(3)
			}, MeasureFlagsType.MeasureTypeText((ulong)(MeasureFlagsType.RisoPairL1Space | MeasureFlagsType.RisoPairSpacePe | MeasureFlagsType.Riso1000V), Measure.RisoEvse)),

			new(new List<EventContainer>
			{
				new CrossSetRelaysContainer(23),
				new EvseSetCpContainer(2),
				new EvseSetPpContainer(3)
			}, MeasureFlagsType.MeasureTypeText((ulong)(MeasureFlagsType.RisoPairL1Space | MeasureFlagsType.RisoPairSpaceN | MeasureFlagsType.Riso500V), Measure.RisoEvse)),

			new(new List<EventContainer>
			{
				new CrossSetRelaysContainer(23),
				new EvseSetCpContainer(2),
				new EvseSetPpContainer(3)
			}, MeasureFlagsType.MeasureTypeText((ulong)(MeasureFlagsType.RisoPairL1Space | MeasureFlagsType.RisoPairSpaceN | MeasureFlagsType.Riso1000V), Measure.RisoEvse)),

			new(new List<EventContainer>
			{
				new CrossSetRelaysContainer(1),
				new EvseSetCpContainer(2),
				new EvseSetPpContainer(3)
			}, MeasureFlagsType.MeasureTypeText((ulong)(MeasureFlagsType.RcdL1_V2 | MeasureFlagsType.Rcd100mA_V2 | MeasureFlagsType.RcdTAMul1_V2), Measure.RcdTa)),

			new(new List<EventContainer>
			{
				new CrossSetRelaysContainer(1),
				new EvseSetCpContainer(2),
				new EvseSetPpContainer(3)
			}, MeasureFlagsType.MeasureTypeText((ulong)(MeasureFlagsType.RcdL1_V2 | MeasureFlagsType.Rcd100mA_V2), Measure.RcdRe)),

			new(new List<EventContainer>
			{new CrossSetRelaysContainer(1),
				new EvseSetCpContainer(2),
				new EvseSetPpContainer(3)
			}, MeasureFlagsType.MeasureTypeText((ulong)(MeasureFlagsType.ReUn25V | MeasureFlagsType.Re3P), Measure.ReEvse)),

			new(new List<EventContainer>
			{new CrossSetRelaysContainer(1),
				new EvseSetCpContainer(2),
				new EvseSetPpContainer(3)
			}, MeasureFlagsType.MeasureTypeText((ulong)(MeasureFlagsType.ReUn50V | MeasureFlagsType.Re3P), Measure.ReEvse)),

			new(new List<EventContainer>
			{
				new CrossSetRelaysContainer(1),
				new EvseSetCpContainer(2),
				new EvseSetPpContainer(3)
			}, MeasureFlagsType.MeasureTypeText(0, Measure.DiagnosticEvse))
		};
		// Labels keep table order, so label i matches _EmcTests[i]. For example, index 3 is the
		// continuity entry that StartMeasure would send with relay argument 49.
		return _EmcTests.Select(x => x.Item2).ToList();
	}
	///<inheritdoc cref="IEmcOrders.GetMeasures"/>
	public EmcMeasureResults GetMeasures()
	{
		var measurementsContainer = _evse100CrossControlBoardController.GetMeasurmentsContainer();
		// The state word is read as a uint, and every flag below is tested against this single
		// value.
		var flags = measurementsContainer.GetValue<uint>(IdValueEnum.MeasurementsContainerStateFlags);

		var measureFlags = new List<bool>();
		var measureFlagNames = new List<string>();

		// Each enum member's value serves as a bit mask, and the flag counts as set when any of
		// its bits appear in the state word. Names and booleans are appended in step across the
		// three loops (out, then in, then mains), so equal indexes in the two lists describe the
		// same flag. Enum.GetValues yields the members sorted by value, not in declaration order.
		foreach (var flag in Enum.GetValues(typeof(LedSocketOutEnum)))
		{
			measureFlagNames.Add(((LedSocketOutEnum)flag).ToString());
			measureFlags.Add((flags & (uint)flag) != 0);
		}

		foreach (var flag in Enum.GetValues(typeof(LedSocketInEnum)))
		{
			measureFlagNames.Add(((LedSocketInEnum)flag).ToString());
			measureFlags.Add((flags & (uint)flag) != 0);
		}

		foreach (var flag in Enum.GetValues(typeof(LedSocketMainsEnum)))
		{
			measureFlagNames.Add(((LedSocketMainsEnum)flag).ToString());
			measureFlags.Add((flags & (uint)flag) != 0);
		}
		// Hands over the two parallel lists, whose lengths equal the total member count of the
		// three enums.
		_MeasuresResults.AddFlags(measureFlags, measureFlagNames);

		var doubleMeasures = new List<double>();

		var measureTexts = new List<string>();
		var measureNames = new List<string>();

		// Each of the five readings follows the same pattern: the raw float goes into
		// doubleMeasures, and its text goes into measureTexts. Positive or negative infinity is
		// shown with float.ToString, while any other value is formatted with its unit. The three
		// lists stay parallel, in the order CP_U_MINUS, CP_U_PLUS, PP_U, CP_FREQUENCY, CP_DUTY.
		var cpUg = measurementsContainer.GetValue<float>(IdValueEnum.CpUg);
		doubleMeasures.Add(cpUg);
		measureTexts.Add((float.IsInfinity(cpUg)) ? cpUg.ToString() : UnitsConverter.CreateCompleteValueFormat(measurementsContainer.GetValue<float>(IdValueEnum.CpUg), 4, false, Units.Volt));
		measureNames.Add("CP_U_MINUS");

		var cpUp = measurementsContainer.GetValue<float>(IdValueEnum.CpUp);
		doubleMeasures.Add(cpUp);
		measureTexts.Add((float.IsInfinity(cpUp)) ? cpUp.ToString() : UnitsConverter.CreateCompleteValueFormat(measurementsContainer.GetValue<float>(IdValueEnum.CpUp), 4, false, Units.Volt));
		measureNames.Add("CP_U_PLUS");

		var ppU = measurementsContainer.GetValue<float>(IdValueEnum.PpU);
		doubleMeasures.Add(ppU);
		measureTexts.Add((float.IsInfinity(ppU)) ? ppU.ToString() : UnitsConverter.CreateCompleteValueFormat(measurementsContainer.GetValue<float>(IdValueEnum.PpU), 4, false, Units.Volt));
		measureNames.Add("PP_U");

		var cpf = measurementsContainer.GetValue<float>(IdValueEnum.Cpf);
		doubleMeasures.Add(cpf);
		measureTexts.Add((float.IsInfinity(cpf)) ? cpf.ToString() : UnitsConverter.CreateCompleteValueFormat(measurementsContainer.GetValue<float>(IdValueEnum.Cpf), 4, false, Units.Hz));
		measureNames.Add("CP_FREQUENCY");

		var cpd = measurementsContainer.GetValue<float>(IdValueEnum.Cpd);
		doubleMeasures.Add(cpd);
		measureTexts.Add((float.IsInfinity(cpd)) ? cpd.ToString() : UnitsConverter.CreateCompleteValueFormat(measurementsContainer.GetValue<float>(IdValueEnum.Cpd), 4, false, Units.Percent));
		measureNames.Add("CP_DUTY");


		// All five readings share one local-time timestamp.
		_MeasuresResults.AddResult(doubleMeasures, measureTexts, measureNames, DateTime.Now);

		// FunctionName is overwritten with the name of the socket selected on the board. A byte
		// that matches no SocketOptions member shows up as its number, because Enum.ToString falls
		// back to the numeric value.
		_MeasuresResults.FunctionName = ((SocketOptions)measurementsContainer.GetValue<byte>(IdValueEnum.EvseSelSocket)).ToString();

		return _MeasuresResults;
	}
	///<inheritdoc cref="IEmcOrders.GetMeterIdentification"/>
	public string GetMeterIdentification()
	{
		DeviceDiscoveryResult deviceDiscoveryParameters = _evse100CrossControlBoardController.ObtainDeviceDiscoveryParameters();
		// Joins name and version with a hyphen; a name "A" and a version "2.1" give "A-2.1".
		return deviceDiscoveryParameters.DeviceName + "-" + deviceDiscoveryParameters.SoftwareVersion;
	}
	///<inheritdoc cref="IEmcOrders.ResetMeasureResults"/>
	public void ResetMeasureResults()
	{
		// Clears the same two lists that StartMeasure clears before it sends a test.
		_MeasuresResults.Measures.Clear();
		_MeasuresResults.Flags.Clear();
	}
	///<inheritdoc cref="IEmcOrders.SetLimit(int, double, double)"/>
	public void SetLimit(int indexOfFunction, double limitDown, double limitUp)
	{
		// The index selects an entry of Measures, not of _EmcTests. Such an entry exists only
		// after GetMeasures has added results since the last reset or StartMeasure.
		_MeasuresResults.Measures[indexOfFunction].LimitDown = limitDown;
		_MeasuresResults.Measures[indexOfFunction].LimitUp = limitUp;
	}
	///<inheritdoc cref="IEmcOrders.StartMeasure"/>
	public void StartMeasure(int indexOfFunction)
	{
		// Cleared first, so readings from an earlier function are not mixed with this one.
		_MeasuresResults.Measures.Clear();
		_MeasuresResults.Flags.Clear();


		// Needs the table from GetFunctionTypes; before that call, _EmcTests is null. The check on
		// Item1 allows entries without events, although every entry built here has three.
		if (_EmcTests[indexOfFunction].Item1 != null)
		{
			foreach (var operation in _EmcTests[indexOfFunction].Item1)
			{
				// Sent in list order: relays, then CP, then PP. The method returns after sending,
				// and results are read later through GetMeasures.
				_evse100CrossControlBoardController.SetEvent(operation);
			}
		}
	}
	///<inheritdoc cref="IEmcOrders.StopMeasure"/>
	public void StopMeasure()
	{
	}
	#endregion  //=========================================================================
}
