/*
 * Names status byte summaries with values 3 through 6, from QuestionableData to
 * MasterSummaryStatus.
 */
using System;

namespace Telbetor.Devices.Specialized.Multimeter.Fluke8845A
{
    [Flags]
    internal enum Fluke8845AStatusByteRegister
    {
        QuestionableData = 3,
		 MessageAvailable = 4,
		StandardEventStatus = 5,
		MasterSummaryStatus = 6
	}
}
