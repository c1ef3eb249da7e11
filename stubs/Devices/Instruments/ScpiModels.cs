// Stand-in tables of the SCPI instruments: each factory gives one model its identity, its names
// and its reply format on top of the common SCPI parser (ScpiInstrument / ScpiMultimeter). The Rigol
// DM3 and Fluke 5502A models also serve the SCPI multimeter of Devices and the calibration bench.
using System.Globalization;

namespace Stubs.Devices.Instruments
{
    public static class ScpiModels
    {
        /// <summary> The Rigol DM3's names of the functions, as its FUNC? answers them. </summary>
        public static readonly Dictionary<string, string> RigolNames = new Dictionary<string, string>
        {
            ["VOLT:DC"] = "DCV", ["VOLT:AC"] = "ACV", ["CURR:DC"] = "DCI", ["CURR:AC"] = "ACI", ["RES"] = "2WR", ["FREQ"] = "FREQ"
        };

        /// <summary> Rigol DM3058/DM3068 (VISA): FUNC? answers DCV, ACV, DCI, ACI, 2WR, FREQ. </summary>
        public static ScpiMultimeter RigolDm3(string identity = "RIGOL TECHNOLOGIES,DM3068,DM3D123456789,01.01.00.01.00.00") =>
            new ScpiMultimeter(identity, f => RigolNames[f]);

        /// <summary> Keithley 2000 on RS-232: FUNC? answers the quoted long name; replies end in CR. </summary>
        public static ScpiMultimeter Keithley2000()
        {
            var meter = new ScpiMultimeter("KEITHLEY INSTRUMENTS INC.,MODEL 2000,1234567,A19", f => "\"" + f + "\"") { ReplyEnd = "\r" };
            return meter;
        }
    
        private static readonly Dictionary<string, string> s_SiglentSdmNames = new Dictionary<string, string>
        {
            ["VOLT:DC"] = "VOLT", ["VOLT:AC"] = "VOLT:AC", ["CURR:DC"] = "CURR", ["CURR:AC"] = "CURR:AC", ["RES"] = "RES", ["FREQ"] = "FREQ"
        };

        /// <summary>
        /// Siglent SDM3065X (VISA): FUNC? answers the quoted short name ("VOLT" is DC); the
        /// function's NPLC, RANG and (AC) BAND settings are kept per function, BAND? with its unit.
        /// </summary>
        public static ScpiMultimeter SiglentSdm3065X()
        {
            var meter = new ScpiMultimeter("Siglent Technologies,SDM3065X,SDM36FAX1R1234,3.01.01.10", f => "\"" + s_SiglentSdmNames[f] + "\"");
            meter.On(@"^(?<f>[A-Z:]+):BAND\?$", m => (meter.Setting(m.Groups["f"].Value + ":BAND") ?? "20") + "Hz");
            return meter;
        }

        /// <summary> Agilent 34401A on RS-232: FUNC? answers the quoted long name; replies end in CR LF. </summary>
        public static ScpiMultimeter Agilent34401A() =>
            new ScpiMultimeter("HEWLETT-PACKARD,34401A,0,11-5-2", f => "\"" + f + "\"") { ReplyEnd = "\r\n" };

        /// <summary>
        /// Siglent SPD3303 (VISA), channel 1 into a resistive load: CHn:VOLT/CURR set the voltage
        /// and the current limit, OUTP CHn,ON|OFF switches, MEAS:VOLT?/CURR? CHn read what the load
        /// gets (constant voltage, or constant current once the limit is reached).
        /// </summary>
        public static ScpiInstrument SiglentSpd(double loadOhms)
        {
            var supply = new ScpiInstrument("Siglent Technologies,SPD3303X-E,SPD3XIDX1R1234,1.01.01.02.07R2,V3.0");
            supply.Settings["OUTPUT CH1"] = "OFF";
            Func<double> volts = () => supply.Setting("OUTPUT CH1") != "ON" ? 0
                : Math.Min(supply.Number("CH1:VOLTAGE"), supply.Number("CH1:CURRENT") * loadOhms);
            supply.On(@"^OUTP(UT)? (?<ch>CH\d),(?<s>ON|OFF)$", m => { supply.Settings["OUTPUT " + m.Groups["ch"].Value] = m.Groups["s"].Value; return null; });
            supply.On(@"^MEAS(URE)?:VOLT(AGE)?\? CH1$", m => volts().ToString("0.000", CultureInfo.InvariantCulture));
            supply.On(@"^MEAS(URE)?:CURR(ENT)?\? CH1$", m => (volts() / loadOhms).ToString("0.000", CultureInfo.InvariantCulture));
            return supply;
        }

