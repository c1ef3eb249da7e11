/*
 * Simulates a flash-test board: events start, stop or reset a pre-test, a fast flash test or a
 * ramped flash test, and each GetMeasurementContainer poll turns stored fake values into fresh
 * readings in one shared MeasurementsContainer. One stopwatch drives the test state and the ramp
 * phases. Start events restart it; errors, warnings, a missing adapter or a stop event stop it.
 * WriteErrorsToFakeDevice sets error, warning and adapter-state keys that the next poll reads. The
 * expected order is SetEvent to start a test, optional fake writes, then repeated polls.
 */
using System.Collections;
using System.Diagnostics;
using System.Linq;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;
using Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01
{
	using System;


/// <summary>
/// Summary description for FT01FlashTestBoardVirtualMeasurementContainer.
/// </summary>
public class FT01FlashTestBoardVirtualMeasurementContainer
{
	#region Private members
	/// <summary>
	/// Set from bit 0 of the start event's test byte; when true, a poll whose FT_I1 exceeds
	/// _iHvLimit reports test state 7.
	/// </summary>
	private bool _interruptOnBreakDown; 
	private readonly FtFakeContainer _ftFakeContainer; 
	/// <summary>
	/// Started at construction; its elapsed time gives MEASURE_EXEC_TIME_MS, ends a test (state 1
	/// becomes 2) and picks the ramp phase.
	/// </summary>
	private readonly Stopwatch _sw = Stopwatch.StartNew(); 
	/// <summary>
	/// Times are in seconds and stay NaN until a start event sets them; any comparison with NaN is
	/// false, so a poll then reports state 2.
	/// </summary>
	private float _dwellTime = Single.NaN; 
	private float _riseTime = Single.NaN; 
	private float _fallTime = Single.NaN; 
	/// <summary>
	/// _i1 and _i2 keep the currents drawn in earlier ramp phases, so later phases repeat them
	/// unchanged.
	/// </summary>
	private float _i1 = Single.NaN; 
	private float _i2 = Single.NaN; 
	private float _iHvLimit = Single.NaN; 
		 
		#endregion Private members
    #region Constructor
    public MeasurementsContainer MeasurementsContainer { get; private set; } = new(Array.Empty<byte>()); 

        #endregion Constructor

    /// <summary>
    /// The adapter state is set to 1 before ClearAll, which keeps that key while clearing test ids,
    /// error codes and results and setting test state 0.
    /// </summary>
    public FT01FlashTestBoardVirtualMeasurementContainer() 
	{ 
		_ftFakeContainer = new (); 
		this.MeasurementsContainer.AddToContainer(IdValueEnum.GENERIC_ADAPTER_STATE, (byte) 1); 
		this.ClearAll(); 
	} 

	public float FakeMeasurementRead(int measurementType)
	{
		return (float) this._ftFakeContainer.FakeValues[(FtFakeDeviceMeasurements) measurementType];
	}

	public void FakeMeasurementWrite(int measurementType, float measValue)
	{
		this._ftFakeContainer.AddToFakeValues((FtFakeDeviceMeasurements) measurementType, measValue);
	}

	public void WriteErrorsToFakeDevice(ushort programError, ushort systemErrors, ushort chargingErrors,
		ushort chargingFlags, uint resultsFlags, ushort statusFlags, ushort batteryState, ushort warnings)
	{
		// A zero code removes the key, so passing 0 clears a program error.
		if (programError > 0)
			this.MeasurementsContainer.AddToContainer(IdValueEnum.PROGRAM_ERROR_CODE, programError);
		else
			this.MeasurementsContainer.RemoveKeyFromContainer(IdValueEnum.PROGRAM_ERROR_CODE);

		if (FtFakeContainer.ListOfDisplayErrors.Contains((ErrorDisplay) systemErrors))
		{
			switch ((ErrorDisplay) systemErrors)
			{
				case ErrorDisplay.COMMUNICATION:
					this._sw.Stop();
					this.MeasurementsContainer.AddToContainer(IdValueEnum.TEST_COMM_ERROR_CODE, 0);
					break;

				case ErrorDisplay.INIT_TEST:
					this._sw.Stop();
					this.MeasurementsContainer.AddToContainer(IdValueEnum.INIT_TEST_ERROR_CODE, 0);
					break;
				case ErrorDisplay.NONE:
				default:
					this.MeasurementsContainer.RemoveKeyFromContainer(IdValueEnum.INIT_TEST_ERROR_CODE);
					this.MeasurementsContainer.RemoveKeyFromContainer(IdValueEnum.TEST_COMM_ERROR_CODE);
					break;
			}
		}

		// Only chargingFlags == 1 marks the adapter present; any other value writes 0, and the
		// next poll of a flash test then reports state 10 and stops the stopwatch.
		this.MeasurementsContainer.AddToContainer(IdValueEnum.GENERIC_ADAPTER_STATE, chargingFlags == 0x01 ? (byte) 1 : (byte) 0x00);

		// Zero warnings, or warnings not in the list, leave both warning codes as they were.
		if (warnings > 0 && FtFakeContainer.ListOfMeterStateWarningsErrors.Contains((MeterState) warnings))
		{
			switch ((MeterState) warnings)
			{
				case MeterState.Idle:
					this.MeasurementsContainer.RemoveKeyFromContainer(IdValueEnum.FT_WARNING_HARDWARE_OC_ERROR_CODE);
					this.MeasurementsContainer.RemoveKeyFromContainer(IdValueEnum.FT_WARNING_SHORTCURCUIT_ERROR_CODE);

					break;
				case MeterState.WarningHardwareOverCurrent:
					this._sw.Stop();
					this.MeasurementsContainer.AddToContainer(IdValueEnum.FT_WARNING_HARDWARE_OC_ERROR_CODE, 0);
					break;
				case MeterState.WarningShortCircuit:
					this._sw.Stop();
					this.MeasurementsContainer.AddToContainer(IdValueEnum.FT_WARNING_SHORTCURCUIT_ERROR_CODE, 0);
					break;
			}
		}
	}

	public MeasurementsContainer GetMeasurementContainer()
	{
		// Which branch runs depends on the test id key that SetEvent left in the container; the
		// pre-test id is checked first.
		Hashtable resultsHashtable = this.MeasurementsContainer.ContainerResults;
		           
		float? voltage = ((float) this._ftFakeContainer.FakeValues[FtFakeDeviceMeasurements.Uiso]); 
		// Currents are scaled by 10000 so the integer range given to Random.Next keeps four
		// decimal places, and results are divided back by 10000.
		float? i1 = ((float) this._ftFakeContainer.FakeValues[FtFakeDeviceMeasurements.Ihv]) * 10000; 
		float? i2 = ((float) this._ftFakeContainer.FakeValues[FtFakeDeviceMeasurements.Ir]) * 10000; 
		float? i3 = ((float) this._ftFakeContainer.FakeValues[FtFakeDeviceMeasurements.Ic]) * 10000; 
		float? i4 = ((float) this._ftFakeContainer.FakeValues[FtFakeDeviceMeasurements.I1]) * 10000; 
		float? i5 = ((float) this._ftFakeContainer.FakeValues[FtFakeDeviceMeasurements.I2]) * 10000; 
		float? i6 = ((float) this._ftFakeContainer.FakeValues[FtFakeDeviceMeasurements.I3]) * 10000; 
		// Given in percent: 5 becomes 0.05, so each reading is drawn from about 95 % to 105 % of
		// its set value, with Next excluding the upper bound.
		float? percentMaxPercisionFluctuation = ((float) this._ftFakeContainer.FakeValues[FtFakeDeviceMeasurements.PercentFluctuation]) / 100; 
		float? adapterCode = ((float) this._ftFakeContainer.FakeValues[FtFakeDeviceMeasurements.AdapterCode]); 
		float? adapterState = ((float) this._ftFakeContainer.FakeValues[FtFakeDeviceMeasurements.AdapterState]); 
		#region AdapterCode
		if ((int) adapterCode > 0)
		{
			// A nonzero adapter code reports type 2 when AdapterState is nonzero and 1 otherwise;
			// a zero code reports 0.
			this.MeasurementsContainer.AddToContainer(IdValueEnum.GENERIC_ADAPTER_TYPE, (int) adapterState > 0 ? (byte) 2 : (byte) 0x01);		                                                                                                                                                                                                               
		}
		else
		{
			this.MeasurementsContainer.AddToContainer(IdValueEnum.GENERIC_ADAPTER_TYPE,(byte)  0x0);
		}
		#endregion AdapterCode

		Random rand = new();
		// In the pre-test, every poll reports PreU, an IR of 0 and state 1; nothing in this branch
		// ends it.
		if (resultsHashtable.Contains(IdValueEnum.FT_ID_PRE_TEST))
		{
				
         float preU = (float) this._ftFakeContainer.FakeValues[FtFakeDeviceMeasurements.PreU]; 
         resultsHashtable[IdValueEnum.PRE_TEST_IR] = 0.0f; 
			resultsHashtable[IdValueEnum.PRE_TEST_U] = preU;
            resultsHashtable[IdValueEnum.GENERIC_TEST_STATE] = (byte) 1;
         } 
		else if (resultsHashtable.Contains(IdValueEnum.FT_ID_FLASH_TEST_FAST)) 
		{ 
			// The test is running (1) while the stopwatch runs and has not passed _dwellTime
			// seconds, and ended (2) otherwise.
			byte testState = this._sw.IsRunning && this._sw.Elapsed.TotalSeconds <= this._dwellTime ? (byte) 1 : (byte) 2;
			resultsHashtable[IdValueEnum.GENERIC_TEST_STATE] = testState;
			// A missing adapter overrides the state with 10 and stops the timer.
			if ((byte)resultsHashtable[IdValueEnum.GENERIC_ADAPTER_STATE] == 0) 
			{ 
				this._sw.Stop(); 
				this.MeasurementsContainer.AddToContainer(IdValueEnum.GENERIC_TEST_STATE, (byte) 10);
			} 
			// Readings are drawn only while the container reports neither an error count nor a
			// warning count; otherwise state 3 is reported and the timer stops.
			if (this.MeasurementsContainer.ErrorsCount == null && this.MeasurementsContainer.WarningsCount == null) 
			{ 
				// A NaN set value is passed through as NaN; otherwise an integer is drawn within
				// the fluctuation band.
				resultsHashtable[IdValueEnum.FT_U_IDLE] = float.IsNaN(voltage.Value)
					? voltage
					: rand.Next((int) (voltage.Value * (1 - percentMaxPercisionFluctuation.Value)),
						(int) (voltage.Value * (1 + percentMaxPercisionFluctuation.Value))); 
				resultsHashtable[IdValueEnum.FT_I1] = float.IsNaN(i1.Value)
					? i1
					: (float?)rand.Next((int)(i1.Value * (1 - percentMaxPercisionFluctuation.Value)),
						                             (int)(i1.Value * (1 + percentMaxPercisionFluctuation.Value))) / 10000; 
				resultsHashtable[IdValueEnum.FT_I2] = float.IsNaN(i2.Value)
					? i2
					: (float?) rand.Next((int) (i2.Value * (1 - percentMaxPercisionFluctuation.Value)),
						(int) (i2.Value * (1 + percentMaxPercisionFluctuation.Value))) / 10000; 
				resultsHashtable[IdValueEnum.FT_I3] = float.IsNaN(i3.Value)
					? i3
					: (float?) rand.Next((int) (i3.Value * (1 - percentMaxPercisionFluctuation.Value)),
						(int) (i3.Value * (1 + percentMaxPercisionFluctuation.Value))) / 10000; 
				resultsHashtable[IdValueEnum.MEASURE_EXEC_TIME_MS] = (uint) this._sw.Elapsed.TotalMilliseconds;
				resultsHashtable[IdValueEnum.FT_I_BREAKDOWN] = (Single) this._ftFakeContainer.FakeValues[FtFakeDeviceMeasurements.Ibreakdown]; 
				resultsHashtable[IdValueEnum.FT_U_BREAKDOWN] = (Single) this._ftFakeContainer.FakeValues[FtFakeDeviceMeasurements.Ubreakdown]; 
					
				 // The check uses the freshly drawn FT_I1, and state 7 replaces whatever state was
				 // set above.
				 if (this._interruptOnBreakDown && ((Single?) resultsHashtable[IdValueEnum.FT_I1] > this._iHvLimit)) 
				 {
					 resultsHashtable[IdValueEnum.GENERIC_TEST_STATE] = (byte) 7;
				 }
				 
			} 
			else 
			{   
				resultsHashtable[IdValueEnum.GENERIC_TEST_STATE] = (byte) 3;
				resultsHashtable[IdValueEnum.MEASURE_EXEC_TIME_MS] = (uint) this._sw.Elapsed.TotalMilliseconds; 
				this._sw.Stop(); 
			} 
		} 
		else if (resultsHashtable.Contains(IdValueEnum.FT_ID_FLASH_TEST)) 
		{ 
			// The ramp test lasts rise + dwell + fall seconds; with rise 2, dwell 5 and fall 3,
			// state 1 holds up to 10 s.
			byte testState = this._sw.IsRunning && this._sw.Elapsed.TotalSeconds <= this._dwellTime + this._riseTime + this._fallTime ? (byte) 1 : (byte) 2; 
			resultsHashtable[IdValueEnum.GENERIC_TEST_STATE] = testState;
			if ((byte) resultsHashtable[IdValueEnum.GENERIC_ADAPTER_STATE] == 0) 
			{ 
				this._sw.Stop(); 
				this.MeasurementsContainer.AddToContainer(IdValueEnum.GENERIC_TEST_STATE, (byte) 10); 
			} 
			if (this.MeasurementsContainer.ErrorsCount == null && this.MeasurementsContainer.WarningsCount == null) 
			{
				resultsHashtable[IdValueEnum.MEASURE_EXEC_TIME_MS] = (uint) this._sw.Elapsed.TotalMilliseconds; 
				// The phase is chosen from the total elapsed time in seconds.
				if (this._sw.Elapsed.TotalSeconds <= this._riseTime) 
				{
					// Rise phase: the drawn voltage is scaled by elapsed/rise, so 1 s into a 2 s
					// rise it is about half. The current drawn here is kept in _i1 for the later
					// phases.
					resultsHashtable[IdValueEnum.FT_U_IDLE] =  float.IsNaN(voltage.Value) ? voltage : rand.Next((int) (voltage.Value * (1 - percentMaxPercisionFluctuation.Value)),
						(int) (voltage.Value * (1 + percentMaxPercisionFluctuation.Value))) * ((float) this._sw.Elapsed.TotalSeconds / this._riseTime); 
					resultsHashtable[IdValueEnum.FT_I_DWELL] =  float.IsNaN(i4.Value) ? i4 : (float?) rand.Next((int) (i4.Value * (1 - percentMaxPercisionFluctuation.Value)),
						(int) (i4.Value * (1 + percentMaxPercisionFluctuation.Value))) / 10000; 
					this._i1 = (Single) resultsHashtable[IdValueEnum.FT_I_DWELL]; 
					resultsHashtable[IdValueEnum.FT_I_RAMP] = Single.NaN; 
					resultsHashtable[IdValueEnum.FT_I_FALL] = Single.NaN; 
				} 
				else if (this._sw.Elapsed.TotalSeconds <= this._dwellTime + this._riseTime) 
				{ 

					// Dwell phase, for rise < t <= rise + dwell: full-band voltage, the last rise
					// current repeated, and a fresh ramp current kept in _i2.
					resultsHashtable[IdValueEnum.FT_U_IDLE] =  float.IsNaN(voltage.Value)
						? voltage
						: rand.Next((int) (voltage.Value * (1 - percentMaxPercisionFluctuation.Value)),
							(int) (voltage.Value * (1 + percentMaxPercisionFluctuation.Value))); 
					resultsHashtable[IdValueEnum.FT_I_DWELL] = this._i1; 
					resultsHashtable[IdValueEnum.FT_I_RAMP] =  float.IsNaN(i5.Value) ? i5 : (float?) rand.Next((int) (i5.Value * (1 - percentMaxPercisionFluctuation.Value)),
						(int) (i5.Value * (1 + percentMaxPercisionFluctuation.Value))) / 10000; 
					this._i2 = (Single) resultsHashtable[IdValueEnum.FT_I_RAMP]; 
				} 
				else 
				{ 
					 // Fall phase: the voltage is scaled by 1 - t/total; with rise 2, dwell 5 and
					 // fall 3, at t = 8 s the factor is 0.2.
					 resultsHashtable[IdValueEnum.FT_U_IDLE] =  float.IsNaN(voltage.Value) ? voltage : rand.Next((int) (voltage.Value * (1 - percentMaxPercisionFluctuation.Value)),
						(int) (voltage.Value * (1 + percentMaxPercisionFluctuation.Value))) * (1 - (float) this._sw.Elapsed.TotalSeconds / (this._dwellTime + this._riseTime + this._fallTime)); 
					resultsHashtable[IdValueEnum.FT_I_DWELL] = this._i1; 
					resultsHashtable[IdValueEnum.FT_I_RAMP] = this._i2; 
					resultsHashtable[IdValueEnum.FT_I_FALL] =  float.IsNaN(i6.Value) ? i6 : (float?) rand.Next((int) (i6.Value * (1 - percentMaxPercisionFluctuation.Value)),
						(int) (i6.Value * (1 + percentMaxPercisionFluctuation.Value))) / 10000; 
				} 
				// Once the total time is reached, the voltage reverts to the unscaled set value.
				if (this._sw.Elapsed.TotalSeconds >= this._dwellTime + this._riseTime + this._fallTime) 
				{ 
					resultsHashtable[IdValueEnum.FT_U_IDLE] = voltage; 
				} 
				// FT_I1 to FT_I3 and the breakdown values are reported in every phase.
				resultsHashtable[IdValueEnum.FT_I1] = float.IsNaN(i1.Value)
					? i1
					: (float?)rand.Next((int)(i1.Value * (1 - percentMaxPercisionFluctuation.Value)),
						                             (int)(i1.Value * (1 + percentMaxPercisionFluctuation.Value))) / 10000; 
				resultsHashtable[IdValueEnum.FT_I2] = float.IsNaN(i2.Value)
					? i2
					: (float?) rand.Next((int) (i2.Value * (1 - percentMaxPercisionFluctuation.Value)),
						(int) (i2.Value * (1 + percentMaxPercisionFluctuation.Value))) / 10000;
				resultsHashtable[IdValueEnum.FT_I3] = float.IsNaN(i3.Value)
					? i3
					: (float?) rand.Next((int) (i3.Value * (1 - percentMaxPercisionFluctuation.Value)),
						(int) (i3.Value * (1 + percentMaxPercisionFluctuation.Value))) / 10000;
				resultsHashtable[IdValueEnum.FT_I_BREAKDOWN] = (Single) this._ftFakeContainer.FakeValues[FtFakeDeviceMeasurements.Ibreakdown]; 
				resultsHashtable[IdValueEnum.FT_U_BREAKDOWN] = (Single) this._ftFakeContainer.FakeValues[FtFakeDeviceMeasurements.Ubreakdown]; 
				if (this._interruptOnBreakDown && ((Single?) resultsHashtable[IdValueEnum.FT_I1] > this._iHvLimit)) 
                 { 
                     resultsHashtable[IdValueEnum.GENERIC_TEST_STATE] = (byte) 7;
                 } 
			} 
			else 
			{ 
				resultsHashtable[IdValueEnum.GENERIC_TEST_STATE] = (byte) 3;  
				resultsHashtable[IdValueEnum.MEASURE_EXEC_TIME_MS] = (uint) this._sw.Elapsed.TotalMilliseconds; 
				this._sw.Stop(); 
			} 
		} 

		return this.MeasurementsContainer;
	}

	/// <summary>
	/// Each event type is checked separately. Start events record the timing and limit, swap the
	/// test id key so that one test branch matches in GetMeasurementContainer, and set state 1.
	/// </summary>
	public void SetEvent(EventContainer eventContainer)
	{
		if(eventContainer is StartPreFlashTestEventContainer)
		{
			// The pre-test adds its id without removing the others; it still wins because
			// GetMeasurementContainer checks it first.
			this.MeasurementsContainer.AddToContainer(IdValueEnum.FT_ID_PRE_TEST, 0);
			this.MeasurementsContainer.ContainerResults[IdValueEnum.GENERIC_TEST_STATE] = (byte) 1;
		}

		if(eventContainer is StartFlashTestFastEventContainer or StartFlashTestFastInfiniteEventContainer)
		{
			// e.g. a test byte of 0x03 enables the interrupt and 0x02 does not. Casts from the
			// Hashtable unbox, so HV_LIMIT must hold a boxed float.
			this._interruptOnBreakDown = ((byte)eventContainer.ContainerResults[IdValueEnum.FT_ID_FLASH_TEST_FAST] & 0x01) > 0;
			this._iHvLimit = (float) eventContainer.ContainerResults[IdValueEnum.HV_LIMIT];
			this._sw.Restart();
			// Without TEST_TIME, the dwell defaults to 65535 s; the fast test reads only the dwell
			// time.
			this._dwellTime = eventContainer.ContainerResults.Contains(IdValueEnum.TEST_TIME) ? (float) eventContainer.ContainerResults[IdValueEnum.TEST_TIME] : 65535;
			this.MeasurementsContainer.RemoveKeyFromContainer(IdValueEnum.FT_ID_PRE_TEST);
			this.MeasurementsContainer.RemoveKeyFromContainer(IdValueEnum.FT_ID_FLASH_TEST);
			this.MeasurementsContainer.AddToContainer(IdValueEnum.FT_ID_FLASH_TEST_FAST, 0);
			this.MeasurementsContainer.ContainerResults[IdValueEnum.GENERIC_TEST_STATE] = (byte) 1;
		}

		if(eventContainer is StartFlashTestRampEventContainer)
		{
			this._interruptOnBreakDown = ((byte)eventContainer.ContainerResults[IdValueEnum.FT_ID_FLASH_TEST] & 1) > 0;
			this._iHvLimit = (float) eventContainer.ContainerResults[IdValueEnum.HV_LIMIT];
			this._sw.Restart();
			// The ramp test needs TEST_TIME, FT_RISE_TIME and FT_FALL_TIME as boxed floats in the
			// event.
			this._dwellTime = (float) eventContainer.ContainerResults[IdValueEnum.TEST_TIME];
			this._riseTime = (float) eventContainer.ContainerResults[IdValueEnum.FT_RISE_TIME];
			this._fallTime = (float) eventContainer.ContainerResults[IdValueEnum.FT_FALL_TIME];
			this.MeasurementsContainer.RemoveKeyFromContainer(IdValueEnum.FT_ID_PRE_TEST);
			this.MeasurementsContainer.RemoveKeyFromContainer(IdValueEnum.FT_ID_FLASH_TEST_FAST);
			this.MeasurementsContainer.AddToContainer(IdValueEnum.FT_ID_FLASH_TEST, 0);
			this.MeasurementsContainer.ContainerResults[IdValueEnum.GENERIC_TEST_STATE] = (byte) 1;
		}

		if(eventContainer is FinalEventContainer)
		{
			// Reset stops and zeroes the stopwatch; ClearAll then restores NaN results and state 0
			// but keeps the fake values.
			this._sw.Reset();
			this.ClearAll();
		}
		if(eventContainer is InitEventContainer)
		{
			// Init also restores the default fake values and marks the adapter present again.
			this._sw.Restart();
			this._ftFakeContainer.SetDefaultFakeValues();
			this.ClearAll();
			this.MeasurementsContainer.AddToContainer(IdValueEnum.GENERIC_ADAPTER_STATE, (byte) 1);
		}

		if(eventContainer is StopEventContainer)
		{
			// Once the stopwatch has stopped, later polls of a flash test compute state 2.
			this._sw.Stop();
			this.MeasurementsContainer.ContainerResults[IdValueEnum.GENERIC_TEST_STATE] = (byte) 2;
		}
	}   

	private void ClearAll() 
	{ 
		this._dwellTime = Single.NaN; 
		this.MeasurementsContainer.RemoveKeyFromContainer(IdValueEnum.PROGRAM_ERROR_CODE); 
		this.MeasurementsContainer.RemoveKeyFromContainer(IdValueEnum.FT_WARNING_SHORTCURCUIT_ERROR_CODE); 
		this.MeasurementsContainer.RemoveKeyFromContainer(IdValueEnum.FT_WARNING_HARDWARE_OC_ERROR_CODE); 
		this.MeasurementsContainer.RemoveKeyFromContainer(IdValueEnum.FT_ID_PRE_TEST); 
		this.MeasurementsContainer.RemoveKeyFromContainer(IdValueEnum.FT_ID_FLASH_TEST_FAST); 
		this.MeasurementsContainer.RemoveKeyFromContainer(IdValueEnum.FT_ID_FLASH_TEST); 
		this.MeasurementsContainer.RemoveKeyFromContainer(IdValueEnum.INIT_TEST_ERROR_CODE); 
		this.MeasurementsContainer.RemoveKeyFromContainer(IdValueEnum.TEST_COMM_ERROR_CODE); 
		this.ClearResults(); 
		this.MeasurementsContainer.ContainerResults[IdValueEnum.GENERIC_TEST_STATE] = (byte) 0;  
	} 

	/// <summary>
	/// Results return to NaN, execution time to 0 and adapter type to 0, so a poll before any test
	/// shows no readings.
	/// </summary>
	private void ClearResults() 
	{ 
		this.MeasurementsContainer.AddToContainer(IdValueEnum.GENERIC_ADAPTER_TYPE, (byte) 0x0);								             
		this.MeasurementsContainer.ContainerResults[IdValueEnum.FT_I3] = Single.NaN; 
		this.MeasurementsContainer.ContainerResults[IdValueEnum.FT_I2] = Single.NaN; 
		this.MeasurementsContainer.ContainerResults[IdValueEnum.FT_I1] = Single.NaN; 
		this.MeasurementsContainer.ContainerResults[IdValueEnum.FT_U_IDLE] = Single.NaN; 
		this.MeasurementsContainer.ContainerResults[IdValueEnum.PRE_TEST_IR] = Single.NaN; 
		this.MeasurementsContainer.ContainerResults[IdValueEnum.MEASURE_EXEC_TIME_MS] = (uint) 0; 
		this.MeasurementsContainer.ContainerResults[IdValueEnum.FT_I_BREAKDOWN] = Single.NaN; 
		this.MeasurementsContainer.ContainerResults[IdValueEnum.FT_U_BREAKDOWN] = Single.NaN; 
		this.MeasurementsContainer.ContainerResults[IdValueEnum.TEST_FLASH_VOLTAGE] = Single.NaN; 
		this.MeasurementsContainer.ContainerResults[IdValueEnum.FT_I1] = Single.NaN; 
		this.MeasurementsContainer.ContainerResults[IdValueEnum.FT_I_BREAKDOWN] = Single.NaN; 
		this.MeasurementsContainer.ContainerResults[IdValueEnum.FT_U_BREAKDOWN] = Single.NaN;  
		this.MeasurementsContainer.ContainerResults[IdValueEnum.FT_I_DWELL] = Single.NaN;  
		this.MeasurementsContainer.ContainerResults[IdValueEnum.FT_I_RAMP] = Single.NaN; 
		this.MeasurementsContainer.ContainerResults[IdValueEnum.FT_I_FALL] = Single.NaN; 
	}                                                                    
	
	/// <summary>
	/// With no frame, the setup carries only a counters container built from null.
	/// </summary>
	public SetupContainerBase GetSetup()
	{
		return new FT01SetupContainer(null);
	}
}
} 
