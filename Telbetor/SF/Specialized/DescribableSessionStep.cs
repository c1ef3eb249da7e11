namespace Telbetor.SF.Specialized
{
    /// <summary>
    /// A session step whose title, name and id come from a names decoder, and which describes each
    /// run of itself in a <typeparamref name="TStepInfo"/>.
    /// </summary>
    public class DescribableSessionStep<TStepInfo> : SessionStep where TStepInfo : SessionStepInfo, new()
    {
        public DescribableSessionStep(SessionStepNamesDecoder stepNamesDecoder)
            : base(stepNamesDecoder.GetStepTitle(), stepNamesDecoder.GetStepId())
        {
            StepNamesDecoder = stepNamesDecoder;
        }

        public SessionStepNamesDecoder StepNamesDecoder { get; private set; }

        public virtual TStepInfo CreateSessionStepInfo()
        {
            return new TStepInfo
            {
                StepName = StepNamesDecoder.GetStepName(),
                StepTitle = StepTitle,
                StepDescription = StepTitle,
                StepStartTime = StartTime,
                StepStopTime = StopTime,
                Finished = Finished,
                Result = Result,
                ResultAdditionalInfo = ResultAdditionalInfo,
                StepManualTime = (int)GetStepManualTime.TotalSeconds,
                StepImpulsIndex = StepImpulsId
            };
        }
    }
}
