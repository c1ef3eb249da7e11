using Stubs.Devices.Instruments;
using Telbetor.Devices.Specialized;
using Stubs.Devices.Devices;
using Telbetor.Devices.Specialized.RCDSimulator;
using Telbetor.Devices.Specialized.ResistanceDecade.HV;
using Telbetor.Devices.Specialized.ResistanceDecade.HV.AZP3;
using Telbetor.Devices.Specialized.ResistanceDecade.HV.AZP3.Enums;
using Telbetor.Devices.Specialized.ResistanceDecade.HV.WRD;
using Telbetor.Devices.Specialized.RCDSimulator.ESWRcd;
using Telbetor.Devices.Specialized.ResistanceDecade.LV;
using Telbetor.Devices.Specialized.ResistanceDecade.LV.ADN1;
using Telbetor.Devices.Specialized.ResistanceDecade.LV.Azp4DecadeLv;
using Azp4Enums = Telbetor.Devices.Specialized.ResistanceDecade.LV.Azp4DecadeLv.Enums;
using Telbetor.Devices.Specialized.SignalTower;
using Telbetor.Devices.Specialized.SoilElectrodeSimulator;
using Telbetor.Devices.Specialized.SoilElectrodeSimulator.Sem1;
using Telbetor.Devices.Specialized.SignalTower.ASS2;
using Xunit;

namespace Telbetor.Tests.Instruments
{
    [Collection("Instruments")]
    public class DecadeAndSimulatorTests
    {
        /// <summary>
        /// The port is reduced to an (address, number) pair so it can be compared with the pairs
        /// the board records in PortsOn.
        /// </summary>
        private static (byte, byte) Port(Telbetor.Devices.CrossDevice.Containers.ResultParametersPort port) => (port.Address, port.NumberOfPort);

        [Fact]
        public void Adn1DecadeSetsAResistanceReportsWhatItSetAndClears()
        {
            var decade = new Adn1Decade();
            using (var line = new Bench<Adn1Decade>(decade))
            {
                var adn1 = line.Open<ADN1SerialController>(new LVResistanceDecade());
                double resistance = 1234.5678, imax = 0.05;

                // The asked 1234.5678 must be set as 1234.57 and returned through the ref
                // argument, while imax stays 0.05.
                adn1.SetResistance(ref resistance, ref imax, ResistorType.Precision);
                Assert.Equal(1234.57, resistance, 3);
                Assert.Equal(0.05, imax, 6);
                Assert.Equal(1234.57, decade.Resistance, 6);

                adn1.UnsetResistance();
                Assert.True(double.IsNaN(decade.Resistance));
            }
        }

        [Fact]
        public void Azp3HvDecadePutsInSeriesTheCalibratedStepsNearestTheAskedResistance()
        {
            var board = new CrossBoard(5, "Azp3DecadeHvDevice v1.00") { SerialNumber = "A30001" };
            using (var line = new Bench<CrossBoard>(board))
            {
                var decade = line.Open<Azp3DecadeHvSerialController>(new HVResistanceDecade());
                // There are 21 nominal steps, and each is calibrated 0.1 % high.
                var nominal = new[] { 50e3, 100e3, 200e3, 400e3, 800e3, 1.5e6, 3e6, 6e6, 10e6, 20e6, 40e6, 75e6, 150e6, 300e6, 500e6, 1e9, 2e9, 4e9, 8e9, 15e9, 40e9 };
                for (var r = 0; r < nominal.Length; r++)
                {
                    decade.SetCoefficients((byte)r, nominal[r] * 1.001, 0.001);
                }
                double resistance = 150e3, imax = 0;

                // Asked for 150e3, the decade must put the 50k and 100k steps in series: 50.05k +
                // 100.1k gives the reported 150.15e3.
                decade.SetResistance(ref resistance, ref imax);

                Assert.Equal(150.15e3, resistance, 0);
                var steps = Enum.GetValues(typeof(Resistors)).Cast<Resistors>().ToList();
                var bypassed = steps.Where(r => board.PortsOn.Contains(Port(new Azp3DecadeHvResultParametersPort(r))));
                // A step is out of the series when its bypass port is on, so every step except
                // these two must be bypassed.
                Assert.Equal(steps.Except(new[] { Resistors.Hv_50kOhm, Resistors.Hv_100kOhm }), bypassed);
            }
        }

