/*
 * Adapts the MMR650 resistance meter to the product interfaces for measuring, gain, range,
 * generator, warning display and MAC address setting, on top of the EEPROM product base. Each
 * working call is handed to the serial controller held in Realizer, which performs the exchange
 * with the device. The class has no fields of its own, so the only state its members share is that
 * controller. Identity comes from a fixed product id and a resource string. Several members are
 * virtual placeholders that throw NotImplementedException or do nothing, so a derived meter
 * decides which of them actually work.
 */
using System;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650;
using Telbetor.IO.SerialCommunication;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.Devices.Communication.Exceptions;

using Telbetor.Devices.Products.Communication.Eeprom.Families;

namespace Telbetor.Devices.Products.Major.Others.MMR650
{
    /// <summary>
    /// Base for the resistance meter; most members cast Realizer to the concrete MMR650 controller
    /// and forward, so a different Realizer type gives a null reference.
    /// </summary>
    public abstract class MMR650Pattern<TSerialController> : 
        EepromProductPattern<TSerialController, MMR650SerialPortCommunication<MMR650FrameBuilder>, MMR650FrameBuilder>,
        IMeasure, ISetGain, ISetRange, ISetGenerator,IViewWarningsAndState,
        ISetMacAddress
        where TSerialController : MMR650PatternSerialController,new()
    {
        /// <summary>
        /// The id is the MMR_650 member of ProductIdEnum cast to int, so it follows whatever number
        /// that enum assigns.
        /// </summary>
        public override int DeviceSystemId
        {
            get { return (int) ProductIdEnum.MMR_650; }
        }

        /// <summary>
        /// The display name is read from the Resources class rather than written as a literal.
        /// </summary>
        public override string Name
        {
            get { return Resources.MMR650; }
        }


        #region Реализация интерфейса IMeasure
        /// <summary>
        /// Outputs are pre-set to NaN so they are defined even when the cast fails and the call
        /// throws. The constant 10 is passed to the controller unchanged.
        /// </summary>
        public void MeasureVoltage(out float resultVoltageValue, out float resultCurrentValue, IViewWarningsAndState viewWarnings)
        {
            resultVoltageValue = Single.NaN;
            resultCurrentValue = Single.NaN;
            (Realizer as MMR650SerialController<MMR650SerialPortCommunication<MMR650FrameBuilder>, MMR650FrameBuilder>).MeasureVoltage(10,out resultVoltageValue,out resultCurrentValue,viewWarnings);

        }

        /// <summary>
        /// Works like the two-output MeasureVoltage above, but returns forward and reverse
        /// resistance through the controller's MeasureResistance.
        /// </summary>
        public void MeasureResistance(out float resultForwardValue, out float resultReverseValue, IViewWarningsAndState viewWarnings)
        {
            resultForwardValue = Single.NaN;
            resultReverseValue = Single.NaN;
            (Realizer as MMR650SerialController<MMR650SerialPortCommunication<MMR650FrameBuilder>, MMR650FrameBuilder>).MeasureResistance(10,out resultForwardValue,out resultReverseValue, viewWarnings);
        }

        /// <summary>
        /// These virtual members throw unless a derived meter overrides them.
        /// </summary>
        public virtual void Measure(MeasurmentTypeEnum measureType,  MeasureDirectionEnum measureDirection,out float resultValue, IViewWarningsAndState viewWarnings)
        {
            throw new NotImplementedException();
        }

        public virtual void StopMeasure()
        {
            throw new NotImplementedException();
        }

        public virtual void MeasureVoltage(out float resultValue, IViewWarningsAndState viewWarnings)
        {
            throw new NotImplementedException();
        }

        public virtual void MeasureConnectorTemperature(out float resultRightConnectorTemperature, out float resultLeftConnectorTemperature, IViewWarningsAndState viewWarnings)
        {
            throw new NotImplementedException();
        }
        #endregion

        #region Реализация интерфейса ISetGain
        /// <summary>
        /// The gain enum is passed to the controller as it is, with no range check at this level.
        /// </summary>
        public void SetVoltageGain(VoltageGainEnum voltageGain)
        {
            (Realizer as MMR650SerialController<MMR650SerialPortCommunication<MMR650FrameBuilder>, MMR650FrameBuilder>).SetVoltageGain(voltageGain);
        }

        /// <summary>
        /// The current gain goes through the same unchecked forwarding as the voltage gain.
        /// </summary>
        public void SetCurrentGain(CurrentGainEnum currentGain)
        {
            (Realizer as MMR650SerialController<MMR650SerialPortCommunication<MMR650FrameBuilder>, MMR650FrameBuilder>).SetCurrentGain(currentGain);
        }
        #endregion

        #region Реализация интерфейса ISetRange

        /// <summary>
        /// The current range is handed to the controller's SetCurrentRange without any conversion.
        /// </summary>
        public void SetCurrentRange(CurrentRangeEnum currentRange)
        {
            (Realizer as MMR650SerialController<MMR650SerialPortCommunication<MMR650FrameBuilder>, MMR650FrameBuilder>).SetCurrentRange(currentRange);
        }

        /// <summary>
        /// The interface name and the controller call differ: the quick voltmeter range is sent
        /// through the controller's SetVoltageRange.
        /// </summary>
        public void SetQuickVoltmeterRange(VoltageRangeEnum voltageRange)
        {
            (Realizer as MMR650SerialController<MMR650SerialPortCommunication<MMR650FrameBuilder>, MMR650FrameBuilder>).SetVoltageRange(voltageRange);
        }
        #endregion

        #region Реализация интерфейса ISetGenerator

        /// <summary>
        /// The PWM value is forwarded unchanged to the controller's SetGenerator.
        /// </summary>
        public void SetGenerator(PWMEnum pwmValue)
        {
            (Realizer as MMR650SerialController<MMR650SerialPortCommunication<MMR650FrameBuilder>, MMR650FrameBuilder>).SetGenerator(pwmValue);
        }

        #endregion

        /// <summary>
        /// Calibration and user mode both go through the controller's EnterMode, and these two
        /// overrides differ only in the MeterModeEnum value they pass.
        /// </summary>
        public override void  EnterCalibration()
        {
 	       (Realizer as MMR650SerialController<MMR650SerialPortCommunication<MMR650FrameBuilder>, MMR650FrameBuilder>).EnterMode(MeterModeEnum.CALIBRATION);
        }

        /// <summary>
        /// Switches the meter back with MeterModeEnum.USER through the same EnterMode call used for
        /// calibration.
        /// </summary>
        public override void EnterUserMode()
        {
 	       (Realizer as MMR650SerialController<MMR650SerialPortCommunication<MMR650FrameBuilder>, MMR650FrameBuilder>).EnterMode(MeterModeEnum.USER);
        }

        /// <summary>
        /// No base implementation exists, so a derived meter must override this before either mode
        /// check can return a value.
        /// </summary>
        public override bool CheckCalibrationMode()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Checking mode is reported the same as calibration mode, so it throws until
        /// CheckCalibrationMode is overridden.
        /// </summary>
        public override bool CheckCheckingMode()
        {
            return CheckCalibrationMode();
        }

        #region Реализация интерфейса IViewWarningsAndState

        /// <summary>
        /// The base reports no warnings: status is always empty.
        /// </summary>
        public virtual void ViewWarningAndStatus(out string status)
        {
             status = String.Empty;
        }
        #endregion

        #region Реализация интерфейса ISetMacAddress
        /// <summary>
        /// The MAC string goes to the controller's SetAddressMac for the chosen interface with no
        /// format check here, and the method is virtual so a derived meter can replace it.
        /// </summary>
        public virtual void SetMacAddress(MacAddressInterfaceEnum interfaceType, string macAddress)
        {
            (Realizer as MMR650SerialController<MMR650SerialPortCommunication<MMR650FrameBuilder>, MMR650FrameBuilder>).SetAddressMac(interfaceType, macAddress);
        }
        #endregion

        /// <summary>
        /// An empty hook that does nothing unless a derived meter overrides it.
        /// </summary>
        public virtual void SetMeterType()
        {
        }

        /// <summary>
        /// Forwarded to the controller every time, and, like the gain and range setters, it is not
        /// virtual, so a derived meter cannot change it.
        /// </summary>
        public void SetCloseTransmitionUi()
        {
            (Realizer as MMR650SerialController<MMR650SerialPortCommunication<MMR650FrameBuilder>, MMR650FrameBuilder>).SetCloseTransmitionUi();
        }
    }
}
