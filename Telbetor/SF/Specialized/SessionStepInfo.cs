using Telbetor.Devices;
using Telbetor.CommonPrototypes;
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Telbetor.SF.Specialized
{
   public class SessionStepInfo
    {
        #region Constructors

        public SessionStepInfo()
        {
            // Start and stop share one DateTime.Now reading, so a step that never runs reports a
            // duration of exactly zero rather than a small negative or positive gap.
            this.StepStopTime = this.StepStartTime = DateTime.Now;
            // Text members start empty rather than null so report formatting and XML serialization
            // write empty values instead of omitting them.
            this.StepName = this.StepDescription = string.Empty;
            this.ResultAdditionalInfo = string.Empty;
            // A new step is unfinished and counted as failed until a procedure sets Result.
            this.Finished = this.Result = false;
            // -1 marks a step not yet placed in a session; real indexes are assigned later, so
            // reports can tell unset from the first step.
            this.StepIndex = -1;
            this.StepTitle = string.Empty;
            this.SessionDescription = string.Empty;
            this.StepManualTime = 0;
            this.StepImpulsIndex = 0;
            // Both collections start empty, never null, so report code can enumerate them without
            // checks; the setters still allow null to be assigned.
            this.CheckedParameters = new Collection<CommonCheckedParameter>();
            this.CalibrationOutputParameters = new Collection<CalibrationOutputParameter>();
        }
        #endregion

        /// <summary>
        /// Finished says the step ran to its end; Result alone does not, since it is false both for
        /// failure and for not run.
        /// </summary>
        public bool Finished { get; set; }

        /// <summary>
        /// If False than Step Failed.
        /// If True than Step Successfully Finished
        /// </summary>
        public bool Result { get; set; }

        public string ResultAdditionalInfo { get; set; }

        /// <summary>
        /// This Session members necessary for Session Reports (if the Report structure is "Sessions" based.
        /// </summary>
        [XmlIgnore()]
        public string SessionDescription { get; set; }
        /// <summary>
        /// This Session members necessary for Session Reports (if the Report structure is "Sessions" based.
        /// </summary>
	    public int StepIndex { get; set; }

        /// <summary>
        /// This Session members necessary for Session Reports (if the Report structure is "Sessions" based.
        /// </summary>
        public string StepDescription { get; set; }

        /// <summary>
        /// This Session members necessary for Session Reports (if the Report structure is "Sessions" based.
        /// </summary>
        public string StepName { get; set; }

        /// <summary>
        /// This Session members necessary for Session Reports (if the Report structure is "Sessions" based.
        /// </summary>
        public DateTime StepStartTime { get; set; }

        /// <summary>
        /// This Session members necessary for Session Reports (if the Report structure is "Sessions" based.
        /// </summary>
        public DateTime StepStopTime { get; set; }

        /// <summary>
        /// This Session members necessary for Session Reports (if the Report structure is "Sessions" based.
        /// </summary>
        public int StepManualTime { get; set; }
        /// <summary>
        /// This Session members necessary for Session Reports (if the Report structure is "Sessions" based.
        /// </summary>
        public string StepTitle { get; set; }
        /// <summary>
        /// This Session members necessary for Session Reports (if the Report structure is "Sessions" based.
        /// </summary>
        public uint StepImpulsIndex { get; set; }

        /// <summary>
        /// Read and written by XmlSerializer through the public setter, unlike SessionDescription.
        /// </summary>
        public Collection<CommonCheckedParameter> CheckedParameters { get; set; }

        public Collection<CalibrationOutputParameter> CalibrationOutputParameters { get; set; }

    }


}