        /// <summary>
        /// Keithley 248 high voltage supply (VISA): VSETn, ILIMn, VLIMn set (no space before the
        /// value), HVON/HVOF switch, VOUT? reads the output voltage (limited by VLIM).
        /// </summary>
        public static ScpiInstrument Keithley248()
        {
            var supply = new ScpiInstrument("KEITHLEY INSTRUMENTS INC.,MODEL 248,1234567,A01");
            supply.Settings["VLIM"] = "5000";
            supply.On(@"^(?<p>VSET|ILIM|VLIM)(?<v>[-+0-9.Ee]+)$", m => { supply.Settings[m.Groups["p"].Value] = m.Groups["v"].Value; return null; });
            supply.On(@"^HV(?<s>ON|OF)$", m => { supply.Settings["HV"] = m.Groups["s"].Value; return null; });
            supply.On(@"^VOUT\?$", m => (supply.Setting("HV") == "ON" ? Math.Min(supply.Number("VSET"), supply.Number("VLIM")) : 0).ToString("E4", CultureInfo.InvariantCulture));
            return supply;
        }

        private static readonly Dictionary<string, string> s_RigolWaves = new Dictionary<string, string>
        {
            ["SINUSOID"] = "SIN", ["SQUARE"] = "SQU", ["RAMP"] = "RAMP", ["PULSE"] = "PULS", ["NOISE"] = "NOIS", ["DC"] = "DC", ["USER"] = "USER", ["HARMONIC"] = "HARM"
        };

        /// <summary>
        /// Rigol DG1000Z generator (VISA): SOURn:FUNC takes a waveform keyword in long or short form
        /// (SIN/SINusoid ...); an unknown keyword is refused (error queue), not applied.
        /// </summary>
        public static ScpiInstrument RigolDg1000z()
        {
            var generator = new ScpiInstrument("Rigol Technologies,DG1062Z,DG1ZA123456789,00.01.14");
            generator.On(@"^SOUR(CE)?(?<n>[12]):FUNC(TION)? (?<w>\w+)$", m =>
            {
                var word = m.Groups["w"].Value.ToUpperInvariant();
                var wave = s_RigolWaves.FirstOrDefault(w => w.Key == word || w.Value == word).Value;
                generator.Settings[wave != null ? "SOUR" + m.Groups["n"].Value + ":FUNC" : "SYST:ERR"] = wave ?? "-224,\"Illegal parameter value\"";
                return null;
            });
            return generator;
        }

        /// <summary>
        /// Keithley 6485 picoammeter (VISA): READ? takes one reading of the input current, in the
        /// instrument's exponent form (+1.234500E-09); with zero check on the input is shorted.
        /// </summary>
        public static ScpiInstrument Keithley6485(Func<double> inputAmperes)
        {
            var ammeter = new ScpiInstrument("KEITHLEY INSTRUMENTS INC.,MODEL 6485,1234567,B03");
            ammeter.On(@"^READ\?$", m => (ammeter.Setting("SYST:ZCH") == "OFF" ? inputAmperes() : 0).ToString("+0.000000E+00;-0.000000E+00", CultureInfo.InvariantCulture));
            return ammeter;
        }

