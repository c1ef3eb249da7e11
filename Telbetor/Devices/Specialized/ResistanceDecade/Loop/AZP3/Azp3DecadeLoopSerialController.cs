/*
 * Drives a serial decade that builds a loop impedance from switched resistors, a coil and
 * short-circuit paths, whose resistance and reactance coefficients are stored in device memory.
 * Before any switching, CheckGetDeviceParameters runs device discovery and caches those
 * coefficients, reloading them when the serial number changes. A requested resistance is met by
 * building several candidate resistor sets and scoring each by the resistance computed from the
 * cached tables. The closest set goes to SetResistorsSerial, which switches ports off and then on
 * and reports the values computed for that set. The class also exposes coefficient access by id,
 * channel voltage readings and EEPROM transfer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.ComponentModel;
using Telbetor.Devices.CrossDevice;
using Telbetor.Devices.CrossDevice.Containers;
using Telbetor.Devices.CrossDevice.Interfaces;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Specialized.ResistanceDecade.LV;
using Telbetor.Devices.Specialized.ResistanceDecade.Loop.AZP3.Enums;
using Telbetor.SF;

namespace Telbetor.Devices.Specialized.ResistanceDecade.Loop.AZP3
{
    [ComponentDataStoragePlace("Azp3DecadeLoop")]
    [ComponentDescription("CID_Azp3DecadeLoopSerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.NormalCommunication)]
    public class Azp3DecadeLoopSerialController : CrossSerialController<Azp3DecadeLoopSerialCommunication, Azp3DecadeLoopFrameBuilder>,
        IControllerTestability, ISettingsAutodetection, IDiscoverableDeviceController, ICoefficients, ILoopResistanceDecadeFunctionality, ILVResistanceDecadeFunctionality,
        IUncertaintyOfMeasurement, ISecureDevice, IVoltagesMeasures
    {
        /// <summary>
        /// Resistor enum values sorted ascending; null until CheckGetDeviceParameters first loads
        /// coefficients, and the strategy helpers index it by position.
        /// </summary>
        private List<Resistors> m_ResistorsIn;
        /// <summary>
        /// Number of Resistors members, fixed at construction; it bounds the position loops in the
        /// strategy helpers.
        /// </summary>
        private readonly int m_ResistorsCount = Enum.GetValues(typeof(Resistors)).Length;

        /// <summary>
        /// A selection made only of these resistors counts as a low loop: S7 is driven off and the
        /// Zw_0_2_Ohm correction applies; any other member makes it a high loop.
        /// </summary>
        private readonly List<Resistors> m_ResistorsLowLoop = new List<Resistors>() { Resistors.Loop_0_1Ohm, Resistors.Loop_0_22Ohm, Resistors.Loop_0_47Ohm, Resistors.Loop_1Ohm };

        /// <summary>
        /// Cached resistor coefficients read from device memory; with the coil and short-circuit
        /// tables they are the only source for computed results.
        /// </summary>
        private Dictionary<Resistors, double> m_ResistorsValues = new Dictionary<Resistors, double>();
        private Dictionary<Resistors, double> m_ReactanceValues = new Dictionary<Resistors, double>();

        private Dictionary<Coils, double> m_CoilsResistanceValues = new Dictionary<Coils, double>();
        private Dictionary<Coils, double> m_CoilsReactanceValues = new Dictionary<Coils, double>();

        /// <summary>
        /// Short-circuit values added as a correction to every computed total, chosen by whether
        /// the selection is empty, low or high.
        /// </summary>
        private Dictionary<ShortCircuits, double> m_ShortCircuitsResistanceValues = new Dictionary<ShortCircuits, double>();
        private Dictionary<ShortCircuits, double> m_ShortCircuitsReactanceValues = new Dictionary<ShortCircuits, double>();

        /// <summary>
        /// Serial number the cached tables belong to; a different serial from discovery forces a
        /// full reload.
        /// </summary>
        private string m_SerialNumberForResistorValues = string.Empty;

        public Azp3DecadeLoopSerialController()
        {
            SchemaImage = null;
        }

        /// <summary>
        /// Each overload casts its enum to byte, so the enum value is the memory id under which the
        /// resistance and reactance pair is stored.
        /// </summary>
        public void SetResistanceInduction(Resistors resistor, double resistance, double reactance)
        {
            SetValuesToMemory((byte)resistor, resistance, reactance);
        }

        public void SetResistanceInduction(ShortCircuits shortCircuit, double resistance, double reactance)
        {
            SetValuesToMemory((byte)shortCircuit, resistance, reactance);
        }

        public void SetResistanceInduction(Coils coil, double resistance, double reactance)
        {
            SetValuesToMemory((byte)coil, resistance, reactance);
        }

        /// <summary>
        /// Reads the pair stored under the element's byte id; CheckGetDeviceParameters uses these
        /// reads to fill its caches.
        /// </summary>
        public void GetResistanceInduction(Resistors resistor, out double resistance, out double reactance)
        {
            GetValuesFromMemory((byte)resistor, out resistance, out reactance);
        }

        public void GetResistanceInduction(ShortCircuits shortCircuit, out double resistance, out double reactance)
        {
            GetValuesFromMemory((byte)shortCircuit, out resistance, out reactance);
        }

        public void GetResistanceInduction(Coils coil, out double resistance, out double reactance)
        {
            GetValuesFromMemory((byte)coil, out resistance, out reactance);
        }

        /// <summary>
        /// Measurement constants use the same memory read; the second stored value comes back
        /// through trash.
        /// </summary>
        public void GetMeasureConsts(MeasureConsts measureConsts, out double measureConst, out double trash)
        {
            GetValuesFromMemory((byte)measureConsts, out measureConst, out trash);
        }

        /// <summary>
        /// Approximates the requested resistance by trying several resistor sets, switches the
        /// closest and overwrites both ref arguments with values computed from the cached tables.
        /// </summary>
        public void SetResistance(ref double resistance, ref double reactance)
        {
            List<List<Resistors>> resistorsStrategies = new List<List<Resistors>>();

            // Must run before any lookup below: it fills the coefficient tables and m_ResistorsIn,
            // and throws if discovery fails.
            CheckGetDeviceParameters();

            // Coil0 is included when the requested reactance exceeds half its reactance; e.g.
            // Coil0 reactance 2.0 and request 1.5 gives 1.5 > 1.0, so coils is true.
            bool coils = reactance > 0.5 * m_CoilsReactanceValues[Coils.Coil0];

            resistorsStrategies.Add(GetResistorsStrategyFromUpLessThan(resistance, reactance, coils));

            // One candidate per resistor, each limited to positions up to one above it; the top
            // member yields an empty set.
            foreach (Resistors resistor in Enum.GetValues(typeof(Resistors)))
            {
                resistorsStrategies.Add(GetResistorsStrategyStartFromResistor(resistor, resistance, reactance, coils));
            }

            // Last candidate is plain greedy subtraction, which ignores corrections and the coil.
            resistorsStrategies.Add(GetResistorsStrategyIssuingTheRest(resistance, reactance));

            if (resistorsStrategies.Count == 0)
            {
                resistance = reactance = double.NaN;
                return;
            }

            List<Resistors> resistorsOptimal = new List<Resistors>();

            resistorsOptimal = resistorsStrategies[0];

            // Scoring uses the computed resistance including correction and coil; only a strictly
            // smaller error replaces the best, so ties keep the earlier candidate, and reactance
            // is not scored.
            foreach (var resistors in resistorsStrategies)
            {
                if (Math.Abs(resistance - GetResistanceFromList(resistorsOptimal, coils)) > Math.Abs(resistance - GetResistanceFromList(resistors, coils)))
                {
                    resistorsOptimal = resistors;
                }
            }

            // Resistance and reactance are replaced by what the chosen set yields.
            SetResistorsSerial(resistorsOptimal, coils, out resistance, out reactance);
        }

        /// <summary>
        /// The byte goes through Resistors and back to byte unchanged, so short-circuit, coil or
        /// constant ids are written as well.
        /// </summary>
        public void SetCoefficients(byte resistor, double resistance, double reactance)
        {
            SetResistanceInduction((Resistors)resistor, resistance, reactance);
        }

        public void GetCoefficients(byte resistor, out double resistance, out double reactance)
        {
            GetResistanceInduction((Resistors)resistor, out resistance, out reactance);
        }

        /// <summary>
        /// Values are concatenated in the same order as GetAllIdNames, so index i in both arrays
        /// refers to the same id.
        /// </summary>
        public int[] GetAllIdValues()
        {
            List<int> res = new List<int>();

            foreach (int x in Enum.GetValues(typeof(ShortCircuits)))
            {
                res.Add(x);
            }

            foreach (int x in Enum.GetValues(typeof(Resistors)))
            {
                res.Add(x);
            }

            foreach (int x in Enum.GetValues(typeof(Coils)))
            {
                res.Add(x);
            }

            foreach (int x in Enum.GetValues(typeof(Canals)))
            {
                res.Add(x);
            }

            foreach (int x in Enum.GetValues(typeof(MeasureConsts)))
            {
                res.Add(x);
            }

            return res.ToArray();
        }

        /// <summary>
        /// Order must stay in step with GetAllIdValues.
        /// </summary>
        public string[] GetAllIdNames()
        {
            List<string> res = new List<string>();

            foreach (var x in Enum.GetNames(typeof(ShortCircuits)))
            {
                res.Add(x);
            }

            foreach (var x in Enum.GetNames(typeof(Resistors)))
            {
                res.Add(x);
            }

            foreach (var x in Enum.GetNames(typeof(Coils)))
            {
                res.Add(x);
            }

            foreach (var x in Enum.GetNames(typeof(Canals)))
            {
                res.Add(x);
            }

            foreach (var x in Enum.GetNames(typeof(MeasureConsts)))
            {
                res.Add(x);
            }

            return res.ToArray();
        }

        /// <summary>
        /// Writes two port groups, first switching every resistor and coil off and then the
        /// requested ports on; the outputs are computed from the cached tables.
        /// </summary>
        public void SetResistorsSerial(List<Resistors> resistors, bool coils, out double resistance, out double reactance)
        {
            resistance = reactance = double.NaN;

            CheckGetDeviceParameters();

            // Off states for every resistor and coil port, so nothing from the previous setting
            // stays on.
            List<PortStates> portsStatesToClear = new List<PortStates>();

            ((int[])Enum.GetValues(typeof(Resistors))).ToList().ForEach(port => { portsStatesToClear.Add(new PortStates(new Azp3DecadeLoopResultParametersPort((Resistors)port), false)); });

            ((int[])Enum.GetValues(typeof(Coils))).ToList().ForEach(port => { portsStatesToClear.Add(new PortStates(new Azp3DecadeLoopResultParametersPort((Coils)port), false)); });

            List<PortStates> portsStatesToSet = new List<PortStates>();
            bool invertProgrammMcuControllSignal;

            // Empty selection: with the coil, S7 off and Coil0 on are written; without it, S7
            // joins the off list and S17 is left true at the end.
            if (resistors.Count == 0)
            {
                if (coils)
                {
                    portsStatesToSet.Add(new PortStates(new Azp3DecadeLoopResultParametersPort(Ports.S7), false));
                    invertProgrammMcuControllSignal = false;
                    portsStatesToSet.Add(new PortStates(new Azp3DecadeLoopResultParametersPort(Coils.Coil0), coils));
                }
                else
                {
                    invertProgrammMcuControllSignal = true;

                    portsStatesToClear.Add(new PortStates(new Azp3DecadeLoopResultParametersPort(Ports.S7), false));
                }
            }
            else
            {
                invertProgrammMcuControllSignal = false;
                // S7 follows the loop range: true when any selected resistor lies outside
                // m_ResistorsLowLoop.
                portsStatesToSet.Add(new PortStates(new Azp3DecadeLoopResultParametersPort(Ports.S7), HighResistanceLoop(resistors)));
                portsStatesToSet.Add(new PortStates(new Azp3DecadeLoopResultParametersPort(Coils.Coil0), coils));

                resistors.ForEach(port => { portsStatesToSet.Add(new PortStates(new Azp3DecadeLoopResultParametersPort(port), true)); });
            }

            // S17 is held true while the group writes run, then set to
            // invertProgrammMcuControllSignal, which is true only for an empty selection without
            // the coil.
            SetState(new Azp3DecadeLoopResultParametersPort(Ports.S17), true);

            // Clearing precedes setting; since both lists can name the same port, the later set
            // write decides its final state.
            SetGroupStates(portsStatesToClear);
            SetGroupStates(portsStatesToSet);

            SetState(new Azp3DecadeLoopResultParametersPort(Ports.S17), invertProgrammMcuControllSignal);

            // Reported values include the same correction the selection implies; they are not
            // measured.
            resistance = GetResistanceFromList(resistors, coils);
            reactance = GetReactanceFromList(resistors, coils);
        }

        /// <summary>
        /// LV functionality realization
        /// </summary>
        public void SetResistance(ref double resistance, ref double imax, ResistorType resistorType)
        {
            // imax and the resistor type are not used; reactance 0 leaves the coil out unless
            // Coil0 reactance is negative.
            double reactance = 0;

            SetResistance(ref resistance, ref reactance);
        }

        public void SetResistance(ref double resistance, ref double imax, WireType wireType)
        {
            // Same as the resistor-type overload; the wire type is not used.
            double reactance = 0;

            SetResistance(ref resistance, ref reactance);
        }

        public void UnsetResistance()
        {
            // Delegates to the communication layer's ClearAll instead of writing port groups here.
            SerialCommunication.ClearAll();
        }

        /// <summary>
        /// Same search as SetResistance, but the caller decides whether Coil0 is in the loop
        /// instead of the reactance threshold.
        /// </summary>
        void ILoopResistanceDecadeFunctionality.SetResistanceWithCoil(ref double resistance, ref double reactance, bool coils)
        {
            List<List<Resistors>> resistorsStrategies = new List<List<Resistors>>();

            CheckGetDeviceParameters();

            resistorsStrategies.Add(GetResistorsStrategyFromUpLessThan(resistance, reactance, coils));

            foreach (Resistors resistor in Enum.GetValues(typeof(Resistors)))
            {
                resistorsStrategies.Add(GetResistorsStrategyStartFromResistor(resistor, resistance, reactance, coils));
            }

            resistorsStrategies.Add(GetResistorsStrategyIssuingTheRest(resistance, reactance));

            if (resistorsStrategies.Count == 0)
            {
                resistance = reactance = double.NaN;
                return;
            }

            List<Resistors> resistorsOptimal = new List<Resistors>();

            resistorsOptimal = resistorsStrategies[0];

            foreach (var resistors in resistorsStrategies)
            {
                if (Math.Abs(resistance - GetResistanceFromList(resistorsOptimal, coils)) > Math.Abs(resistance - GetResistanceFromList(resistors, coils)))
                {
                    resistorsOptimal = resistors;
                }
            }

            SetResistorsSerial(resistorsOptimal, coils, out resistance, out reactance);
        }

        public Telbetor.Devices.Measurements.UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, Telbetor.Devices.Measurments.Enums.MeasurementFunction measurementFunction)
        {
            return UncertaintyOfMeasurement.UncertaintyAzp3DecadeLoop(measurmentValue, measurementFunction);
        }

        /// <summary>
        /// Sum of selected resistor values plus the correction for the selection, plus Coil0
        /// resistance when coils is true; an empty list still yields the Zw correction.
        /// </summary>
        private double GetResistanceFromList(List<Resistors> resistors, bool coils)
        {
            double res = 0;

            foreach (Resistors resistor in resistors)
            {
                res += m_ResistorsValues[resistor];
            }

            res += CorrectionResistance(resistors);

            if (coils)
            {
                res += m_CoilsResistanceValues[Coils.Coil0];
            }

            return res;
        }

        /// <summary>
        /// Reactance counterpart of GetResistanceFromList, with the same correction and coil rules.
        /// </summary>
        private double GetReactanceFromList(List<Resistors> resistors, bool coils)
        {
            double res = 0;

            foreach (Resistors resistor in resistors)
            {
                res += m_ReactanceValues[resistor];
            }

            res += CorrectionReactance(resistors);

            if (coils)
            {
                res += m_CoilsReactanceValues[Coils.Coil0];
            }

            return res;
        }

        /// <summary>
        /// True if any resistor lies outside m_ResistorsLowLoop; false for an empty list.
        /// </summary>
        private bool HighResistanceLoop(List<Resistors> resistors)
        {
            bool res = false;

            resistors.ForEach(x => { res |= !m_ResistorsLowLoop.Contains(x); });

            return res;
        }

        /// <summary>
        /// Empty selection uses Zw, all-low uses Zw_0_2_Ohm, anything else Zw_2_INF_Ohm; e.g.
        /// {Loop_0_1Ohm, Loop_1Ohm} is all-low.
        /// </summary>
        private double CorrectionResistance(List<Resistors> resistors)
        {
            if (resistors.Count == 0)
            {
                return m_ShortCircuitsResistanceValues[ShortCircuits.Zw];
            }

            if (!HighResistanceLoop(resistors))
            {
                return m_ShortCircuitsResistanceValues[ShortCircuits.Zw_0_2_Ohm];
            }

            return m_ShortCircuitsResistanceValues[ShortCircuits.Zw_2_INF_Ohm];
        }

        private double CorrectionReactance(List<Resistors> resistors)
        {
            if (resistors.Count == 0)
            {
                return m_ShortCircuitsReactanceValues[ShortCircuits.Zw];
            }

            if (!HighResistanceLoop(resistors))
            {
                return m_ShortCircuitsReactanceValues[ShortCircuits.Zw_0_2_Ohm];
            }

            return m_ShortCircuitsReactanceValues[ShortCircuits.Zw_2_INF_Ohm];
        }

        /// <summary>
        /// Greedy from the highest position down: a resistor is added when neither its resistance
        /// nor reactance exceeds the request and it brings the computed total closer; e.g. request
        /// 1.5, total 0.3, a 1.0 element cuts the error from 1.2 to 0.2.
        /// </summary>
        private List<Resistors> GetResistorsStrategyFromUpLessThan(double resistance, double reactance, bool coils)
        {
            List<Resistors> res = new List<Resistors>();

            for (int i = m_ResistorsCount - 1; i >= 0; i--)
            {
                double currentResistance = m_ResistorsValues[m_ResistorsIn[i]];
                double currentXesistance = m_ReactanceValues[m_ResistorsIn[i]];

                // The closeness test uses the correction of the list before this resistor is
                // added.
                if (currentResistance <= resistance && currentXesistance <= reactance && Math.Abs(resistance - (currentResistance + GetResistanceFromList(res, coils))) < Math.Abs(resistance - GetResistanceFromList(res, coils)))
                {
                    res.Add(m_ResistorsIn[i]);
                }
            }

            return res;
        }

        /// <summary>
        /// Like the greedy search, but it starts one position above the given resistor and requires
        /// each added resistor's reactance to be at least the request.
        /// </summary>
        private List<Resistors> GetResistorsStrategyStartFromResistor(Resistors resistor, double resistance, double reactance, bool coils)
        {
            List<Resistors> res = new List<Resistors>();

            // When that start position falls outside m_ResistorsIn, an empty candidate is
            // returned.
            if ((int)resistor + 1 >= m_ResistorsCount)
            {
                return new List<Resistors>();
            }

            for (int i = (int)resistor + 1; i >= 0; i--)
            {
                double currentResistance = m_ResistorsValues[m_ResistorsIn[i]];
                double currentXesistance = m_ReactanceValues[m_ResistorsIn[i]];

                if (currentXesistance >= reactance && Math.Abs(resistance - (currentResistance + GetResistanceFromList(res, coils))) < Math.Abs(resistance - GetResistanceFromList(res, coils)))
                {
                    res.Add(m_ResistorsIn[i]);
                }
            }

            return res;
        }

        /// <summary>
        /// Subtracts from the remaining resistance: from the highest enum value down, a resistor is
        /// taken when its reactance reaches the request and its value fits; e.g. 1.5 takes 1.0,
        /// leaving 0.5, then 0.47, leaving 0.03.
        /// </summary>
        private List<Resistors> GetResistorsStrategyIssuingTheRest(double resistance, double reactance)
        {
            List<Resistors> res = new List<Resistors>();

            // j - i turns the enum value into a position in m_ResistorsIn, while the added item is
            // the enum value j itself.
            for (int i = ((int[])Enum.GetValues(typeof(Resistors))).Min(), j = ((int[])Enum.GetValues(typeof(Resistors))).Max(); j >= i; j--)
            {
                double currentResistance = m_ResistorsValues[m_ResistorsIn[j - i]];
                double currentReactance = m_ReactanceValues[m_ResistorsIn[j - i]];

                if (currentReactance >= reactance && currentResistance <= resistance)
                {
                    res.Add((Resistors)j);

                    resistance -= m_ResistorsValues[m_ResistorsIn[j - i]];
                }
            }

            return res;
        }

        /// <summary>
        /// Runs discovery on every call and throws its error message on failure; coefficients
        /// reload only when a table is empty, incomplete or belongs to another serial number.
        /// </summary>
        private void CheckGetDeviceParameters()
        {
            DeviceDiscoveryResult ddr = ObtainDeviceDiscoveryParameters();

            if (!ddr.OperationResult)
            {
                throw new Exception(ddr.ErrorMessage);
            }

            if (m_ResistorsValues.Count != Enum.GetValues(typeof(Resistors)).Length ||
                m_ReactanceValues.Count != Enum.GetValues(typeof(Resistors)).Length ||
                m_ResistorsValues.Count == 0 ||
                string.Compare(m_SerialNumberForResistorValues, ddr.SerialNumber) != 0)
            {
                // All six tables are cleared first because Add below would throw on keys already
                // present.
                m_ResistorsValues.Clear();
                m_ReactanceValues.Clear();
                m_ShortCircuitsResistanceValues.Clear();
                m_ShortCircuitsReactanceValues.Clear();
                m_CoilsResistanceValues.Clear();
                m_CoilsReactanceValues.Clear();

                foreach (Resistors resistor in Enum.GetValues(typeof(Resistors)))
                {
                    GetResistanceInduction(resistor, out double resistor_value, out double resistor_xeactance);
                    m_ResistorsValues.Add(resistor, resistor_value);
                    m_ReactanceValues.Add(resistor, resistor_xeactance);
                }

                foreach (ShortCircuits resistor in Enum.GetValues(typeof(ShortCircuits)))
                {
                    GetResistanceInduction(resistor, out double resistor_value, out double resistor_xeactance);
                    m_ShortCircuitsResistanceValues.Add(resistor, resistor_value);
                    m_ShortCircuitsReactanceValues.Add(resistor, resistor_xeactance);
                }

                foreach (Coils resistor in Enum.GetValues(typeof(Coils)))
                {
                    GetResistanceInduction(resistor, out double resistor_value, out double resistor_xeactance);
                    m_CoilsResistanceValues.Add(resistor, resistor_value);
                    m_CoilsReactanceValues.Add(resistor, resistor_xeactance);
                }

                // Sorted ascending, so positions in m_ResistorsIn follow the enum values' order.
                m_ResistorsIn = new List<Resistors>((Resistors[])Enum.GetValues(typeof(Resistors)));
                m_ResistorsIn.Sort();

                // Recorded only after every table is filled.
                m_SerialNumberForResistorValues = ddr.SerialNumber;
            }
        }

        /// <summary>
        /// Requests zero resistance and reactance, so SetResistance switches the set computed
        /// closest to zero, with the coil off for positive Coil0 reactance.
        /// </summary>
        public void SecureDevice()
        {
            double zw = 0;
            double xw = 0;
            SetResistance(ref zw, ref xw);
        }

        /// <summary>
        /// Each call queries the channel once and keeps only the bit value; GetVoltageScale makes
        /// its own query.
        /// </summary>
        public float GetVoltageBit(byte canal)
        {
            SerialCommunication.GetVoltage(canal, out float bit, out float scale);
            return bit;
        }

        public float GetVoltageScale(byte canal)
        {
            SerialCommunication.GetVoltage(canal, out float bit, out float scale);
            return scale;
        }

        /// <summary>
        /// GetCanalsNames returns the names in the matching order.
        /// </summary>
        public Array GetCanalsValues()
        {
            return Enum.GetValues(typeof(Canals));
        }

        public string[] GetCanalsNames()
        {
            return Enum.GetNames(typeof(Canals));
        }

        /// <summary>
        /// No coefficient id is reported as constant.
        /// </summary>
        public bool IsCoeffConst(byte id)
        {
            return false;
        }

        public float GetVoltageBit(Canals canal)
        {
            return GetVoltageBit((byte)canal);
        }

        public float GetVoltageScale(Canals canal)
        {
            return GetVoltageScale((byte)canal);
        }

        /// <summary>
        /// Explicit interface members forward to the base class EEPROM transfer.
        /// </summary>
        void ICoefficients.EepromSend(List<byte> eepromContent)
        {
            base.EepromSend(eepromContent);
        }

        List<byte> ICoefficients.EepromRead()
        {
            return base.EepromRead();
        }
    }
}
