using Telbetor.Devices.Specialized;
using Telbetor.Devices.Specialized.Ammeter;
using Telbetor.Devices.Specialized.Ammeter.Manual;
using Telbetor.Devices.Specialized.AutoIsoTester.Manual;
using Telbetor.Devices.Specialized.Calibrator;
using Telbetor.Devices.Specialized.Calibrator.Manual;
using Telbetor.Devices.Specialized.HighVoltageSupply;
using Telbetor.Devices.Specialized.HighVoltageSupply.Manual;
using Telbetor.Devices.Specialized.LinearPowerSupply;
using Telbetor.Devices.Specialized.LinearPowerSupply.Manual;
using Telbetor.Devices.Specialized.Multimeter;
using Telbetor.Devices.Specialized.Multimeter.Manual;
using Telbetor.Devices.Specialized.Ohmmeter;
using Telbetor.Devices.Specialized.Ohmmeter.Manual;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.Devices.Specialized.ResistanceDecade.Impact;
using Telbetor.Devices.Specialized.ResistanceDecade.Impact.Manual;
using Telbetor.Devices.Specialized.ResistanceDecade.LV;
using Telbetor.Devices.Specialized.ResistanceDecade.LV.Manual;
using Telbetor.Devices.Specialized.Luxmeter;
using Telbetor.Devices.Specialized.Luxmeter.Manual;
using Telbetor.Devices.Specialized.ReferenceInductance.Manual;
using Telbetor.Devices.Specialized.SolarSimulator.Manual;
using Telbetor.Devices.Specialized.SoilElectrodeSimulator;
using Telbetor.Devices.Specialized.SoilElectrodeSimulator.Manual;
using Telbetor.Devices.Specialized.StandardResistor.Manual;
using Telbetor.Devices.Specialized.HVStandardResistor.Manual;
using Telbetor.Enums;
using Telbetor.Utilities;
using Xunit;

namespace Telbetor.Tests.Instruments
{
    /// <summary> Manual instruments: the operator is told what to set and asked what they read. </summary>
    [Collection("Instruments")]
    public class ManualInstrumentTests
    {
        [Fact]
        public void ManualMultimeterTakesTheOperatorsReadingAndPromptsForAModeOnlyOnAChange()
        {
            var ui = new Operator(12.5);
            var meter = Bench.Manual<ManualMeasurementsController>(new MultimeterDevice(), ui);

            meter.SetModeResistance();
            // The second switch to the same mode shows no prompt: only one mode message precedes
            // the reading prompt, so there are two messages in all.
            meter.SetModeResistance();
            Assert.Equal(12.5, meter.GetDCVoltage());
            Assert.Equal(new[] { Resources.M_SetModeResistance }, ui.Messages.Take(1));
            Assert.Equal(2, ui.Messages.Count);
            // Only the start is checked because the reading prompt carries more text after the
            // resource string.
            Assert.StartsWith(Resources.M_Measurements_GetDCVoltage, ui.Messages[1]);

            // Once the answer is Cancel, a reading prompt throws OperationCanceledException
            // instead of returning a value.
            ui.Answer = DialogResultCross.Cancel;
            Assert.Throws<OperationCanceledException>(() => meter.GetACVoltage());
        }

        [Fact]
        public void ManualOhmmeterAsksForTheResistanceInOhms()
        {
            var ui = new Operator(100.02);
            var ohmmeter = Bench.Manual<ManualOhmmeterController>(new OhmmeterDevice(), ui);

            Assert.Equal(100.02, ohmmeter.GetResistance().MeasurementValue1);
            // The prompt is the resource text followed by the ohm unit in parentheses, and it is
            // the only message shown.
            Assert.Equal(Resources.M_Measurements_GetResistance + " (" + Units.Ohm + ")", ui.Messages.Single());
        }

        [Fact]
        public void ManualOhmmeterZeroesInTheResistanceMode()
        {
            var ui = new Operator();
            var ohmmeter = Bench.Manual<ManualOhmmeterController>(new OhmmeterDevice(), ui);

            ohmmeter.SetZerroCorrection();

            // Zero correction is one prompt that joins the resistance-mode text and the zero text
            // with a newline, not two separate messages.
            Assert.Equal(Resources.M_SetModeResistance + "\n" + Resources.M_Ohmmeter_SetZeroCorrect, ui.Messages.Single());
        }