        [Fact]
        public void Azp3HvDecadeAtItsMaximumPutsEveryStepInSeries()
        {
            var board = new CrossBoard(5, "Azp3DecadeHvDevice v1.00") { SerialNumber = "A30001" };
            using (var line = new Bench<CrossBoard>(board))
            {
                var decade = line.Open<Azp3DecadeHvSerialController>(new HVResistanceDecade());
                var steps = Enum.GetValues(typeof(Resistors)).Cast<Resistors>().ToList();
                foreach (var step in steps)
                {
                    // Every step is given 1e6, so the maximum is the step count × 1e6.
                    decade.SetCoefficients((byte)step, 1e6, 0.001);
                }

                decade.SetMaximalResistance(out var maximal);

                Assert.Equal(steps.Count * 1e6, maximal, 0);
                // No bypass port may be on, which means every step is in series.
                Assert.DoesNotContain(steps, r => board.PortsOn.Contains(Port(new Azp3DecadeHvResultParametersPort(r))));
            }
        }

        [Fact]
        public void WrdHvDecadeSetsAResistanceWithinItsRangeAndReportsWhatItSet()
        {
            var wrd = new WrdDecade();
            using (var line = new Bench<WrdDecade>(wrd))
            {
                var decade = line.Open<WRDSerialController>(new HVResistanceDecade());
                var resistance = 1.23456e9;

                // 1.23456e9 must reach the decade as 1.235e9, and the ref value must come back at
                // float precision.
                decade.SetResistance(ref resistance);

                Assert.Equal(1.235e9, wrd.Resistance, 0);
                Assert.Equal((double)(float)1.235e9, resistance);
                var tooLow = 1e4;
                // 1e4 lies below the decade's range and must be refused.
                Assert.Throws<ArgumentOutOfRangeException>(() => decade.SetResistance(ref tooLow));
            }
        }

        [Fact]
        public void Ass2SignalTowerLightsAndSoundsASignalAndReadsItsButton()
        {
            var tower = new SignalTowerStandIn("ASS-2 v1.00") { ButtonPressed = true };
            using (var line = new Bench<SignalTowerStandIn>(tower))
            {
                var ass2 = line.Open<ASS2SerialController>(new SignalTowerDevice());

                // RedAlert must send the lamp values and the two tone pairs asserted below. Off
                // must leave the lamp null.
                ass2.SetSignal(Signals.RedAlert);
                Assert.Equal(new[] { (int)LedColors.Red, 500, 300 }, tower.Lamp);
                Assert.Equal(new[] { new[] { 1000, 1200 }, new[] { 1000, 2000 } }, tower.Tones);
                Assert.True(ass2.GetButtonStatus());

                ass2.SetSignal(Signals.Off);
                Assert.Null(tower.Lamp);
            }
        }

        [Fact]
        public void Azp4LvDecadeClosesOneK2RelayForTwoDecadeResistorsInFourWire()
        {
            // Two neighbouring resistors in 4-wire must share one K2 relay, R16_K2.
            var resistors = new List<Azp4Enums.Resistors> { Azp4Enums.Resistors.R4P_R16_50000_Ohm, Azp4Enums.Resistors.R4P_R17_100000_Ohm };

            var ports = Azp4DecadeLvResultParametersPort.GetPorts(resistors, WireType.Wire4p);

            Assert.Equal(new[] { "R16_K2" }, ports.Select(p => p.ToString()).Where(p => p.EndsWith("_K2")));
        }

        [Fact]
        public void EswRcdSimulatorTakesATripTimeAndStarts()
        {
            var simulator = new EswRcdSimulator();
            using (var line = new Bench<EswRcdSimulator>(simulator))
            {
                var esw = line.Open<ESWRcdSerialController>(new RCDSimulator());

                esw.SetTime(40);
                esw.SetStartSimulator();

                Assert.Equal(40, simulator.TripTimeMs);
                Assert.True(simulator.Running);
            }
        }
    
        [Fact]
        public void Sem1SoilElectrodeSimulatorConnectsTheChosenElectrodeResistors()
        {
            var simulator = new SoilElectrodeSimulatorSem1();
            using (var line = new Bench<SoilElectrodeSimulatorSem1>(simulator))
            {
                var sem1 = line.Open<Sem1SerialController>(new SoilElectrodeSimulator());
                // The earlier H-S setting must not stay on after SetElectrodes, because only
                // relays 2 and 8 are expected.
                sem1.SetElectrodeH_S(ResistanceElectrodeH_S.R_10k, true);

                sem1.SetElectrodes(ResistanceElectrodeH_S.R_1k, ResistanceElectrodeE_ES.R_100, true);

                Assert.Equal(new[] { 2, 8 }, Enumerable.Range(0, 16).Where(r => simulator.Relays[r]));
                sem1.DisconnectAllElectrodes();
                Assert.DoesNotContain(true, simulator.Relays);
            }
        }

        [Fact]
        public void Sem1TestFailsOnAPortWhereAnotherDeviceAnswers()
        {
            using (var line = new Bench<KnobPositionerAup1>(new KnobPositionerAup1()))
            {
                var sem1 = new Sem1SerialController();
                line.Join(new SoilElectrodeSimulator(), sem1, null, false);

                Assert.False(sem1.TestClosedController().TestResult);
            }
        }
    }
}
