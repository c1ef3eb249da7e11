using System;








namespace Telbetor.Devices.Specialized.VoltageTester;



public enum DwellUnit

{

    Second,

    Minute

}



public enum Frequency

{

    /// <summary>
    /// The value is the frequency in hertz, so casting to int gives 50 or 60.
    /// </summary>
    Hz50 = 50,

    Hz60 = 60

}



/// <summary>
/// Bits can combine, for example Fail | TestInProcess = 0x0A.
/// </summary>
[Flags]

public enum StatusByteRegister : ushort

{

    /// <summary>
    /// Zero means no bit is set.
    /// </summary>
    NotDefined = 0x0,



    AllPass = 0x1, // Status bit for PASS (or AC/DC pass)

    Fail = 0x2, // Status bit for FAIL (or AC/DC fail)

    Abort = 0x4, // Status bit for setting a test to ABORT status



    TestInProcess = 0x8, // Status bit for TEST IN PROCESS

    MessageAvailable = 0x10, // Status bit for MESSAGE AVAILABLE generated in the status byte register

    EventSummaryBit = 0x20, // Status bit for the Event Summary Bit (see Standard Event Register bits) generated in the status byte register

    RequestService = 0x40 // Status bit for REQUEST SERVICE generated in the status byte register

}



/// <summary>
/// Bits 0x2 and 0x40 have no member here.
/// </summary>
[Flags]

public enum StandardEventRegister : ushort

{

    NotDefined = 0x0,



    OperationComplete = 0x1,



    QueryError = 0x4,

    DeviceError = 0x8,

    ExecutionError = 0x10,

    CommandError = 0x20,

    PowerOn = 0x80

}