        [Fact]
        public void ManualAmmeterFillsATableOneNumberedPromptAtATime()
        {
            var ui = new Operator(0.1, 0.2, 0.3);
            var ammeter = Bench.Manual<ManualAmmeterController>(new AmmeterDevice(), ui);

            // The last argument, 3, is the point count; the table takes one operator answer per
            // point, 0.1, 0.2 and 0.3 in turn.
            var table = ammeter.GetTableCurrentDC(null, null, null, 0, 0, 3);

            Assert.Equal(new[] { 0.1, 0.2, 0.3 }, table.MeasurmentDataValue.Select(p => p.MeasurementValue1));
            // MeasurementValue2 holds each point's index, 0 to 2, and the last prompt starts with
            // the counter "[3/3]".
            Assert.Equal(new[] { 0.0, 1, 2 }, table.MeasurmentDataValue.Select(p => p.MeasurementValue2));
            Assert.StartsWith("[3/3]", ui.Messages.Last());
        }

        [Fact]
        public void ManualCalibratorAndSupplyTellTheOperatorWhatToSet()
        {
            var ui = new Operator(4.98);
            var calibrator = Bench.Manual<ManualCalibratorController>(new CalibratorDevice(), ui);
            var supply = Bench.Manual<ManualLinearPowerSupplyController>(new LinearPowerSupplyDevice(), ui);

            calibrator.SetDCCurrent(0.25);
            supply.SetDCVoltage(5, 1.5);

            // Setting a DC current selects the VA connector.
            Assert.Equal(CalibratorConnectors.ConnectorVA, calibrator.GetCalibratorConnectors);
            Assert.Contains("0.25 " + Units.Ampere, ui.Messages[0]);
            // Values are written with two decimals before the unit. The supply's 5 V and 1.5 A
            // limit appear as "5.00" and "1.50" in one message, and 0.25 A stays "0.25".
            Assert.Contains("5.00 " + Units.Volt, ui.Messages[1]);
            Assert.Contains("1.50 " + Units.Ampere, ui.Messages[1]);
            // The supply reading returns the 4.98 answer; the two setting prompts before it took
            // no answer.
            Assert.Equal(4.98, supply.GetDCPlusVoltage());
        }

        [Fact]
        public void ManualSuppliesTellTheOperatorToEnterAndToLeaveStandby()
        {
            var ui = new Operator();
            var supply = Bench.Manual<ManualLinearPowerSupplyController>(new LinearPowerSupplyDevice(), ui);
            var highVoltage = Bench.Manual<ManualHighVoltagerSupplyController>(new HighVoltageSupplyDevice(), ui);

            supply.SetPowerSupplyStandby(true);
            supply.SetPowerSupplyStandby(false);
            highVoltage.SetPowerSupplyStandby(false);

            // Entering and leaving standby each give their own message, and the high-voltage
            // supply uses the same leave-standby text as the linear supply.
            Assert.Equal(new[] { Resources.M_PowerSupply_SetStandby, Resources.M_PowerSupply_ResetStandby, Resources.M_PowerSupply_ResetStandby }, ui.Messages);
        }

        [Fact]
        public void ManualDecadeAndInsulationTesterPromptWithTheValueAndTakeTheAnswer()
        {
            var ui = new Operator(2.2E9);
            var decade = Bench.Manual<ManualLVResistanceDecadeController>(new LVResistanceDecade(), ui);
            var tester = Bench.Manual<AutoIsoManualTester>(new Telbetor.Devices.Specialized.AutoIsoTester.AutoIsoTester(), ui);
            double resistance = 4700, imax = 0.01;

            decade.SetResistance(ref resistance, ref imax, ResistorType.Precision);
            // The repeated 4700 Ω request adds no prompt. The value is scaled to kilohms, so 4700
            // is shown as "4.7 [k…]".
            decade.SetResistance(ref resistance, ref imax, ResistorType.Precision);
            decade.UnsetResistance();

            Assert.Equal(new[] { Resources.M_LVResistanceDecadeSetResistance + " 4.7 [k" + Units.Ohm + "]", Resources.M_LVResistanceDecadeUnsetResistance }, ui.Messages);
            // The insulation tester returns the operator's 2.2E9 answer and names the "L-PE"
            // connection in its prompt.
            Assert.Equal(2.2E9, tester.ConnectResistance("L-PE"));
            Assert.Contains("L-PE", ui.Messages.Last());
        }
    
        [Fact]
        public void ManualImpactDecadeTellsTheOperatorAValueBelowOneOhmInMilliohms()
        {
            var ui = new Operator();
            var decade = Bench.Manual<ManualImpactResistanceDecadeController>(new ImpactResistanceDecade(), ui);
            // 0.5 Ω is below one ohm, so it is shown in milliohms: 0.5 × 1000 gives "500 [m…]".
            double resistance = 0.5;

            decade.SetResistance(ref resistance);

            Assert.Equal(Resources.M_LVResistanceDecadeSetResistance + " 500 [m" + Units.Ohm + "]", ui.Messages.Single());
        }

