using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telbetor.ComponentModel;
using Telbetor.Devices;
using Telbetor.Devices.Measurements.Enums;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Enums;
using Telbetor.SF.Data.XmlData;
using Telbetor.SF.Properties;
using Telbetor.SF.UI.Controls;
using Telbetor.SF.Workstation;

namespace Telbetor.SF.Specialized
{
    /// <summary>
    /// A devices session run as a list of steps: each selected step's procedure runs in turn, and
    /// the described steps are gathered into <typeparamref name="TSessionInfo"/>.
    /// </summary>
    public abstract class StepProcessSession<TSessionInfo, TSessionSettings, TInputParameters> : DevicesParameterizedSession<TSessionSettings>
        where TSessionInfo : StepProcessSessionInfo, new()
        where TSessionSettings : ProductSessionSettings, new()
    {
        protected StepProcessSession()
        {
            Steps = new Collection<SessionStep>();
            SessionInfo = new TSessionInfo();
            WorkstationPatterns = new List<WorkstationPattern>();
            CMCParametersSet = new CMCParametersSet();
        }

        public Collection<SessionStep> Steps { get; private set; }

        /// <summary>
        /// The step whose procedure runs now; null outside RunSteps.
        /// </summary>
        public SessionStep CurrentStep { get; protected set; }

        public TSessionInfo SessionInfo { get; protected set; }

        public Requirement CurrentRequirement { get; set; }

        public Requirement PreviousRequirement { get; set; }

        /// <summary>
        /// The schema shown when no step shows its own.
        /// </summary>
        public virtual Image InitialImage
        {
            get { return null; }
        }

        public abstract SessionTypes SessionType { get; }

        public StepProcessSessionUserInterface StepProcessSessionUserInterface
        {
            get { return UserInterface as StepProcessSessionUserInterface; }
        }

        public override StepProcessSessionUserInterfaceControlPrototype CreateUserInterface()
        {
            return new StepProcessSessionUserInterface();
        }

        /// <summary>
        /// No devices by default; sessions that drive devices override this.
        /// </summary>
        protected override Collection<ControlledDevice> CreateDevicesCollection()
        {
            return new Collection<ControlledDevice>();
        }

        public abstract string CreateSessionInputParametersDescription(TInputParameters parameters);

        public abstract List<KeyValuePair<string, bool>> CreateVariantsListFromParameters(TInputParameters parameters);

        public virtual void LogSessionBeginningInfo()
        {
            UserInterface.Log(Resources.M_SessionBeginning + " : " + DateTime.Now, Color.Black, true, true);
        }

        /// <summary>
        /// Runs every selected step in order and returns true when all of them passed. A procedure
        /// returning true ends the run after its step.
        /// </summary>
        public virtual bool RunSteps()
        {
            var result = true;
            LogSessionBeginningInfo();
            foreach (var step in Steps.Where(x => x.Selected))
            {
                CurrentStep = step;
                step.Reset();
                step.StartTime = DateTime.Now;
                UserInterface.Log(Resources.M_StageBeginning + " : " + step.StepTitle, Color.Black, true, true);
                var terminate = step.Procedure(step);
                step.StopTime = DateTime.Now;
                step.Finished = true;
                UserInterface.Log(Resources.M_StageResult + " : " + (step.Result ? Resources.C_Correct : Resources.C_Incorrect), step.Result ? Color.Green : Color.Red, true, true);
                result &= step.Result;
                if (terminate) break;
            }
            CurrentStep = null;
            return result;
        }

        /// <summary>
        /// Describes each finished step, in step order.
        /// </summary>
        public virtual TSessionInfo CompleteSessionInfo()
        {
            SessionInfo.StepsInfo.Clear();
            foreach (var step in Steps.OfType<DescribableSessionStep<SessionStepInfo>>().Where(x => x.Finished))
            {
                SessionInfo.StepsInfo.Add(step.CreateSessionStepInfo());
            }
            return SessionInfo;
        }

        /// <summary>
        /// Reads WorkstationPatterns.xml from the session's data folder; a missing file leaves no
        /// patterns.
        /// </summary>
        protected void LoadWorkstationPatternsParameters()
        {
            var path = GetComponentDataFilePath("WorkstationPatterns.xml");
            WorkstationPatterns = File.Exists(path) ? new XmlLoad<List<WorkstationPattern>>().LoadData(path) : new List<WorkstationPattern>();
        }

        /// <summary>
        /// Reads CMCParameters.xml from the session's data folder; a missing file leaves an empty set.
        /// </summary>
        protected void LoadCMCParameters()
        {
            var path = GetComponentDataFilePath("CMCParameters.xml");
            CMCParametersSet = File.Exists(path) ? new XmlLoad<CMCParametersSet>().LoadData(path) : new CMCParametersSet();
        }

        /// <summary>
        /// CMC = A * |value| + B of the first line whose function, range, frequency and voltage
        /// limits hold the value (an unset limit does not restrict). A measuring function is looked
        /// up as IW01_*, a generating one as IW02_*; NaN when no line applies.
        /// </summary>
        public double CMCUncertainty(double measurmentValue, MeasurementFunction measurementFunction, double frequency, double voltage)
        {
            // Other names share the values of the Measure/Generate ones, so ToString may give an alias.
            var name = System.Enum.GetNames(typeof(MeasurementFunction)).FirstOrDefault(n => (n.StartsWith("Measure") || n.StartsWith("Generate"))
                && System.Enum.Parse(typeof(MeasurementFunction), n).Equals(measurementFunction)) ?? measurementFunction.ToString();
            name = name.StartsWith("Measure") ? "IW01_" + name.Substring(7) : name.StartsWith("Generate") ? "IW02_" + name.Substring(8) : name;
            if (!System.Enum.TryParse(name, out CMCMeasurementFunction function))
            {
                return double.NaN;
            }
            Func<double, double, double, bool> within = (value, min, max) => double.IsNaN(value) || ((double.IsNaN(min) || value >= min) && (double.IsNaN(max) || value <= max));
            var line = CMCParametersSet.CMCParameters.FirstOrDefault(x => x.MeasurementFunction == function && within(Math.Abs(measurmentValue), x.RangeMin, x.RangeMax)
                && within(frequency, x.FrequencyMin, x.FrequencyMax) && within(voltage, x.VoltageMin, x.VoltageMax));
            return line == null ? double.NaN : line.CMCFactorA * Math.Abs(measurmentValue) + line.CMCFactorB;
        }

        private string GetComponentDataFilePath(string fileName)
        {
            return Path.Combine(Application.StartupPath, "ComponentsData", ComponentDataStoragePlaceAttribute.GetComponentDataSubdirectoryUniqueName(GetType()), fileName);
        }
    }
}