        /// <summary>
        /// Fluke 8508A reference multimeter (VISA), resistance: OHMS FOUR_WR or TRUE_OHMS select the
        /// function, RDG? reads the resistor on the input, DEVTN? ABSOLUTE the spread of the block.
        /// </summary>
        public static ScpiInstrument Fluke8508A(double ohms, double deviation)
        {
            var meter = new ScpiInstrument("FLUKE,8508A,123456789,1.0");
            meter.On(@"^TRUE_OHMS$", m => { meter.Settings["OHMS"] = "TRUE_OHMS"; return null; });
            meter.On(@"^RDG\?$", m => (meter.Setting("OHMS") != null ? ohms : 0).ToString("+0.0000000E+00", CultureInfo.InvariantCulture));
            meter.On(@"^DEVTN\? ABSOLUTE$", m => deviation.ToString("+0.0000000E+00", CultureInfo.InvariantCulture));
            return meter;
        }

        /// <summary>
        /// Rigol DS1054Z scope (VISA) as the program talks to it: CHANnelN:SCALE and TIMebase
        /// settings, CURV? sends the trace of the selected source as ":CURVE v1,v2,...,vN", each
        /// sample a 16-bit code over the ten vertical divisions (65535 = 10 divisions).
        /// </summary>
        public static ScpiInstrument RigolDs1054z(Func<int, double[]> channelVolts)
        {
            var scope = new ScpiInstrument("RIGOL TECHNOLOGIES,DS1054Z,DS1ZA123456789,00.04.04.SP3");
            scope.Settings["TIMEBASE:MAIN:SCALE"] = "1.000000e-03";
            for (var n = 1; n <= 4; n++)
            {
                scope.Settings["CHANNEL" + n + ":SCALE"] = "1.000000e+00";
            }
            scope.On(@"^CURV(E)?\?$", m =>
            {
                var channel = int.Parse((scope.Setting("DATA:SOURCE") ?? "CH1").Substring(2), CultureInfo.InvariantCulture);
                var scale = scope.Number("CHANNEL" + channel + ":SCALE");
                return ":CURVE " + string.Join(",", channelVolts(channel).Select(v => Math.Round(v / (scale * 10) * 65535).ToString(CultureInfo.InvariantCulture)));
            });
            return scope;
        }
    
        /// <summary>
        /// Fluke 5502A calibrator on RS-232: OUT value unit, frequency Hz sets the output (0 Hz is DC),
        /// OPER / STBY (or *RST) switch it to the terminals or off, OPER? answers 1 or 0.
        /// </summary>
        public static ScpiInstrument Fluke5502A(string identity = "FLUKE,5502A,1234567,1.4")
        {
            var calibrator = new ScpiInstrument(identity) { ReplyEnd = "\r\n" };
            calibrator.Settings["OPER"] = "0";
            calibrator.On(@"^OUT (?<v>[-+0-9.]+) (?<u>V|A), (?<f>[0-9.]+) HZ$", m =>
            {
                calibrator.Settings["OUT"] = m.Groups["v"].Value + " " + m.Groups["u"].Value + ", " + m.Groups["f"].Value + " HZ";
                return null;
            });
            calibrator.On(@"^OPER$", m => { calibrator.Settings["OPER"] = "1"; return null; });
            calibrator.On(@"^(STBY|\*RST)$", m => { calibrator.Settings["OPER"] = "0"; return null; });
            return calibrator;
        }
    
        /// <summary>
        /// Fluke 4180 infrared calibrator on RS-232: SOUR:SPO sets the plate temperature, which
        /// the plate holds while the output is on (OUTP:STAT 1; off it drifts to the room's 23 C);
        /// SOUR:SENS:DATA? reads it, SOUR:STAB:TEST? answers 1 when settled, SOUR:EMIS sets the
        /// emissivity compensation. Replies end in CR LF.
        /// </summary>
        public static ScpiInstrument Fluke4180()
        {
            var calibrator = new ScpiInstrument("FLUKE,4180,1234567,1.10") { ReplyEnd = "\r\n" };
            calibrator.Settings["SOUR:EMIS"] = "0.95";
            Func<bool> on = () => calibrator.Setting("OUTP:STAT") == "1";
            calibrator.On(@"^SOUR:SENS:DATA\?$", m => (on() ? calibrator.Number("SOUR:SPO", 23) : 23).ToString("0.00", CultureInfo.InvariantCulture));
            calibrator.On(@"^SOUR:STAB:TEST\?$", m => on() ? "1" : "0");
            return calibrator;
        }
    }
}
