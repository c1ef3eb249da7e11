using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Enum;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurements.Interfaces;
using Telbetor.Devices.Measurments.Enums;

namespace Telbetor.Devices.Products.Major.Others.MRP201
{
    /// <summary>
    /// Результат измерения RCD
    /// </summary>
    public class MeasurmentRcd
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public MeasurmentRcd()
        { }

        /// <summary>
        /// Конструктор
        /// </summary>
        public MeasurmentRcd(byte[] buffer)
        {
            // The reader and writer share one stream, so the bytes written are read back from the
            // same buffer.
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
            System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);

            // The buffer must hold at least 8 bytes: a 4-byte float, two status bytes and a 2-byte
            // ushort. A shorter buffer makes a later read throw EndOfStreamException.
            writer.Write(buffer);

            // The stream is rewound because writing left the position at the end, where every read
            // would fail.
            stream.Position = 0;
            
            // Fields are decoded in wire order, little-endian as BinaryReader reads them. Bytes
            // 0–3 hold the current, 4 holds the Ia status, 5 holds the Ta status, and 6–7 hold the
            // time.
            CurrentIa = reader.ReadSingle();
            StatusIa = (StatusMeasurmentRcd)reader.ReadByte();
            StatusTa = (StatusMeasurmentRcd)reader.ReadByte();
            TimeTa = reader.ReadUInt16();
        }

        /// <summary>
        /// Ток.
        /// </summary>
        public float CurrentIa { get; set; }

        /// <summary>
        /// Статус тока.
        /// </summary>
        public StatusMeasurmentRcd StatusIa { get; set; }

        /// <summary>
        /// Статус времени.
        /// </summary>
        public StatusMeasurmentRcd StatusTa { get; set; }

        /// <summary>
        /// Время.
        /// </summary>
        public ushort TimeTa { get; set; }
    }

    /// <summary>
    /// Класс описывает MRP201
    /// </summary>
    [ComponentDataStoragePlace("MRP201")]
    public class MRP201 : EepromProductPattern<
        MRP201SerialController,
        MRP201SerialPortCommunication,
        MRP201FrameBuilder>, IUncertaintyOfMeasurement, IThermalProtection, Communication.IRcdGenerator
    {
        #region Методы, реализующие IDevicePlugin

        /// <summary>
        /// Получение id устройства
        /// </summary>
        public override int DeviceSystemId
        {
            get
            {
                // This identifier must stay distinct from the PVM identifiers (0x5A and 0x90).
                return 0x0B;
            }
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Возвращает название устройства
        /// </summary>
        public override string Name
        {
            get
            {
                return Properties.Resources.MRP201;
            }
        }

        #endregion

        #region Реализация методов интерфейса IMPIControlDevice

        /// <summary>
        /// Entering calibration mode is a no-op for this device; the mode is only checked, through
        /// CheckCalibrationMode.
        /// </summary>
        public override void EnterCalibration()
        { }

        public override void EnterUserMode()
        { }

        #endregion

        #region Calibration/Tests mode

        /// <summary>
        /// Проверка входа в режим калибровки/проверки исправности.
        /// </summary>
        /// <returns>
        /// true - если устройство находится в запрашиваемом состоянии.
        /// </returns>
        public override bool CheckCalibrationMode()
        {
            // The device counts as being in calibration mode whenever discovery succeeds, so any
            // responding device passes.
            return this.ObtainDeviceDiscoveryParameters().OperationResult;
        }

        /// <summary>
        /// Проверка входа в режим калибровки/проверки исправности.
        /// </summary>
        /// <returns>
        /// true - если устройство находится в запрашиваемом состоянии.
        /// </returns>
        public override bool CheckCheckingMode()
        {
            // Checking mode and calibration mode use the same test, so this returns true in
            // exactly the same cases.
            return this.CheckCalibrationMode();
        }


        #endregion

        /// <summary>
        /// Возвращает погрешность измерения
        /// </summary>
        /// <param name="measurmentValue"></param>
        /// <param name="measurementFunction"></param>
        /// <returns></returns>
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // Uncertainty is computed by the MRP201-specific formula for the given function and
            // value.
            return UncertaintyOfMeasurement.UncertaintyMRP201(measurmentValue, measurementFunction);
        }

        /// <summary>
        /// Подготавливает прибор к выполнению измерения, перестраивает управляющую логику
        /// </summary>
        public void PrepareForTest()
        {
           

        }

        /// <summary>
        /// Выполняет однократное измерение, читает его статус 
        /// с паузой, проверяет статус Iu
        /// </summary>
        ///<param name="msDelayBeforeReadStatus">Задержка перед чтением статуса Iu, в миллисекундах</param>
        /// <param name="measureInterrupted">Прервалось измерение</param>
        /// <param name="protectionTripped">Сработала защита RCD</param>
        public void RunSingleShotAndGetStatus(uint msDelayBeforeReadStatus, out bool measureInterrupted, out bool protectionTripped)
        {
            // This delegates directly to the controller, which performs the PE check first and
            // then one Ia measurement.
            this.Realizer.RunSingleShotAndGetStatus(msDelayBeforeReadStatus, out measureInterrupted, out protectionTripped);

        }
        #region IRcdGenerator Members

        /// <summary>
        /// Выполняет генерацию и измерение РЕ с последующим формированием сигнала RCD
        /// </summary>
        /// <param name="signalType">тип сигнала</param>
        /// <param name="amplitude">амплитуда тока в Амперах</param>
        /// <param name="multiplier">множитель деленный на 2 = множитель полярности</param>
        /// <param name="correction">коррекция</param>
        /// <param name="periods">период</param>
        void Communication.IRcdGenerator.RcdGeneratorTest(SignalType signalType, double amplitude,
            double multiplier, bool correction, uint periods)
        {
            // The amplitude-based overload always throws; callers must use the range/multiplier
            // overload.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Выполняет генерацию и измерение РЕ с последующим формированием сигнала RCD
        /// </summary>
        /// <param name="signalType">тип сигнала</param>
        /// <param name="currentRange">диапазон генератора тока RCD.</param>
        /// <param name="multiplier">множитель деленный на 2 = множитель полярности.</param>
        /// <param name="correction">коррекция</param>
        /// <param name="periods">период</param>
        void Communication.IRcdGenerator.RcdGeneratorTest(SignalType signalType, RcdCurrentRange currentRange,
            RCDMultiplier multiplier, bool correction, uint periods)
        {
            // The correction flag is sent as a byte, 1 for true and 0 for false.
            this.Realizer.GenerateTestRcdCurrent(signalType, currentRange, multiplier, System.Convert.ToByte(correction));
        }

        #endregion
    }
}
