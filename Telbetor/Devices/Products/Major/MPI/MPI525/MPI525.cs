/*
 * Acts as the controller for one meter model and its serial transcoder, exposing discovery, RCD
 * generator tests, controller self-tests, coefficient storage, measurements, supply checks, port
 * access and measurement uncertainty. Nearly every member forwards to Realizer, the
 * MPI525SerialController held by the Product base, so all device traffic passes through that one
 * object and its serial port. A few methods change or fill in arguments before forwarding: channel
 * steering remaps two routes and the empty palette, and both integrator measurements supply fixed
 * parameters. Uncertainty is the exception: it goes to a static helper rather than to the
 * Realizer.
 */
using System;
using System.Collections.Generic;
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.FS;
using Telbetor.Devices.Products.Communication.FS.Families.MPI520;
using Telbetor.Devices.Products.Major.Properties;
using ReGenerationModesEnum = Telbetor.Devices.Products.Communication.FS.Families.MPI520.ReGenerationModesEnum;
using ReIntegrationModeEnum = Telbetor.Devices.Products.Communication.FS.Families.MPI520.ReIntegrationModeEnum;

namespace Telbetor.Devices.Products.Major.MPI.MPI525
{
	/// <summary>
	/// Contolador miernika MPI-525 wraz z transkoderem szeregowym.
	/// </summary>
	[ComponentDataStoragePlace("MPI525")]
	public class MPI525 : Product<MPI525SerialController>,IDiscoverableDeviceController, IRcdGenerator,
		IControllerTestability, ICoefficientsKnobOperation, IMeasures, ICheckSupply,IAccess,IUncertaintyOfMeasurement
	{
		
		#region IDiscoverableDeviceController Members

		/// <summary>
		/// Forwards the call and returns the Realizer's result as it is; this class adds no
		/// background handling of its own.
		/// </summary>
		public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
		{
			return Realizer.ObtainDeviceDiscoveryParametersInBackground();
		}

		public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
		{
			return Realizer.ObtainDeviceDiscoveryParameters();
		}

		public string ObtainDeviceName()
		{
			return Realizer.ObtainDeviceName();
		}

		#endregion

		#region IRcdGenerator Members
		/// <summary>
		/// Prtoduz rubocza
		/// </summary>
		/// <param name="signalType">Siglal type</param>
		/// <param name="periods">Ilość cykli</param>
		public void RcdGeneratorTest(SignalType signalType, double amplitude, double multiplier, bool correction, uint periods)
		{
			Realizer.RcdGeneratorTest(signalType, amplitude, multiplier, correction, periods);
		}

		/// <summary>
		/// Same operation as the overload above, but the caller names the current range and
		/// multiplier through enums instead of raw amplitude and multiplier values.
		/// </summary>
		public void RcdGeneratorTest(SignalType signalType, Communication.Eeprom.Families.MPI502.Enum.RcdCurrentRange currentRange, Communication.Eeprom.Families.MPI502.Enum.RCDMultiplier multiplier, bool correction, uint periods)
		{
			Realizer.RcdGeneratorTest(signalType, currentRange, multiplier, correction, periods);
		}
		#endregion

		#region IControllerTestability Members

		public ControllerTestResult TestOpenedControllerInBackground()
		{
			return Realizer.TestOpenedControllerInBackground();
		}

		public ControllerTestResult TestOpenedController()
		{
			return Realizer.TestOpenedController();
		}

		public ControllerTestResult TestClosedControllerInBackground()
		{
			return Realizer.TestClosedControllerInBackground();
		}

		public ControllerTestResult TestClosedController()
		{
			return Realizer.TestClosedController();
		}

		#endregion

		#region ICoefficientsKnobOperation Members

		/// <summary>
		/// Because index is passed by ref, the Realizer may change the caller's index as well as
		/// fill coeffA; the two- and three-coefficient overloads behave the same way.
		/// </summary>
		public void LoadCoeffcients(ref ushort index, out float coeffA)
		{
			Realizer.LoadCoeffcients(ref index, out coeffA);
		}

		public void LoadCoeffcients(ref ushort index, out float coeffA, out float coeffB)
		{
			Realizer.LoadCoeffcients(ref index, out coeffA, out coeffB);
		}

		public void LoadCoeffcients(ref ushort index, out float coeffA, out float coeffB, out float coeffC)
		{
			Realizer.LoadCoeffcients(ref index, out coeffA, out coeffB, out coeffC);
		}

		public ReadAllCoefficientsResult LoadAllCoefficients()
		{
			return Realizer.LoadAllCoefficients();
		}

		public void SaveCoeffcients(ushort index, float coeffA)
		{
			Realizer.SaveCoeffcients(index, coeffA);
		}

		public void SaveCoeffcients(ushort index, float coeffA, float coeffB)
		{
			Realizer.SaveCoeffcients(index, coeffA, coeffB);
		}

		public void SaveCoeffcients(ushort index, float coeffA, float coeffB, float coeffC)
		{
			Realizer.SaveCoeffcients(index, coeffA, coeffB, coeffC);
		}

		public void SaveGroupCoefficients(List<CoefficientGroup> coefficients)
		{
			Realizer.SaveGroupCoefficients(coefficients);
		}

		public ushort GetMemoryLocation(string parameterName)
		{
			return Realizer.GetMemoryLocation(parameterName);
		}

		/// <summary>
		/// A fixed identifier that is returned without contacting the device.
		/// </summary>
		public override int DeviceSystemId
		{
			get { return 7; }
		}

		public override string Name
		{
			// Read from the Resources class rather than from the Realizer, so it is available
			// before any connection exists.
			get { return Resources.MPI525; }
		}

		public KnobPositionResult GetKnobPosition()
		{
			return Realizer.GetKnobPosition();
		}

		public void SetRtc(byte day, byte month, ushort year, byte hours, byte minutes)
		{
			Realizer.SetRtc(day, month, year, hours, minutes);
		}

		public void SetSerialNumber(string serialNumber)
		{
			Realizer.SetSerialNumber(serialNumber);
		}

		public void WriteCalibratedSteps(byte step)
		{
			Realizer.WriteCalibratedSteps(step);
		}

		public void ClearMeterDataFlash()
		{
			Realizer.ClearMeterDataFlash();
		}

		#endregion

		#region IMeasures members
		/// <summary>
		/// Two routes are replaced before sending: ROUTE_RE_RE_I becomes ROUTE_ISO_U_NPE and
		/// ROUTE_RE_RE_U becomes ROUTE_ISO_I_NPE. Every other route passes through unchanged.
		/// </summary>
		public void SterringMeasureChannel(RouteEnum routeID, RangesPaletteEnum rangesID, byte range)
		{
			switch (routeID)
			{
				case RouteEnum.ROUTE_RE_RE_I:
					routeID = RouteEnum.ROUTE_ISO_U_NPE;
					break;
				case RouteEnum.ROUTE_RE_RE_U:
					routeID = RouteEnum.ROUTE_ISO_I_NPE;
					break;
			}

			// RANGE_PALETTE_NONE is never sent to the meter; it is replaced by the first palette,
			// RANGE_PALETTE_RE, so the call always carries a concrete palette.
			if (rangesID == RangesPaletteEnum.RANGE_PALETTE_NONE)
			{
				rangesID = RangesPaletteEnum.RANGE_PALETTE_RE;
			}
			// Route and palette go out as their numeric enum values cast to byte, so the values
			// the meter receives are the enums' underlying numbers.
			Realizer.SterringMeasureChannel((byte)routeID, (byte)rangesID, range);
		}
	
		/// <summary>
		/// The caller cannot choose the range or the channel number; they are always 50 and 4. For
		/// example, MeasureIntegrator(mode, 3, 200, 0, id) reaches the Realizer as (mode, 3, 200,
		/// 50, 4, 0, id).
		/// </summary>
		public double MeasureIntegrator(IntegrationModeEnum mode, byte count, ushort time, byte calibrate, ushort coeffID)
		{
			const byte range = 50;
			const byte chNum = 4;
			return Realizer.MeasureIntegrator(mode, count, time, range, chNum, calibrate, coeffID);
		}

		public void SterringGeneratorRe(ReGenerationModesEnum mode)
		{
			Realizer.SterringGeneratorRe(mode);
		}

		/// <summary>
		/// The mode only selects the time value: NORM_50_HZ gives 120 and NORM_60_HZ gives 100. Any
		/// other mode throws ArgumentOutOfRangeException before anything is sent to the device.
		/// </summary>
		public double MeasureIntegratorRe(ReIntegrationModeEnum mode)
		{
			ushort time1;
			switch (mode)
			{
				case ReIntegrationModeEnum.NORM_50_HZ:
					time1 = 120;
					break;
				case ReIntegrationModeEnum.NORM_60_HZ:
					time1 = 100;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
			// The mode itself is not forwarded. The Realizer always receives 1, 12 and 100
			// together with channel 4, and only time1 varies.
			return Realizer.MeasureIntegratorRe(1, 12, time1, 100, 4);
		}
		
		public RmsAvgResult MeasureADS7822(ushort samplesNum, uint samplesInterval, byte count)
		{
			return Realizer.MeasureADS7822(samplesNum, samplesInterval, count);
		}

		public double MeasureBattery()
		{
			return Realizer.MeasureBattery();
		}

		/// <summary>
		/// The route, the generate flag and the delay in milliseconds are passed on unchanged, and
		/// the Realizer's result is returned.
		/// </summary>
		public LoopVoltageMeasurementResult MeasureVoltageLoop(LoopRouteSetEnum LNRoute, byte generate, ushort delayms)
		{
			return Realizer.MeasureVoltageLoop(LNRoute, generate, delayms);
		}

		public RBeepRContResistanceMeasurementResult MeasureRBeepRContResistance(RBeepRContSettingEnum setting)
		{
			return Realizer.MeasureRBeepRContResistance(setting);
		}

		public void RcdGeneratorCalibration(SignalType signalType, byte shunt, uint amplitude, uint offset, uint count)
		{
			Realizer.RcdGeneratorCalibration(signalType, shunt, amplitude, offset, count);
		}

		public void MeasureComfirmation()
		{
			Realizer.MeasureComfirmation();
		}

		public double RcdRe(byte shunt, byte range, float current)
		{
			return Realizer.RcdRe(shunt, range, current);
		}

		/// <summary>
		/// The Realizer fills both temperature readings through the out parameters; this method
		/// does not check their values.
		/// </summary>
		public void CheckTempLoop(out ushort temperatureZ, out ushort temperatureRCD)
		{
			Realizer.CheckTempLoop(out temperatureZ, out temperatureRCD);
		}

		/// <summary>
		/// The out value up is produced by the Realizer; every other argument is passed through as
		/// given.
		/// </summary>
		public void RpeLoop(LoopRouteSetEnum lnroute, byte range, byte shunt, uint current, byte cycleCount, byte intCycleCount, out int up)
		{
			Realizer.RpeLoop(lnroute, range, shunt, current, cycleCount, intCycleCount, out up);
		}

		public void RisoDAC(ushort dacValue, byte range)
		{
			Realizer.RisoDAC(dacValue, range);
		}

		public void RisoUHV(ushort dacValue, byte range)
		{
			Realizer.RisoUHV(dacValue, range);
		}

		public double GetMeasureResult()
		{
			return Realizer.GetMeasureResult();
		}

		public void RisoCurrent(byte range, out double voltage, out double current)
		{
			Realizer.RisoCurrent(range, out voltage, out current);
		}

		public double CurrentClamps(byte range)
		{
			return Realizer.CurrentClamps(range);
		}

		public void SteeringAutoIso(ushort current, out ushort converterResult)
		{
			Realizer.SteeringAutoIso(current, out converterResult);
		}

		#endregion

		#region Check supply
		/// <summary>
		/// Returns the Realizer's supply report without changing it.
		/// </summary>
		public CheckSupplyResult CheckSupply()
		{
			return Realizer.CheckSupply();
		}

		#endregion

		#region IAccess
		/// <summary>
		/// Open and Close act directly on Realizer.SerialPort and return its success flag, whereas
		/// InitializeSerialPort below goes through the Realizer's own method.
		/// </summary>
		public bool Open()
		{
			return Realizer.SerialPort.Open();
		}
		public bool Close()
		{
			return Realizer.SerialPort.Close();
		}
		#endregion

		public bool InitializeSerialPort()
		{
			return Realizer.InitializeSerialPort();
		}
		public void EnterCalibration()
		{

		}
		public void EnterUserMode()
		{

		}
		/// <summary>
		/// Runs a fresh synchronous discovery on every call and reports its OperationResult, so a
		/// device that answers discovery counts as being in calibration mode.
		/// </summary>
		public bool CheckCalibrationMode()
		{
			return this.ObtainDeviceDiscoveryParameters().OperationResult;
		}
		/// <summary>
		/// Delegates to CheckCalibrationMode, so checking mode and calibration mode always report
		/// the same result.
		/// </summary>
		public bool CheckCheckingMode()
		{
			return this.CheckCalibrationMode();
		}

		/// <summary>
		/// Computed by the static UncertaintyOfMeasurement helper from the value and the function
		/// alone; the Realizer is not used.
		/// </summary>
		public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
		{
			return UncertaintyOfMeasurement.UncertaintyMPI525(measurmentValue, measurementFunction);
		}
	}
}
