/*
 * Adapts a PAT815 meter to many device interfaces by forwarding nearly every call to the serial
 * controller held in the inherited Realizer, cast to PAT815SerialController over
 * PAT815SerialPortCommunication and PAT815FrameBuilder. The class keeps no state of its own. Each
 * forwarding call casts Realizer again, so if Realizer ever held another type, each such call
 * would throw InvalidCastException. PAT805-typed calibration values are first converted by the
 * controller into PAT815 values and then take the same path as native PAT815 calls. A few members
 * do not reach the controller: the mode checks reuse device discovery, Uncertainty is computed
 * locally, SetMeterType does nothing, and welder voltage, Il, auto-zero Rpe and the
 * next-calibration read are left abstract for subclasses.
 */
using System;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT805;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815.Enums;

namespace Telbetor.Devices.Products.Major.PAT.PAT815
{
	/// <summary>
	/// Generic over the serial controller type, which must derive from
	/// PAT815PatternSerialController and have a parameterless constructor. The type arguments
	/// passed to EepromProductPattern fix the port communication and frame builder to the PAT815
	/// ones, the same pairing every cast below assumes. Both the PAT815 and PAT805 relay, measure
	/// and calibration interfaces are implemented, so code written against either interface set can
	/// drive this meter.
	/// </summary>
	public abstract class PAT815Pattern<TSerialController> :
		EepromProductPattern<TSerialController,
			PAT815SerialPortCommunication<PAT815FrameBuilder>,
			PAT815FrameBuilder>,
		IHV,
		Communication.Eeprom.Families.PAT.PAT8XX.PAT815.IRelay,
		Communication.Eeprom.Families.PAT.PAT8XX.PAT805.IRelay,
		Communication.Eeprom.Families.PAT.PAT8XX.PAT815.IMeasure,
		Communication.Eeprom.Families.PAT.PAT8XX.PAT805.IMeasure,
		Communication.Eeprom.Families.PAT.PAT8XX.PAT815.IRcdGenerator,
		ISetRtc,
		IObtainPCBVersion,
		ISetMacAddress,
		IPatMeasurmentResult,
		IPat815Calibration,
		IPat805Calibration,
		IMemoryDeviceParameter,
		IDiscoverableDeviceController,
		ISerialNumber,
		IUpdateCRC,
		IAccess,
		IUncertaintyOfMeasurement,
		INextCalibrationDate
		where TSerialController : PAT815PatternSerialController, new()
	{
		public void SetMeasureChannel(byte range, CalibratedValue calibratedValue)
		{
			((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
				.SetMeasureChannel(range, (byte)calibratedValue);
		}

		public void SetRelay(CalibratedValue calibratedValue)
		{
			((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
				.SetRelay((byte)calibratedValue);
		}

		public void SetOff(CalibratedValue calibratedValue)
		{
			((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
				.SetOff((byte)calibratedValue);
		}

		public void SetOneRelay(RelaysEnum relay)
		{
			((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
				.SetOneRelay(relay);
		}

		public void SetRelaysCollection(System.Collections.ObjectModel.Collection<RelaysEnum> relaysCollection)
		{
			((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
				.SetRelaysCollection(relaysCollection);
		}

		public void SetMeasureChannel(byte range, Communication.Eeprom.Families.PAT.PAT8XX.PAT805.Enums.CalibratedValue calibratedValue)
		{
			// The controller translates the PAT805 value into the PAT815 CalibratedValue. That
			// result goes to the PAT815 overload above, which casts it to a byte. The range byte
			// is passed through unchanged.
			SetMeasureChannel(range,
				((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
					.DecodeCalibratedValueToPat815(calibratedValue));
		}

		public void SetRelay(Communication.Eeprom.Families.PAT.PAT8XX.PAT805.Enums.CalibratedValue calibratedValue)
		{
			// Same conversion as SetMeasureChannel: the controller maps the PAT805 value, and the
			// PAT815 SetRelay overload then sends it as a byte, so both value types reach the
			// relay through one code path.
			SetRelay(((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)
				this.Realizer)
				.DecodeCalibratedValueToPat815(calibratedValue));
		}

		public void SetOff(Communication.Eeprom.Families.PAT.PAT8XX.PAT805.Enums.CalibratedValue calibratedValue)
		{
			// Switching off takes the same PAT805-to-PAT815 conversion before reaching the
			// controller, unlike SetOffAllRelay below, which takes no value at all.
			SetOff(((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)
				this.Realizer)
				.DecodeCalibratedValueToPat815(calibratedValue));
		}

		public void SetOffAllRelay()
		{
			((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
				.SetOffAllRelay();
		}

		public void SetHVGenerator(HVUISO voltage)
		{
			((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
				.SetHVGenerator(voltage);
		}

		public override void EnterCalibration()
		{
			((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
				.EnterMode(MeterModeEnum.CalibrationMode);
		}

		public override void EnterUserMode()
		{
			((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
				.EnterMode(MeterModeEnum.UserMode);
		}

		public override bool CheckCalibrationMode()
		{
			// Calibration mode is not read from the meter here. The method returns the
			// OperationResult flag of a device discovery request, so it reports true whenever that
			// discovery call reports success.
			return this.ObtainDeviceDiscoveryParameters().OperationResult;
		}

		public override bool CheckCheckingMode()
		{
			// Delegates to CheckCalibrationMode, so checking mode and calibration mode always give
			// the same answer: the success flag of a discovery request.
			return this.CheckCalibrationMode();
		}

		public void Measure(out float valueFirst, out float valueSecond, byte numberOfAverage, byte numberOfPeriods)
		{
			((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
				.Measure(out valueFirst, out valueSecond, numberOfAverage, numberOfPeriods);
		}

		public void Measure(out float value, byte numberParameters, byte numberofPeriods)
		{
			// Single-value form of Measure. The second reading is thrown away through the out
			// discard, and numberParameters is passed in the number-of-averages position, so both
			// forms end in the same controller call.
			Measure(out value, out float _, numberParameters, numberofPeriods);
		}

		public void SetGenerate(RcdCvType rcdCVType)
		{
			((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
				.SetGenerate(rcdCVType);
		}

		public float GetResultGenerate()
		{
			// Reads the controller's generation result. This class keeps nothing between
			// SetGenerate and this call, so any link between the two lives in the controller.
			return ((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
				.GetResultGenerate();
		}

		public void GenerateTestRcdCurrent(CurrentRcd current, MultiplierCurrentRcd multiplier, out float resistance, bool generateTestRcd)
		{
			((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
			 .GenerateTestRcdCurrent(current, multiplier, out resistance, generateTestRcd);
		}

		public void SetRtc(int year, byte month, byte day, byte hour, byte minute, byte second)
		{
			((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
				.SetRtc(year, month, day, hour, minute, second);
		}

		public byte GetVersionPCB()
		{
			// The controller method is named ObtainVersionPCB. The returned byte is handed back
			// without interpretation.
			return ((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
				.ObtainVersionPCB();
		}

		public void SetMacAddress(MacAddressInterfaceEnum interfaceType, string macAddress)
		{
			((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
				.SetAddressMac(interfaceType, macAddress);
		}

		public void SetMeterType()
		{

		}

		public void SetCloseTransmitionUi()
		{
			((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
				.SetCloseTransmitionUi();
		}

		public abstract WelderVoltageMeasureResult WelderVoltage(WelderVoltageMeasureInput welderVoltageMeasureInput);

		public abstract IlMeasureResult Il(IlMeasureInput ilMeasureInput);

		public abstract void IlStart(IlMeasureInput iMeasureInput);

		public abstract IlMeasureResult IlReadResult();

		public abstract RpeAutoZeroMeasureResult RpeAutoZero(RpeAutoZeroMeasureInput rpeMeasureAutoZeroInput);

		public void RcdCurrentTest(RcdCurrentTestInput rcdCurrentTestInput)
		{
			((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
			.RcdCurrentTest(rcdCurrentTestInput);
		}

		public void StopMeasure()
		{
			((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
			.StopMeasure();
		}

		public PowerMeasureResult Power(PowerMeasureInput powerMeasureInput)
		{
			// One-call power measurement. PowerStart and PowerResult split the same measurement
			// into a start request and a later read, and all three forward to the controller with
			// no state shared in this class.
			return ((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
		 .Power(powerMeasureInput);
		}

		public void PowerStart(PowerMeasureInput powerMeasureInput)
		{
			((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
			 .PowerStart(powerMeasureInput);
		}

		public PowerMeasureResult PowerResult()
		{
			// Nothing in this class records whether PowerStart was called first, so a read without
			// a start is left for the controller to handle.
			return ((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
			 .PowerResult();
		}

		public IpeMeasureResult Ipe(IpeMeasureInput ipeMeasureInput)
		{
			// Ipe has only the one-call form in this class, and the input object goes straight to
			// the controller.
			return ((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
			.Ipe(ipeMeasureInput);
		}

		public PreVoltageMeasureResult PreVoltage()
		{
			// PreVoltage takes no input and returns the controller's result object as it comes.
			return ((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
			.PreVoltage();
		}

		public void RpeStart(RpeMeasureInput rpeMeasureInput)
		{
			((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
			.RpeStart(rpeMeasureInput);
		}

		public RpeMeasureResult RpeReadResult()
		{
			// RpeReadResult pairs with RpeStart above. The one-call Rpe further down takes the
			// same RpeMeasureInput.
			return ((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
			.RpeReadResult();
		}

		public RisoMeasureResult ReadRisoVoltageEfficitResult()
		{
			// Result read for RisoVoltageEfficient, which is declared just below. Both names are
			// spelled as the controller's methods are, so a rename has to change both sides
			// together.
			return ((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
			.ReadRisoVoltageEfficitResult();
		}

		public void RisoVoltageEfficient(RisoMeasureInput risoMeasureInput)
		{
			((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
			.RisoVoltageEfficient(risoMeasureInput);
		}

		public RisoMeasureResult Riso(RisoMeasureInput risoMeasureInput)
		{
			// One-call Riso measurement taking the same RisoMeasureInput as RisoVoltageEfficient
			// and returning the same result type as ReadRisoVoltageEfficitResult.
			return ((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
			.Riso(risoMeasureInput);
		}

		public RpeMeasureResult Rpe(RpeMeasureInput rpeMeasureInput)
		{
			// One-call counterpart of RpeStart and RpeReadResult.
			return ((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
			.Rpe(rpeMeasureInput);
		}

		public RlnMeasureResult Rln(RlnMeasureInput rlnMeasureInput)
		{
			// Rln, Isub and Idelta follow one pattern: a single input object is forwarded, and the
			// controller's result object is returned unchanged.
			return ((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
			.Rln(rlnMeasureInput);
		}

		public IsubMeasureResult Isub(IsubMeasureInput isubMeasureInput)
		{
			return ((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
			.Isub(isubMeasureInput);
		}

		public IdeltaMeasureResult Idelta(IdeltaMeasureInput ideltaMeasureInput)
		{
			return ((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
			.Idelta(ideltaMeasureInput);
		}

		public ItouchMeasureResult Itouch(ItouchMeasureInput itouchMeasureInput)
		{
			// One-call Itouch. ItouchStart and ItouchReadResult below split it into a start and a
			// later read.
			return ((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
			.Itouch(itouchMeasureInput);
		}

		public void ItouchStart(ItouchMeasureInput itouchMeasureInput)
		{
			((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
			.ItouchStart(itouchMeasureInput);
		}

		public ItouchMeasureResult ItouchReadResult()
		{
			return ((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
			.ItouchReadResult();
		}

		public IecMeasureResult Iec(IecMeasureInput iecMeasureInput)
		{
			// No input is checked in this class, so a null input object reaches the controller as
			// it is.
			return ((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
			.Iec(iecMeasureInput);
		}

		/// <summary>
		/// Максимальное значение тока для измерения сопротивления петли для заданних параметров
		/// </summary>
		/// <param name="rpeCurrent">Измерительный ток</param>
		/// <param name="resistance">измеренное значение КЗ</param>
		public double GetMaxCurrentForRpeMeasure(RpeCurrent rpeCurrent, double resistance)
		{
			// The current setting and resistance are passed through unchanged. The double result
			// comes entirely from the controller, and this class does no arithmetic on it.
			return ((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
			.GetMaxCurrentForRpeMeasure(rpeCurrent, resistance);
		}

		public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
		{
			// Computed locally by the static UncertaintyPAT820 routine, so this method needs no
			// connection and never touches Realizer. The measured value and the function are its
			// only inputs.
			return UncertaintyOfMeasurement.UncertaintyPAT820(measurmentValue, measurementFunction);
		}
		public void SetNextCalibrationDateTime(DateTime nextCalibrationDate)
		{
			((PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>, PAT815FrameBuilder>)this.Realizer)
			.SetCheckingTime(nextCalibrationDate);
		}
		public abstract DateTime GetNextCalibrationDateTime();
	}
}
