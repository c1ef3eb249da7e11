/*
 * Drives the AZP3 high-voltage resistance decade over a serial link as a chain of series steps,
 * each switched by its own relay port. Before any switching, CheckGetDeviceParameters confirms the
 * device is found. It also loads each step's stored resistance and current rating from device
 * memory, caching them per serial number. SetResistance builds candidate step sets with three
 * selection strategies and keeps the set whose summed resistance is closest to the target.
 * SetResistorsSerial then drives the relays and status LEDs.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.CrossDevice;
using Telbetor.Devices.CrossDevice.Containers;
using Telbetor.Devices.CrossDevice.Interfaces;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Specialized.ResistanceDecade.HV.AZP3.Enums;
using Telbetor.SF;
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Specialized.ResistanceDecade.HV.AZP3
{
    /// <summary>
    /// Контроллер Azp3DecadeHv
    /// </summary>
    [ComponentDataStoragePlace("Azp3DecadeHv")]
    [ComponentDescription("CID_Azp3DecadeHvSerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.OnReadOperation)]
    public class Azp3DecadeHvSerialController : CrossSerialController<Azp3DecadeHvSerialCommunication, Azp3DecadeHvFrameBuilder>, ICoefficients, IDecadeFunctionality, IHVResistanceDecadeFunctionality, IUncertaintyOfMeasurement, ISecureDevice
    {
        /// <summary>
        /// Конструктор класса
        /// </summary>
        public Azp3DecadeHvSerialController()
        {
            SchemaImage = null;
        }

        /// <summary>
        /// Коллекция всех резисторов
        /// </summary>
        public static System.Array GetAllResistors
        {
            get
            {
                // The length of this array is the step count used by the cache check and by the
                // strategy loops.
                return System.Enum.GetValues(typeof(Resistors));
            }
        }

        /// <summary>
        /// Все порты
        /// </summary>
        public static System.Array GetAllPorts
        {
            get
            {
                return System.Enum.GetValues(typeof(Ports));
            }
        }

        /// <summary>
        /// Индикация состояния простоя
        /// </summary>
        public static List<PortStates> LedsResistorsIdle
        {
            get
            {
                // Idle shows green only and changing shows red only; blue stays off in both.
                return Leds(false, true, false);
            }
        }

        /// <summary>
        /// Индикация перехода
        /// </summary>
        public static List<PortStates> LedsResistorsChanging
        {
            get
            {
                return Leds(true, false, false);
            }
        }

        /// <summary>
        /// Every Resistors value, sorted ascending and rebuilt with the cache; the strategies index
        /// it by position, so CheckGetDeviceParameters must have run first.
        /// </summary>
        private List<Resistors> _resistorsIn;
        private readonly int _resistorsCount = GetAllResistors.Length;
        /// <summary>
        /// Stored resistance and current rating per step, as read from the device; only
        /// CheckGetDeviceParameters fills them.
        /// </summary>
        private Dictionary<Resistors, double> _resistorsValues = new Dictionary<Resistors, double>();
        private Dictionary<Resistors, double> _currentValues = new Dictionary<Resistors, double>();
        /// <summary>
        /// Serial number the cached values belong to; finding a different device later forces a
        /// reload.
        /// </summary>
        private string _serialNumberForResistorValues = string.Empty;

        public void SetResistanceCurrent(Resistors resistor, double resistance, double current)
        {
            // Writes go straight to device memory and do not refresh the cache, so new values are
            // picked up only when a serial number change or a count mismatch triggers a reload.
            SetValuesToMemory((byte) resistor, resistance, current);
        }

        public void GetResistanceCurrent(Resistors resistor,out double resistance,out double current)
        {
            GetValuesFromMemory((byte)resistor,out resistance, out current);
        }

        /// <summary>
        /// Отключить все ступени
        /// </summary>
        public void DisconnectAllResistors()
        {
            ClearAll();
        }

        /// <summary>
        /// Выставить указанный резистор
        /// </summary>
        public void SetResistor(Resistors resistor, out double resistance, out double maxCurrent)
        {
            resistance = double.NaN;
            maxCurrent = double.NaN;
            // Loading the cache first lets SetResistorsSerial report the chosen step's stored
            // resistance and current rating.
            CheckGetDeviceParameters();
            SetResistorsSerial(new List<Resistors> { resistor }, out resistance, out maxCurrent);
        }

        /// <summary>
        /// Выставить сопротивление эталона
        /// </summary>
        /// <param name="resistance">требуемое сопротивление</param>
        /// <param name="maxCurrent">требуемый максимальный ток для резистора</param>
        /// <param name="resistanceType">тип резистора. На данном стенде не используется</param>
        public void SetResistance(ref double resistance, ref double maxCurrent, string resistanceType)
        {
            SetResistance(ref resistance, ref maxCurrent);
        }

        /// <summary>
        /// Выставить сопротивление эталона
        /// </summary>
        /// <param name="resistance">требуемое сопротивление</param>
        /// <param name="maxCurrent">требуемый максимальный ток для резистора</param>
        public void SetResistance(ref double resistance, ref double maxCurrent)
        {
            List<List<Resistors>> strategies = new List<List<Resistors>>();

            CheckGetDeviceParameters();
            // Candidates are one top-down nearest-sum set, one set for each starting step and one
            // greedy remainder set; all of them skip steps rated below maxCurrent.
            strategies.Add(GetResistorsStrategyFromUpLessThan(resistance, maxCurrent));
            foreach (Resistors resistors in GetAllResistors)
            {
                strategies.Add(GetResistorsStrategyStartFromResistor(resistors, resistance, maxCurrent));
            }
            strategies.Add(GetResistorsStrategyIssuingTheRest(resistance, maxCurrent));

            if (strategies.Count == 0)
            {
                resistance = double.NaN;
                maxCurrent = double.NaN;
                return;
            }

            // Ties keep the earlier candidate because the comparison is strict. Resistance still
            // holds the requested target here, since only SetResistorsSerial below overwrites it.
            List<Resistors> resultList = strategies[0];
            foreach (List<Resistors> nextList in strategies)
            {
                if (Math.Abs(resistance - GetResistanceFromList(resultList)) > Math.Abs(resistance - GetResistanceFromList(nextList)))
                {
                    resultList = nextList;
                }
            }

            SetResistorsSerial(resultList, out resistance, out maxCurrent);
        }

        public void SetResistor(int resistor, out double resistance, out double maxCurrent)
        {
            SetResistor((Resistors)resistor, out resistance, out maxCurrent);
        }



        /// <summary>
        /// Coefficient calls cast the byte to a step and reuse the device-memory read and write.
        /// </summary>
        public void SetCoefficients(byte resistor, double resistance, double current)
        {
            SetResistanceCurrent((Resistors)resistor, resistance, current);
        }

        public void GetCoefficients(byte resistor, out double resistance, out double current)
        {
            GetResistanceCurrent((Resistors)resistor, out resistance, out current);
        }

        /// <summary>
        /// The explicit interface members pass EEPROM transfers to the base controller unchanged.
        /// </summary>
        void ICoefficients.EepromSend(List<byte> eepromContent)
        {
            base.EepromSend(eepromContent);
        }

        List<byte> ICoefficients.EepromRead()
        {
            return base.EepromRead();
        }

        public double GetMinimalResistance()
        {
            // Fixed limits of 45 kΩ to 72 GΩ, not derived from the stored step values.
            return 45e3;
        }

        public double GetMaximalResistance()
        {
            return 36000e6 + 36000e6;
        }

        public int[] GetAllIdValues()
        {
            var allResistors = GetAllResistors;
            return (int[])allResistors; // В другом виде даёт ошибку
        }
        public string[] GetAllIdNames()
        {
            return System.Enum.GetNames(typeof(Resistors));
        }

        public void SetResistance(ref double resistance)
        {
            // A required current of 0 lets every step with a non-negative rating qualify.
            var maxCurrent = 0.0;
            SetResistance(ref resistance, ref maxCurrent);
        }

        /// <summary>
        /// Every step is chosen. That gives the highest reachable series value, which is
        /// returned.
        /// </summary>
        public void SetMaximalResistance(out double maximalResistance)
        {
            CheckGetDeviceParameters();
            SetResistorsSerial(((Resistors[])GetAllResistors).ToList(), out maximalResistance, out double maxCurrent);
        }

        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        {
            return UncertaintyOfMeasurement.UncertaintyAzp3HVDecade(measurmentValue, measurementFunction);
        }

        public void SecureDevice()
        {
            // Securing selects every step, which leaves all step relays off; the call overwrites
            // this initial value.
            double maximalResistance = double.MaxValue;
            SetMaximalResistance(out maximalResistance);
        }
        #region PRIVATE

        /// <summary>
        /// Группа состояний портов Leds
        ///</summary>
        private static List<PortStates> Leds(bool ledR, bool ledG, bool ledB)
        {
            return new List<PortStates>
                                 {
                                     new PortStates(new Azp3DecadeHvResultParametersPort(Ports.LED_R), ledR),
                                     new PortStates(new Azp3DecadeHvResultParametersPort(Ports.LED_G), ledG),
                                     new PortStates(new Azp3DecadeHvResultParametersPort(Ports.LED_B), ledB)
                                 };
        }

        /// <summary>
        /// Установить указанные резисторы с установкой индикации резисторов
        /// </summary>
        /// <param name="resistors">список идентификаторов резисторов</param>
        private void SetResistorsSerial(List<Resistors> resistors, out double resistance, out double maxCurrent)
        {
            CheckGetDeviceParameters();
            // An empty list gives a resistance of 0 and a current of double.MaxValue, since no
            // step changes the starting values.
            maxCurrent = GetCurrentFromList(resistors);
            resistance = GetResistanceFromList(resistors);

            // All relays are switched off first, and only steps outside the chosen list are
            // switched on again. The chosen steps therefore end with their relays off and every
            // other step with its relay on.
            List<PortStates> relaysOff = new List<PortStates>();
            ((Resistors[])GetAllResistors).ToList().ForEach(r => relaysOff.Add(new PortStates(new Azp3DecadeHvResultParametersPort(r), false)));
            List<PortStates> relaysOn = new List<PortStates>();
            ((Resistors[])GetAllResistors).ToList().ForEach(r => { if (!resistors.Contains(r)) relaysOn.Add(new PortStates(new Azp3DecadeHvResultParametersPort(r), true)); });

            // Order: red LED, all relays off, a 100 ms pause, the new relay set, then the green
            // LED, so red shows for the whole change.
            SetGroupStates(LedsResistorsChanging);
            SetGroupStates(relaysOff);

            Thread.Sleep(100);

            SetGroupStates(relaysOn);
            SetGroupStates(LedsResistorsIdle);
        }

        /// <summary>
        /// Получить сопротивление из списка резисторов
        /// </summary>
        /// <param name="resistors">Список резисторов</param>
        /// <returns>Суммарное сопротивление</returns>
        private double GetResistanceFromList(List<Resistors> resistors)
        {
            double resistance = 0.0;
            foreach (Resistors key in resistors)
            {
                // Throws KeyNotFoundException for a step missing from the cache, which holds only
                // until CheckGetDeviceParameters has filled it.
                resistance += _resistorsValues[key];
            }

            return resistance;
        }

        /// <summary>
        /// Получить максимальный ток из списка
        /// </summary>
        /// <param name="resistors">Список резисторов</param>
        /// <returns>Максимально возможный ток</returns>
        private double GetCurrentFromList(List<Resistors> resistors)
        {
            // Returns the lowest rating in the list; for example, steps rated 2 and 5 give 2.
            double current = double.MaxValue;
            foreach (Resistors key in resistors)
            {
                if (current > _currentValues[key])
                {
                    current = _currentValues[key];
                }
            }

            return current;
        }

        private List<Resistors> GetResistorsStrategyFromUpLessThan(double resistance, double maxCurrent)
        {
            List<Resistors> resistors = new List<Resistors>();
            // Walks from the largest index down and adds a step only if it does not exceed the
            // target, meets maxCurrent and brings the sum closer to the target. With stored values
            // 50k, 100k and 200k and a 150k target, 200k is skipped, then 100k and 50k are added,
            // giving exactly 150k.
            for (int i = _resistorsCount - 1; i >= 0; i--)
            {
                double tempResistance = _resistorsValues[_resistorsIn[i]];
                double tempCurrent = _currentValues[_resistorsIn[i]];
                if (tempResistance <= resistance && tempCurrent >= maxCurrent && Math.Abs(resistance - (tempResistance + GetResistanceFromList(resistors))) < Math.Abs(resistance - GetResistanceFromList(resistors)))
                {
                    resistors.Add(_resistorsIn[i]);
                }
            }

            return resistors;
        }

        private List<Resistors> GetResistorsStrategyStartFromResistor(Resistors resistor, double resistance, double maxCurrent)
        {
            List<Resistors> resistors = new List<Resistors>();
            // A step beyond the enum's length yields an empty candidate.
            if (resistor >= (Resistors)GetAllResistors.Length)
            {
                return new List<Resistors>();
            }

            // Same walk as the top-down strategy, but it starts at this step's index and drops the
            // not-above-target test, so a step larger than the target is taken when it lands
            // closer. With 50k, 100k and 200k and a 180k target, starting at 200k takes 200k (20k
            // off beats 180k off) and then adds nothing more.
            for (int i = (int)resistor; i >= 0; i--)
            {
                double tempResistance = _resistorsValues[_resistorsIn[i]];
                if (_currentValues[_resistorsIn[i]] >= maxCurrent && Math.Abs(resistance - (tempResistance + GetResistanceFromList(resistors))) < Math.Abs(resistance - GetResistanceFromList(resistors)))
                {
                    resistors.Add(_resistorsIn[i]);
                }
            }

            return resistors;
        }

        private List<Resistors> GetResistorsStrategyIssuingTheRest(double resistance, double maxCurrent)
        {
            List<Resistors> resistors = new List<Resistors>();
            // Greedy: from the top, each step that fits the remaining resistance and meets
            // maxCurrent is taken and subtracted. A 350k target with 50k, 100k and 200k takes
            // 200k, then 100k, then 50k, leaving 0.
            for (int i = GetAllResistors.Length - 1; i >= 0; i--)
            {
                double tempResistance = _resistorsValues[_resistorsIn[i]];
                if (_currentValues[_resistorsIn[i]] >= maxCurrent && tempResistance <= resistance)
                {
                    resistors.Add((Resistors)i);
                    resistance -= _resistorsValues[_resistorsIn[i]];
                }
            }

            return resistors;
        }

        /// <summary>
        /// Проверяет актуальность сопротивлений для резисторов и текущих.
        /// Если сопротивления нужно обновить, по обноаляет их.
        /// </summary>
        private void CheckGetDeviceParameters()
        {
            // Discovery runs on every call, so each switching operation queries the device; a
            // failed discovery throws with its message before any relay changes.
            DeviceDiscoveryResult deviceDiscoveryResult = ObtainDeviceDiscoveryParameters();
            if (!deviceDiscoveryResult.OperationResult)
            {
                throw new Exception(deviceDiscoveryResult.ErrorMessage);
            }

            // The cache is reused only when both dictionaries hold one entry per step and the
            // discovered serial number matches the one they were read for.
            if (_resistorsValues.Count == GetAllResistors.Length && _currentValues.Count == GetAllResistors.Length && _resistorsValues.Count != 0 && string.Compare(_serialNumberForResistorValues, deviceDiscoveryResult.SerialNumber) == 0)
            {
                return;
            }

            // Clearing first is required because Dictionary.Add throws on a duplicate key.
            _resistorsValues.Clear();
            _currentValues.Clear();
            foreach (Resistors resistors in GetAllResistors)
            {
                // One memory read per step. If a read throws, the cache stays partly filled and
                // the serial number stays old, so the count check forces a full reload on the next
                // call.
                GetResistanceCurrent(resistors, out double resistance, out double current);
                _resistorsValues.Add(resistors, resistance);
                _currentValues.Add(resistors, current);
            }

            _resistorsIn = new List<Resistors>((Resistors[])GetAllResistors);
            // Sorted by enum value, so index i in the strategies refers to the i-th step in this
            // order.
            _resistorsIn.Sort();
            _serialNumberForResistorValues = deviceDiscoveryResult.SerialNumber;
        }
        #endregion
    }
}