        [Fact]
        public void ManualStandardsSimulatorsAndLuxmeterTellTheOperatorAndTakeTheReading()
        {
            var ui = new Operator(512);
            var luxmeter = Bench.Manual<ManualLuxmeterController>(new LuxmeterDevice(), ui);
            var coil = Bench.Manual<ManualReferenceInductanceController>(new Telbetor.Devices.Specialized.ReferenceInductance.ReferenceInductance(), ui);
            var standard = Bench.Manual<ManualStandardResistorController>(new Telbetor.Devices.Specialized.StandardResistor.StandardResistor("Standard"), ui);
            var solar = Bench.Manual<ManualSolarSimulatorController>(new Telbetor.Devices.Specialized.SolarSimulator.SolarSimulator(), ui);
            // 1E6 Ω is expected as "1 [M…]" in the connect prompt, and imax goes in by ref
            // alongside it.
            double ohms = 1E6, imax = 1E-4;

            Assert.Equal(512, luxmeter.GetLightIntensityValue());
            coil.SetValueConnectCoil(0.0015, true);
            // The repeated coil request with the same value and connection adds no message, so the
            // expected list holds a single connect text.
            coil.SetValueConnectCoil(0.0015, true);
            standard.ConnectResistance(ref ohms, ref imax);
            solar.SwitchOnFan();
            solar.SwitchOffFan();
            solar.SwitchOffLamp();

            // 0.0015 H is shown as 1.5 with a milli prefix on the henry. Switching the fan on and
            // off and the lamp off each add one message, and only the luxmeter prompt takes an
            // answer.
            Assert.Equal(new[]
            {
                Resources.M_EnterMeasuredLightIntensityValue,
                string.Format(Resources.M_ConnectInductor, 1.5, "m" + Units.Henry),
                string.Format(Resources.M_ConnectStandardResistanceToDevice, "1 [M" + Units.Ohm + "]"),
                Resources.M_FanOn,
                Resources.M_FanOff,
                Resources.M_SolarLampOff
            }, ui.Messages);
        }

        [Fact]
        public void ManualStandardResistorsNameTheValueAndAskForItAgainAfterADisconnect()
        {
            var ui = new Operator();
            var hv = Bench.Manual<HVManualStandardResistorController>(new Telbetor.Devices.Specialized.HVStandardResistor.HVStandardResistor(), ui);
            var standard = Bench.Manual<ManualStandardResistorController>(new Telbetor.Devices.Specialized.StandardResistor.StandardResistor("Standard"), ui);
            // 1E8 Ω is expected as "100 [M…]" in both the connect and disconnect texts.
            double ohms = 1E8, imax = 1E-6;

            hv.ConnectResistance(ref ohms, ref imax);
            hv.DisconnectResistance();
            // After a disconnect the same value is asked for again. This holds for both the
            // high-voltage and the ordinary standard resistor, giving connect, disconnect, connect
            // for each.
            hv.ConnectResistance(ref ohms, ref imax);
            standard.ConnectResistance(ref ohms, ref imax);
            standard.DisconnectResistance();
            standard.ConnectResistance(ref ohms, ref imax);

            var connect = string.Format(Resources.M_ConnectStandardResistanceToDevice, "100 [M" + Units.Ohm + "]");
            var disconnect = string.Format(Resources.M_DisconnectStandardResistor, "100 [M" + Units.Ohm + "]");
            Assert.Equal(new[] { connect, disconnect, connect, connect, disconnect, connect }, ui.Messages);
        }

        [Fact]
        public void ManualSoilSimulatorTellsTheOperatorToDisconnectAnElectrodeSwitchedOff()
        {
            var ui = new Operator();
            var simulator = Bench.Manual<ManualSoilElectrodeSimulatorController>(new SoilElectrodeSimulator(), ui);

            // Passing false switches the electrode off, which gives only the disconnect text, with
            // no value in it.
            simulator.SetElectrodeH_S(ResistanceElectrodeH_S.R_1k, false);

            Assert.Equal(new[] { Resources.M_SoilElectrodeSimulator_DisconnectResistance }, ui.Messages);
        }

        [Fact]
        public void ManualCoilAsksToConnectTheSameValueAgainAfterADisconnect()
        {
            var ui = new Operator();
            var coil = Bench.Manual<ManualReferenceInductanceController>(new Telbetor.Devices.Specialized.ReferenceInductance.ReferenceInductance(), ui);

            coil.SetValueConnectCoil(0.0015, true);
            coil.SetValueConnectCoil(0.0015, false);
            // The disconnect text carries no value. The third call shows the connect prompt again
            // because the coil was disconnected in between.
            coil.SetValueConnectCoil(0.0015, true);

            var connect = string.Format(Resources.M_ConnectInductor, 1.5, "m" + Units.Henry);
            Assert.Equal(new[] { connect, Resources.M_DisconnectInductor, connect }, ui.Messages);
        }
    }
}
