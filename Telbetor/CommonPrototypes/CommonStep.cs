/*
 * Models a session step that collects checked parameters during one run. When the result record is
 * built, it adds those parameters and the step title to that record. Reset then clears the
 * parameters so the next run starts empty.
 */
using System;
using Telbetor.SF.Specialized;

namespace Telbetor.CommonPrototypes
{
    public class CommonStep : DescribableSessionStep<SessionStepInfo>
    {
        public CommonStep(SessionStepNamesDecoder checkingStepName)
            : base(checkingStepName)
        {
            // Starts empty; parameters arrive through CheckedParameters directly or through
            // AddRangeOfCheckedParameters.
            CheckedParameters = [];
        }

        /// <summary>
        /// Производим сохранение результата очередного исполнения текущего шага
        /// </summary>
        public override SessionStepInfo CreateSessionStepInfo()
        {
            SessionStepInfo stepInfo = base.CreateSessionStepInfo();

            // Appends to whatever the base record already holds, in list order, passing the step's
            // own parameter objects.
            foreach (CommonCheckedParameter checkedParameter in CheckedParameters)
                stepInfo.CheckedParameters.Add(checkedParameter);

            stepInfo.StepTitle = StepTitle;

            return stepInfo;
        }

        public CommonCollection<CommonCheckedParameter> CheckedParameters { get; private set; }

        /// <summary>
        /// Reset all parameters to fit for next newly conducted step entry.
        /// </summary>
        public override void Reset()
        {
            // Clearing here keeps a later CreateSessionStepInfo from carrying parameters over from
            // the previous run.
            CheckedParameters.Clear();
            base.Reset();
        }

        public bool TrueForAllOutputParameters(Predicate<CommonCheckedParameter> predicate)
        {
            bool result = true;

            foreach (CommonCheckedParameter item in CheckedParameters)
            {
                // Items flagged SkipValidate never reach the predicate, so an empty or all-skipped
                // list yields true; the loop stops at the first failing item.
                if (!item.SkipValidate && !predicate(item))
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        public void AddRangeOfCheckedParameters(CommonCheckedParameter[] parameters)
        {
            // Adds in array order with no duplicate check in this method.
            foreach (CommonCheckedParameter param in parameters)
            {
                CheckedParameters.Add(param);
            }
        }
    }
}
