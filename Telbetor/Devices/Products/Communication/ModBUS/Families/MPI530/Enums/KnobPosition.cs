using System;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums
{
    /// <summary>
    /// Positions are not ordered by function; Invalid at 255 marks a reading that fits no known
    /// position.
    /// </summary>
    public enum KnobPosition : int
    {
        UIPQSFCosFi = 87, // u, i, p, q, s, f, cos fi
        Riso = 83,
        Re = 5,
        RCDtA = 116,
        RCDIA = 100,
        RCDAuto = 113,
        ZlnZll = 108,
        Zlpe = 101,
        ZlpeRCD = 90,
        RbeepRcont = 114, // R < 1, R CONT
        PhaseSpinEngineSpinLux = 80, // LUX, PHASE SPIN, ENGINE SPIN
        Memory = 109, // memory
        Invalid = 255
    }
}
