/*
 * Names questionable-event conditions, each with its own integer value, from 2 for VoltageOverload
 * to 15 for RemoteMode.
 */
using System;

namespace Telbetor.Devices.Specialized.Multimeter.Fluke8845A
{
    [Flags]
    internal enum Fluke8845AQuestionableEventRegister
    {

        VoltageOverload = 2 ,
		 CurrentOverload = 3,
		 OhmsOverload = 11,
		LimitTestFailLO = 9,
		LimitTestFailHi = 14,
		RemoteMode = 15,
	}
}
