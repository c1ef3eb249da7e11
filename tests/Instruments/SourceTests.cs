using Stubs.Devices.Instruments;
using Telbetor.Devices.Specialized.FunctionGenerator;
using Telbetor.Devices.Specialized.FunctionGenerator.Rigol;
using Telbetor.Devices.Specialized.HighVoltageSupply;
using Telbetor.Devices.Specialized.HighVoltageSupply.Keithley248;
using Telbetor.Devices.Specialized.LinearPowerSupply;
using Telbetor.Devices.Specialized.LinearPowerSupply.Manson;
using Telbetor.Devices.Specialized.LinearPowerSupply.Siglent;
using Xunit;

namespace Telbetor.Tests.Instruments
{
    /// <summary> Power supplies and function generators: the program sets, the instrument applies. </summary>
    [Collection("Instruments")]
    public class SourceTests
    {
        [Fact]
        public void SiglentSupplySetsVoltageAndCurrentLimitAndReadsWhatTheLoadGets()
        {
            // The 10 Ω load decides what is read back: current is voltage over load until the
            // current limit is reached.
            var supply = ScpiModels.SiglentSpd(loadOhms: 10);
            var siglent = Bench.OnVisa<SiglentSerialController>(new LinearPowerSupplyDevice(), supply.Respond);

            // 5 V with a 1 A limit: 5 V / 10 Ω = 0.5 A stays under the limit, so the full 5 V and
            // 0.5 A are read.
            siglent.SetDCVoltage(5, 1);
            Assert.Equal(5, siglent.GetDCPlusVoltage());
            Assert.Equal(0.5, siglent.GetDCPlusCurrent());

            // A 0.2 A limit is below the 0.5 A the load would draw, so the supply holds 0.2 A and
            // the voltage falls to 0.2 A × 10 Ω = 2 V.
            siglent.SetDCPlusMaxCurrent(0.2);
            Assert.Equal(2, siglent.GetDCPlusVoltage());
            Assert.Equal(0.2, siglent.GetDCPlusCurrent());

            // Standby takes the output to 0 V.
            siglent.SetPowerSupplyStandby(true);
            Assert.Equal(0, siglent.GetDCPlusVoltage());
        }

        [Fact]
        public void SiglentSupplyTakesTheCurrentLimitSentWithTheVoltage()
        {
            var supply = ScpiModels.SiglentSpd(loadOhms: 10);
            var siglent = Bench.OnVisa<SiglentSerialController>(new LinearPowerSupplyDevice(), supply.Respond);

            // The limit and the voltage are sent in one call; the result matches the limited case
            // above: 2 V at 0.2 A.
            siglent.SetDCPlusMaxCurrent(0.2, 5);

            Assert.Equal(2, siglent.GetDCPlusVoltage());
            Assert.Equal(0.2, siglent.GetDCPlusCurrent());
        }

        [Fact]
        public void MansonSupplySetsVoltageAndCurrentLimitSwitchesAndReadsOnItsLine()
        {
            var supply = new MansonSupply(loadOhms: 10);
            using (var line = new Bench<MansonSupply>(supply))
            {
                var manson = line.Open<MansonSerialController>(new LinearPowerSupplyDevice());

                manson.SetDCVoltage(12.3, 1.25);
                Assert.Equal(new[] { 12.3, 1.25 }, new[] { supply.Voltage, supply.CurrentLimit });
                Assert.True(supply.Output);
                Assert.Equal(12.3, manson.GetDCPlusVoltage(), 6);
                // 12.3 V / 10 Ω = 1.23 A, under the 1.25 A limit, compared to six decimals.
                Assert.Equal(1.23, manson.GetDCPlusCurrent(), 6);

                manson.SetAllPowerSupplyOutputsOff();
                Assert.False(supply.Output);
            }
        }

        [Fact]
        public void Keithley248SetsHighVoltageWithCurrentLimitAndReadsItBack()
        {
            var supply = ScpiModels.Keithley248();
            var keithley = Bench.OnVisa<Keithley248SerialController>(new HighVoltageSupplyDevice(), supply.Respond);

            keithley.SetDCVoltage(1500, 0.001);
            // Setting returns, as text, the value the model recorded for ILIM.
            Assert.Equal("0.001", supply.Setting("ILIM"));
            Assert.Equal(1500, keithley.GetDCVoltage());

            keithley.SetAllPowerSupplyOutputsOff();
            Assert.Equal(0, keithley.GetDCVoltage());
        }

        [Fact]
        public void RigolDg1000zSetsTheWaveformOfTheChosenOutput()
        {
            var generator = ScpiModels.RigolDg1000z();
            var rigol = Bench.OnVisa<RigolDG1000ZSerialController>(new FunctionGeneratorDevice(), generator.Respond);

            rigol.SetFunctionShape(2, Shapes.SQUare);
            rigol.SetFrequency(2, 1000);
            rigol.SetAplitude(2, 2.5);
            rigol.SetChannelEnable(2, true);

            Assert.Equal("SQU", generator.Setting("SOUR2:FUNC"));
            // Only channel 2 was addressed, so channel 1 has no recorded shape.
            Assert.Null(generator.Setting("SOUR1:FUNC"));
            Assert.Equal("1000", generator.Setting("SOURCE2:FREQUENCY"));
            Assert.Equal("2.5", generator.Setting("SOURCE2:VOLTAGE:AMPLITUDE"));
            Assert.Equal("ON", generator.Setting("OUTPUT2:STATE"));
        }
    }
}
