/*
 * Names standard-event conditions; QueryError is 0, the same as the enum's default value.
 */
using System;

namespace Telbetor.Devices.Specialized.Multimeter.Fluke8845A
{
    [Flags]
    internal enum Fluke8845AStandardEventRegister
    {
        OperationComplete = 2 ,
		QueryError = 0 ,
		DeviceError = 1 ,
		ExecutionError = 6 ,
		PowerOn = 5,
	}
}
