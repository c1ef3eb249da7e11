/*
 * Defines the MRU120 product, which exposes device discovery, controller tests, coefficient reads
 * and writes, measurements, supply checks, serial port access and measurement uncertainty through
 * several interfaces. Nearly every member forwards its arguments to Realizer, the
 * MRU120SerialController supplied by the Product base class, and returns that controller's result
 * unchanged. The only state kept in this class is the 16 Hz multiplier offset. Open and Close act
 * on Realizer.SerialPort, while InitializeSerialPort goes through the controller itself.
 */
using System.Collections.Generic;

using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.FS;
using Telbetor.Devices.Products.Communication.FS.Families.MRU200;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.MRU.MRU120
{
    [ComponentDataStoragePlace("MRU120")]
    public class MRU120 : Product<MRU120SerialController>,
        IDiscoverableDeviceController,
        IControllerTestability,
        ICoefficientsKnobOperation,
        IMeasures,
        ICheckSupply,
        IAccess,
        IUncertaintyOfMeasurement
    {
        public override int DeviceSystemId => 30;

        public override string Name => Resources.MRU120;

        #region IDiscoverableDeviceController Members

        /// <summary>
        /// The background and direct discovery variants forward to matching controller methods, so
        /// any difference between them comes from the controller.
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
        /// The index is passed by ref, so any change the controller makes to it is visible to the
        /// caller after the call. The two- and three-coefficient overloads below pass index the
        /// same way.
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

        /// <summary>
        /// The caller's list is handed to the controller as it is; this class neither copies nor
        /// checks it.
        /// </summary>
        public void SaveGroupCoefficients(List<CoefficientGroup> coefficients)
        {
            Realizer.SaveGroupCoefficients(coefficients);
        }

        public ushort GetMemoryLocation(string parameterName)
        {
            return Realizer.GetMemoryLocation(parameterName);
        }

        public KnobPositionResult GetKnobPosition()
        {
            return Realizer.GetKnobPosition();
        }

        public void SetSerialNumber(string serialNumber)
        {
            Realizer.SetSerialNumber(serialNumber);
        }

        #endregion

        #region IDeviceOperation Members

        /// <summary>
        /// The date and time parts go to the controller exactly as given. This method does no range
        /// checks, so a value such as month 13 reaches the controller unchanged.
        /// </summary>
        public void SetRtc(byte day, byte month, ushort year, byte hours, byte minutes)
        {
            Realizer.SetRtc(day, month, year, hours, minutes);
        }

        #endregion
        #region IMeasures

        public void WriteCalibratedSteps(byte step)
        {
            Realizer.WriteCalibratedSteps(step);
        }
        public void ClearMeterDataFlash()
        {
            Realizer.ClearMeterDataFlash();
        }
        public void SterringMeasureChannel(RouteEnum routeID, RangesPaletteEnum rangesID, byte range)
        {
            // The controller's overload takes bytes, so both enums are converted to their numeric
            // values. Any value above 255 would keep only its low byte, for example 256 would
            // arrive as 0.
            Realizer.SterringMeasureChannel((byte)routeID, (byte)rangesID, range);
        }
        public double MeasureIntegrator(IntegrationModeEnum mode, byte count)
        {
            return Realizer.MeasureIntegrator(mode, count);
        }
        public void SterringGenerator(float voltage, float current, GenerationModesEnum mode)
        {
            Realizer.SterringGenerator(voltage, current, mode);
        }
        /// <summary>
        /// This overload returns offset and resistance through out parameters. The
        /// GetImpactyMeasumerent method further down reaches a different controller MeasureImpact
        /// overload and returns a container instead.
        /// </summary>
        public void MeasureImpact(byte range, float rising, float falling, float soft, out double offset, out double resistance)
        {
            Realizer.MeasureImpact(range, rising, falling ,soft , out offset, out resistance);
        }

        public double MeasureAdcInternal(AdcChannelsEnum adcChannelMask, RmsModesEnum mode)
        {
            return Realizer.MeasureAdcInternal( adcChannelMask,  mode);
        }

        /// <summary>
        /// This only stores the value in this instance. Nothing here passes it to Realizer, so the
        /// controller does not receive it from this class.
        /// </summary>
        public void SetMultiplierFrequency16HzOffset(double multiplierFrequency16HzOffset) => m_MultiplierFrequency16HzOffset = multiplierFrequency16HzOffset;

        public double GetMultiplierFrequency16HzOffset() => m_MultiplierFrequency16HzOffset;

        /// <summary>
        /// The field starts as NaN, so GetMultiplierFrequency16HzOffset returns NaN until the
        /// setter is called. Callers can test for an unset value with double.IsNaN.
        /// </summary>
        private double m_MultiplierFrequency16HzOffset = double.NaN;



        public AutoZeroMeasureContainter GetAutoZeroMeasure() => Realizer.AutoZero();

        /// <summary>
        /// autoZeroValue and autoZeroEnable are forwarded unchanged. This class does not take them
        /// from GetAutoZeroMeasure itself; the caller must supply them.
        /// </summary>
        public Re2PMeasureContainter GetRe2PMeasumerent(FrequencyEnum frequency, double autoZeroValue, bool autoZeroEnable) => Realizer.MeasureRe2P(frequency, autoZeroValue, autoZeroEnable);

        public PreMeasureContainter GetPreMeasumerentRe3P() => Realizer.PreMeasureRe3P();

        public Re3PMeasureContainter GetRe3PMeasumerent(FrequencyEnum frequency, VoltateEnum voltage) => Realizer.MeasureRe3P(frequency, voltage);

        public Re4PMeasureContainter GetRe4PMeasumerent(FrequencyEnum frequency, VoltateEnum voltage) => Realizer.MeasureRe4P(frequency, voltage);

        /// <summary>
        /// The clamps calibration factor is supplied by the caller, for example a value returned by
        /// GetClampsCalibration, and passed straight to the controller.
        /// </summary>
        public Re3PClampsMeasureContainter GetRe3PCMeasumerent(FrequencyEnum frequency, VoltateEnum voltage, double clmapsCalibration) => Realizer.MeasureRe3PC(frequency, voltage, clmapsCalibration);

        public Re2ClampsMeasureContainter GetRe2CMeasumerent(FrequencyEnum frequency, double clampsCalibration) => Realizer.MeasureRe2C(frequency, clampsCalibration);

        public ResistivityMeasureContainter GetResistivityMeasumerent(FrequencyEnum frequency, int length) => Realizer.MeasureResistivity(frequency, length);

        public ImpactMeasureContainter GetImpactyMeasumerent(FrequencyEnum frequency, RiseTimeEnum time) => Realizer.MeasureImpact(frequency, time);

        public CurrentMeasureContainter GetCurrentMeasure(FrequencyEnum frequency, ClampTypesEnum clampTypes) => Realizer.MeasureCurrent(frequency, clampTypes);

        public double GetClampsCalibration() => Realizer.ClampsCalibration();

        public CheckSupplyResult CheckSupply() => Realizer.CheckSupply();

        #endregion


       
        #region

        public bool Open()
        {
            return Realizer.SerialPort.Open();
        }

        public bool Close()
        {
            return Realizer.SerialPort.Close();
        }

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
        /// The result is the OperationResult of a full, non-background discovery, not a separate
        /// mode query. It is true whenever discovery reports success, and each call repeats the
        /// discovery.
        /// </summary>
        public bool CheckCalibrationMode()
        {
            return ObtainDeviceDiscoveryParameters().OperationResult;
        }

        /// <summary>
        /// Checking mode uses the same test as calibration mode, so both methods always return the
        /// same value and each call runs a discovery.
        /// </summary>
        public bool CheckCheckingMode()
        {
            return CheckCalibrationMode();
        }

        /// <summary>
        /// Because this is an explicit interface implementation, it can be called only through an
        /// IUncertaintyOfMeasurement reference. The result is computed by the static
        /// UncertaintyMRU120 method from the value and the function alone, so the device is not
        /// contacted.
        /// </summary>
        UncertaintyOfMeasurementResult IUncertaintyOfMeasurement.Uncertainty(double measurmentValue, Devices.Measurments.Enums.MeasurementFunction measurementFunction)
        {
            return UncertaintyOfMeasurement.UncertaintyMRU120(measurmentValue, measurementFunction);
        }
        #endregion
    }
}
