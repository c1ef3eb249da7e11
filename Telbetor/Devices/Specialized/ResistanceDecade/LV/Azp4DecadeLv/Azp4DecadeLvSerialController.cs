/*
 * Drives a low-voltage resistance decade over a serial link by switching groups of ports that
 * connect resistors in two-, three- or four-wire arrangements. Each resistor's resistance and
 * current limit are stored in device memory as a coefficient pair. CheckGetDeviceParameters caches
 * these pairs per serial number, and every set operation calls it before computing. The set
 * methods clear the ports, choose resistors directly or through the recursive FindResistors
 * search, and switch on the ports mapped from them. They then report the resulting resistance and
 * current limit from CalculateResistanceAndCurrent, which reads only the cached values.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.CrossDevice;
using Telbetor.Devices.CrossDevice.Containers;
using Telbetor.Devices.CrossDevice.Interfaces;
using Telbetor.SF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Enums = Telbetor.Devices.Specialized.ResistanceDecade.LV.Azp4DecadeLv.Enums;

namespace Telbetor.Devices.Specialized.ResistanceDecade.LV.Azp4DecadeLv
{
    [ComponentDataStoragePlace("Azp4DecadeLvDevice")]
    [ComponentDescription("CID_Azp4DecadeLvDevice")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Default)]
    public class Azp4DecadeLvSerialController :
        CrossSerialController<Azp4DecadeLvSerialCommunication, Azp4DecadeLvFrameBuilder>
        , ISecureDevice, ICoefficients, IDecadeFunctionality, ILVResistanceDecadeFunctionality
    {
        #region Controller

        /// <summary>
        /// Lists the Resistors values but leaves out any whose underlying value is 114 or more;
        /// GetAllResistorsNames builds its names from this same filtered list, so the two arrays
        /// line up index by index.
        /// </summary>
        public static Array GetAllResistors
        {
            get
            {
                var resistorsList = Enum.GetValues(typeof(Enums.Resistors)).Cast<Enums.Resistors>().ToList();
                resistorsList.RemoveAll(x => (int)x >= 114);

                return resistorsList.ToArray();
            }
        }

        public static string[] GetAllResistorsNames
        {
            get
            {
                List<string> namesList = new List<string>();

                foreach (var x in GetAllResistors) { namesList.Add(Enum.GetName(typeof(Enums.Resistors), x)); }

                return namesList.ToArray();
            }
        }

        public static Array GetAllPorts
        {
            get
            {
                return Enum.GetValues(typeof(Enums.Ports));
            }
        }

        #endregion Controller

        /// <summary>
        /// минимально возможное сопротивление, при котором можно использовать параллельное соединение резисторов
        /// </summary>
        private const double MinimalResistanceForParrallerConnection = 1;

        /// <summary>
        /// Serial number the two caches below were loaded for; CheckGetDeviceParameters reloads
        /// them whenever the discovered serial number differs from it.
        /// </summary>
        private string _serialNumberForResistorValues = string.Empty;

        /// <summary>
        /// Cached coefficient A per resistor, used as its resistance in every calculation; the
        /// dictionary below holds coefficient B, used as the resistor's current limit.
        /// </summary>
        private Dictionary<Enums.Resistors, double> _resistorsValues = new Dictionary<Enums.Resistors, double>();
        private Dictionary<Enums.Resistors, double> _currentsValues = new Dictionary<Enums.Resistors, double>();

        #region Abstract members

        /// <summary>
        /// Конструктор
        /// </summary>
        public Azp4DecadeLvSerialController()
        {
            SchemaImage = null;
        }

        #endregion

        #region Coefficients

        /// <summary>
        /// Coefficient pairs are written to and read from device memory by id;
        /// CheckGetDeviceParameters reads ids 0 upward to fill the caches.
        /// </summary>
        public new void SetCoefficients(byte id, double coeffA, double coeffB)
        {
            SetValuesToMemory(id, coeffA, coeffB);
        }

        public new void GetCoefficients(byte id, out double coeffA, out double coeffB)
        {
            GetValuesFromMemory(id, out coeffA, out coeffB);
        }

        /// <summary>
        /// Unlike GetAllResistors, this returns every Resistors value, including those at 114 and
        /// above.
        /// </summary>
        public int[] GetAllIdValues()
        {
            var resultValuesList = new List<int>();

            var idValues = Enum.GetValues(typeof(Enums.Resistors));

            foreach (var value in idValues)
                resultValuesList.Add((int)value);

            return resultValuesList.ToArray();
        }

        public string[] GetAllIdNames()
        {
            var resultNamesList = new List<string>();

            var idValues = Enum.GetNames(typeof(Enums.Resistors));

            foreach (var value in idValues)
                resultNamesList.Add(value);

            return resultNamesList.ToArray();
        }

        #endregion Coefficients

        #region IDecadeFunctionality

        /// <summary>
        /// Выключает все порты
        /// </summary>
        public void DisconnectAllResistors()
        {
            ClearAll();
        }

        /// <summary>
        /// Ports are cleared before the coefficients are loaded, so they are already cleared if
        /// discovery throws; the wire type is inferred from the non-decade range the resistor falls
        /// in.
        /// </summary>
        public void SetResistor(int resistor, out double resistance, out double maxCurrent)
        {
            ClearAll();

            CheckGetDeviceParameters();

            SetGroupPorts(Azp4DecadeLvResultParametersPort.GetPorts((Enums.Resistors)resistor), true);
            var resistorsList = new List<Enums.Resistors> { (Enums.Resistors)resistor };
            var wireType = GetWireTypeForResistorsList(resistorsList);
            CalculateResistanceAndCurrent(resistorsList, wireType, out resistance, out maxCurrent);
        }

        /// <summary>
        /// Unlike SetResistor, the inferred wire type is also passed to the port lookup.
        /// </summary>
        public void SetResistors(List<Enums.Resistors> resistors, out double resistance, out double maxCurrent)
        {
            ClearAll();

            CheckGetDeviceParameters();

            var wireType = GetWireTypeForResistorsList(resistors);
            SetGroupPorts(Azp4DecadeLvResultParametersPort.GetPorts(resistors, wireType), true);
            CalculateResistanceAndCurrent(resistors, wireType, out resistance, out maxCurrent);
        }

        #endregion IDecadeFunctionality

        #region IResistanceDecadeFunctionality

        /// <summary>
        /// Выключает все порты
        /// </summary>
        public void UnsetResistance()
        {
            DisconnectAllResistors();
        }

        /// <inheritdoc />
        public void SetResistance(ref double resistance, ref double imax, ResistorType resistorType)
        {
            SetResistance(ref resistance, ref imax, WireType.Wire2p);
        }

        /// <inheritdoc />
        public void SetResistance(ref double resistance, ref double imax, string resistanceType)
        {
            SetResistance(ref resistance, ref imax, (WireType)Enum.Parse(typeof(WireType), resistanceType));
        }

        /// <inheritdoc />
        public void SetResistance(ref double resistance, ref double imax)
        {
            SetResistance(ref resistance, ref imax, WireType.Wire2p);
        }

        /// <summary>
        /// The search starts from an empty combination with MaxValue sentinels, so the first
        /// candidate it tries always becomes the initial best. Coefficients must be loaded first
        /// because the search reads only the cached values. Ports are cleared only after the
        /// search, and the ref arguments are then overwritten with the figures computed for the
        /// chosen combination, not the requested ones.
        /// </summary>
        public void SetResistance(ref double resistance, ref double maxCurrent, WireType wireType)
        {
            var resistors = new List<Enums.Resistors>();
            var resistanceFind = double.MaxValue;
            var currentFind = double.MaxValue;

            CheckGetDeviceParameters();

            FindResistors(ref resistance, ref maxCurrent, wireType, ref resistors, ref resistanceFind, ref currentFind);

            ClearAll();

            SetGroupPorts(Azp4DecadeLvResultParametersPort.GetPorts(resistors, wireType), true);
            CalculateResistanceAndCurrent(resistors, wireType, out resistance, out maxCurrent);
        }

        public double GetMinimalResistance()
        {
            return 0;
        }

        public double GetMaximalResistance()
        {
            return 100000;
        }

        #endregion IResistanceDecadeFunctionality

        #region Private members

        /// <summary>
        /// Every port gets the same state, and all of them are sent in a single SetGroupStates
        /// call.
        /// </summary>
        private void SetGroupPorts(List<Enums.Ports> ports, bool state)
        {
            var states = new List<PortStates>();
            ports.ForEach(x => states.Add(new PortStates(new Azp4DecadeLvResultParametersPort(x), state)));
            SetGroupStates(states);
        }

        /// <summary>
        /// Tries adding one more parallel resistor to resultResistors and keeps whichever
        /// combination lands closest to the target resistance; on return the three result refs hold
        /// that combination and its computed figures, while resistance and maxCurrent are left
        /// unchanged.
        /// </summary>
        private void FindResistors(ref double resistance, ref double maxCurrent, WireType wireType, ref List<Enums.Resistors> resultResistors
                                   , ref double resultResistance, ref double resultCurrent)
        {
            // The best so far starts as the combination passed in, so an addition wins only if it
            // is at least as close to the target.
            var resultResistorsCopy = resultResistors.ToList();
            var resultResistanceCopy = resultResistance;
            var resultCurrentCopy = resultCurrent;

            // For targets of 1 or below, an existing combination is not extended with further
            // parallel resistors.
            if (resistance <= MinimalResistanceForParrallerConnection && resultResistors.Count >= 1)
                return;

            var resistors = new List<Enums.Resistors>();

            // An empty combination may start from any entry of the withDecade range. Later
            // additions come only from entries above the current largest one, up to the non-decade
            // upper bound, so each set is tried in one order only and no resistor repeats. If the
            // largest entry lies above that bound, no candidates remain and the combination is
            // returned as it came in.
            if (resultResistors.Count() == 0)
            {
                resistors = GetResistors(wireType);
            }
            else
            {
                resultResistors.Sort();

                CheckResistorsContainsDecade(wireType, resultResistors);

                var maxResistor = resultResistors.Last();

                resistors = GetResistorsWithoutDecade(wireType, maxResistor);
                resistors.Remove(maxResistor);
            }

            // Once any R15, R16 or R17 entry is in the combination, none of those nine is offered
            // again.
            if (resultResistors.Exists(x => GetListOnlyOnceToSet.Contains(x)) == true)
                resistors.RemoveAll(x => GetListOnlyOnceToSet.Contains(x));

            foreach (var resistor in resistors)
            {
                var resistorToSearch = new List<Enums.Resistors>(resultResistors) { resistor };

                CalculateResistanceAndCurrent(resistorToSearch, wireType, out double resultResistancePts, out double resultCurrentPts);

                // When the combination's current limit exceeds the requested maxCurrent, the
                // search recurses to add another resistor; the recursion replaces resistorToSearch
                // and its figures with the best it found in that branch.
                if (resultCurrentPts > maxCurrent)
                {
                    FindResistors(ref resistance, ref maxCurrent, wireType, ref resistorToSearch, ref resultResistancePts,
                        ref resultCurrentPts);
                }

                // Ties go to the later candidate because of <=. Example: target 100, best so far
                // 103, candidate 98: |98-100|=2 is not above |103-100|=3, so the candidate
                // replaces the best.
                if (Math.Abs(resultResistancePts - resistance) <= Math.Abs(resultResistanceCopy - resistance))
                {
                    resultResistorsCopy = resistorToSearch;
                    resultResistanceCopy = resultResistancePts;
                    resultCurrentCopy = resultCurrentPts;
                }
            }

            resultResistors = resultResistorsCopy;
            resultResistance = resultResistanceCopy;
            resultCurrent = resultCurrentCopy;
        }

        private void CheckGetDeviceParameters()
        {
            var discoveryResult = ObtainDeviceDiscoveryParameters();

            // Throws with the discovery error message when discovery does not succeed.
            if (discoveryResult.OperationResult != true)
                throw new Exception(discoveryResult.ErrorMessage);

            // Rebuilds both caches with one memory read per Resistors value. Keys are (Resistors)0
            // upward by position, matching coefficient ids 0, 1, 2 and so on; the loop variable
            // itself only sets how many entries are read.
            if (string.Compare(_serialNumberForResistorValues, discoveryResult.SerialNumber) != 0)
            {
                byte index = 0;

                _resistorsValues = new Dictionary<Enums.Resistors, double>();
                _currentsValues = new Dictionary<Enums.Resistors, double>();

                var resistorsValues = Enum.GetValues(typeof(Enums.Resistors));

                foreach (var resistor in resistorsValues)
                {
                    GetCoefficients(index, out var coefficientA, out var coefficientB);
                    _resistorsValues.Add((Enums.Resistors)(int)index, coefficientA);
                    _currentsValues.Add((Enums.Resistors)(int)index, coefficientB);

                    index++;
                }

                _serialNumberForResistorValues = discoveryResult.SerialNumber;
            }
        }

        private void CalculateResistanceAndCurrent(List<Enums.Resistors> resistors, WireType wireType, out double resistance,
                                                   out double maxCurrent)
        {
            // Both outputs stay double.MaxValue for an empty list.
            maxCurrent = double.MaxValue;
            resistance = double.MaxValue;

            if (resistors.Count == 0)
                return;

            // Sorting happens in place, so the caller's list comes back in ascending enum order.
            resistors.Sort();
            var firstResistor = resistors.First();

            // A single resistor gives its cached value plus the wire-type correction, with its own
            // current limit.
            if (resistors.Count == 1)
            {
                maxCurrent = _currentsValues[firstResistor];
                resistance = _resistorsValues[firstResistor];
                resistance += GetSerialCorrection(wireType);
                return;
            }

            // In three- and four-wire mode the lowest entry, R1, is treated separately. The
            // others, each with its companion resistance added, form a parallel resistance Rp, and
            // the result is R1·Rp/(R1+Pk1+Rp). Example: R1=100, Pk1=10 and one other of 200 with
            // no companion: Rp=200, k=200/110≈1.818, result ≈181.8/2.818≈64.5.
            if (wireType == WireType.Wire3p || wireType == WireType.Wire4p)
            {
                double tempResistance = 0;

                foreach (var resistor in resistors.Skip(1))
                {
                    var pkResistor = GetResistancePk(resistor);
                    tempResistance += (1 / (_resistorsValues[resistor] + pkResistor));
                    // The current limit ends up as the smallest limit among all the resistors.
                    maxCurrent = _currentsValues[resistor] < maxCurrent ? _currentsValues[resistor] : maxCurrent;
                }

                tempResistance = (1 / tempResistance);

                var k = (tempResistance / (_resistorsValues[firstResistor] + GetResistancePk(firstResistor)));
                maxCurrent = _currentsValues[firstResistor] < maxCurrent ? _currentsValues[firstResistor] : maxCurrent;

                resistance = ((k * (_resistorsValues[firstResistor]))) / (1 + k);
            }
            else
            {
                // Two-wire mode uses the plain parallel resistance of every resistor plus its
                // companion; for example, 100 and 100 with no companions give 1/(0.01+0.01)=50.
                double tempResistance = 0;

                foreach (var resistor in resistors)
                {
                    var pkResistor = GetResistancePk(resistor);
                    tempResistance += (1 / (_resistorsValues[resistor] + pkResistor));
                    maxCurrent = _currentsValues[resistor] < maxCurrent ? _currentsValues[resistor] : maxCurrent;
                }

                resistance = (1 / tempResistance);
            }

            resistance += GetSerialCorrection(wireType);
        }

        /// <summary>
        /// Uses the cached resistance of the companion resistor taken from the port map, or 0 when
        /// the map gives none for this resistor.
        /// </summary>
        private double GetResistancePk(Enums.Resistors resistor)
        {
            var resistorTypePk = Azp4DecadeLvResultParametersPort.GetResistanceTypePk(resistor);

            return resistorTypePk.HasValue ? _resistorsValues[resistorTypePk.Value] : 0;
        }

        /// <summary>
        /// Added to every computed resistance: two-wire adds R_H and R_S, three-wire adds R_E and
        /// four-wire adds nothing; any other value throws SwitchExpressionException.
        /// </summary>
        private double GetSerialCorrection(WireType wireType)
        {
            return wireType switch
                {
                    WireType.Wire2p => _resistorsValues[Enums.Resistors.R_H] + _resistorsValues[Enums.Resistors.R_S],
                    WireType.Wire3p => _resistorsValues[Enums.Resistors.R_E],
                    WireType.Wire4p => 0
                };
        }

        /// <summary>
        /// Gives range bounds in enum order for a wire type; withDecade changes only the upper
        /// bound, from the R17 entry to the 1_0_Ohm entry.
        /// </summary>
        private (Enums.Resistors Min, Enums.Resistors Max) GetResistorsUpDownWireType(WireType wireType, bool withDecade)
        {
            switch (wireType)
            {
                case WireType.Wire2p:
                    return withDecade
                        ? (Enums.Resistors.R2P_R1_1_52_Ohm, Enums.Resistors.R2P_1_0_Ohm)
                        : (Enums.Resistors.R2P_R1_1_52_Ohm, Enums.Resistors.R2P_R17_100000_Ohm);

                case WireType.Wire3p:
                    return withDecade
                        ? (Enums.Resistors.R3P_R1_1_52_Ohm, Enums.Resistors.R3P_1_0_Ohm)
                        : (Enums.Resistors.R3P_R1_1_52_Ohm, Enums.Resistors.R3P_R17_100000_Ohm);

                case WireType.Wire4p:
                    return withDecade
                        ? (Enums.Resistors.R4P_R1_1_52_Ohm, Enums.Resistors.R4P_1_0_Ohm)
                        : (Enums.Resistors.R4P_R1_1_52_Ohm, Enums.Resistors.R4P_R17_100000_Ohm);

                default:
                    throw new SwitchExpressionException((wireType, withDecade));
            }
        }

        /// <summary>
        /// True when any entry lies above the non-decade upper bound of the wire type.
        /// </summary>
        private bool CheckResistorsContainsDecade(WireType wireType, List<Enums.Resistors> resistors)
        {
            var minMax = GetResistorsUpDownWireType(wireType, false);
            return resistors.Exists(x => x > minMax.Max);
        }

        /// <summary>
        /// Returns the first wire type, in enum order, whose non-decade range contains any of the
        /// resistors; an empty list, or one with entries outside all three ranges, gives Wire4p.
        /// </summary>
        private WireType GetWireTypeForResistorsList(List<Enums.Resistors> resistors)
        {
            foreach (WireType wireType in Enum.GetValues(typeof(WireType)))
            {
                var minMax = GetResistorsUpDownWireType(wireType, false);

                if (resistors.Exists(x => x >= minMax.Min && x <= minMax.Max) == true)
                    return wireType;
            }

            return WireType.Wire4p;
        }

        private List<Enums.Resistors> GetResistors(WireType wireType)
        {
            var allResistorsList = Enum.GetValues(typeof(Enums.Resistors)).Cast<Enums.Resistors>().ToList();
            var resistorsUpDown = GetResistorsUpDownWireType(wireType, true);
            return allResistorsList.FindAll(x => x >= resistorsUpDown.Min && x <= resistorsUpDown.Max);
        }

        private List<Enums.Resistors> GetResistorsWithoutDecade(WireType wireType, Enums.Resistors minimal)
        {
            var allResistorsList = Enum.GetValues(typeof(Enums.Resistors)).Cast<Enums.Resistors>().ToList();
            var resistorsUpDown = GetResistorsUpDownWireType(wireType, false);
            // Entries from minimal up to the non-decade upper bound, both ends inclusive.
            return allResistorsList.FindAll(x => x >= minimal && x <= resistorsUpDown.Max);
        }

        /// <summary>
        /// A new list is built on each access.
        /// </summary>
        private List<Enums.Resistors> GetListOnlyOnceToSet
        {
            get
            {
                return new List<Enums.Resistors>
                {
                    Enums.Resistors.R2P_R15_25000_Ohm
                    , Enums.Resistors.R2P_R16_50000_Ohm
                    , Enums.Resistors.R2P_R17_100000_Ohm
                    , Enums.Resistors.R3P_R15_25000_Ohm
                    , Enums.Resistors.R3P_R16_50000_Ohm
                    , Enums.Resistors.R3P_R17_100000_Ohm
                    , Enums.Resistors.R4P_R15_25000_Ohm
                    , Enums.Resistors.R4P_R16_50000_Ohm
                    , Enums.Resistors.R4P_R17_100000_Ohm
                };
            }
        }

        #endregion Private members

        #region Ipan interface

        /// <summary>
        /// These explicit interface members forward to the inherited EEPROM methods.
        /// </summary>
        void ICoefficients.EepromSend(List<byte> eepromContent)
        {
            EepromSend(eepromContent);
        }

        List<byte> ICoefficients.EepromRead()
        {
            return EepromRead();
        }

        #endregion Ipan interface
    }
}
