/*
 * Exposes the MRU-20 as an EEPROM-based product with a fixed system id and a display name taken
 * from resources. Each measurement and output-setting call goes unchanged to the Realizer
 * inherited from EepromProductPattern, and any result comes back as is. The mode checks reuse the
 * device discovery request rather than a query of their own.
 */
namespace Telbetor.Devices.Products.Major.MRU.MRU20
{
    using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU20;

    /// <summary>
    /// MRU-20 device.
    /// </summary>
    [Telbetor.ComponentModel.ComponentDataStoragePlaceAttribute("MRU20")]
    public class MRU20 : EepromProductPattern<MRU20SerialController, MRU20SerialPortCommunication<MRU20FrameBuilder>, MRU20FrameBuilder>, IMeasurePreVoltage, ISetMux, IMeasureIntegrator, ISetGenerator, ISetRelays
    {
        #region Конструкторы

        /// <summary>
        /// Initializes a new instance of the <see cref="MRU20"/> class.
        /// </summary>
        public MRU20()
        {
        }

        #endregion Конструкторы

        #region Свойства

        public override int DeviceSystemId
        {
            get
            {
                return 24;
            }
        }

        public override string Name
        {
            get
            {
                return Telbetor.Devices.Products.Major.Properties.Resources.MRU20;
            }
        }

        #endregion Свойства

        #region Методы

        public override void EnterCalibration()
        {
        }

        public override void EnterUserMode()
        {
        }

        /// <summary>
        /// Returns exactly the OperationResult of ObtainDeviceDiscoveryParameters, so a successful
        /// discovery exchange is what counts as being in calibration mode; no mode-specific flag is
        /// read here.
        /// </summary>
        public override bool CheckCalibrationMode()
        {
            return ObtainDeviceDiscoveryParameters().OperationResult;
        }

        /// <summary>
        /// Uses the same discovery test, so for a given device state this check and
        /// CheckCalibrationMode always agree.
        /// </summary>
        public override bool CheckCheckingMode()
        {
            return CheckCalibrationMode();
        }

        /// <summary>
        /// The ushort comes straight from the Realizer; this class applies no scaling, unit
        /// conversion or range check to it.
        /// </summary>
        public ushort MeasurePreVoltage(MRU20Parameters.PreVoltageMeasureChannel measureChannel)
        {
            return Realizer.MeasurePreVoltage(measureChannel);
        }

        public void SetMux(ResultSetMux mainChannelMux)
        {
            Realizer.SetMux(mainChannelMux);
        }

        public void SetGenerator(MRU20Parameters.Generator generator)
        {
            Realizer.SetGenerator(generator);
        }

        public uint MeasureIntegrator(ResultSetMeasureIntegrator integrator)
        {
            return Realizer.MeasureIntegrator(integrator);
        }

        public void SetRelays(MRU20Parameters.Relay relay)
        {
            Realizer.SetRelays(relay);
        }

        #endregion Методы
    }
}
