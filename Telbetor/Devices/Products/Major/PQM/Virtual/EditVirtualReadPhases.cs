/*
 * Keeps a table of named float values that the virtual readers use as base measurements and
 * settings, seeded with defaults and changeable at run time. VirtualReadPhases and
 * VirtualReadHarmonics each hold the instance they were given. When they share one instance, a
 * SetFakeValue call shows up in their next reads.
 */
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Major.PQM.Virtual;

/// <summary>
/// Edit virtual param's for ReadPhases methods
/// </summary>
public class EditVirtualReadPhases
{
    /// <summary>
    /// Get fake value from dictionary
    /// </summary>
    public float GetFakeValue(PqmFakeData fake)
    {
        // A missing key returns NaN instead of throwing. NaN then carries through the readers'
        // arithmetic, so every field built from that key comes out NaN.
        if (!_fakeData.ContainsKey(fake))
            return float.NaN;
        
        return _fakeData[fake];
    }

    /// <summary>
    /// Set fake value to dictionary
    /// </summary>
    public void SetFakeValue(PqmFakeData fake, float value)
    {
        // Adds the key if it is absent and otherwise overwrites it, so repeated sets keep a single
        // entry per key.
        if (_fakeData.ContainsKey(fake))
            _fakeData[fake] = value;
        else
            _fakeData.Add(fake, value);
    }

    /// <summary>
    /// FluctuationPercent 1 gives each read a random spread of about ±0.5%. HarmonicAmplitude 0
    /// turns off the single-entry override in the harmonic tables, and HarmonicIndex is counted
    /// from 1.
    /// </summary>
    private Dictionary<PqmFakeData, float> _fakeData = new()
    {
        { PqmFakeData.FluctuationPercent, 1 },
        { PqmFakeData.HarmonicIndex, 1 },
        { PqmFakeData.HarmonicAmplitude, 0f },

        { PqmFakeData.UrmsL1, 231f },
        { PqmFakeData.UrmsL2, 232f },
        { PqmFakeData.UrmsL3, 233f },
        { PqmFakeData.UrmsN, 234f },
        { PqmFakeData.UrmsP2PL1, 235f },
        { PqmFakeData.UrmsP2PL2, 236f },
        { PqmFakeData.UrmsP2PL3, 237f },
        { PqmFakeData.UrmsP2PN, 238f },

        { PqmFakeData.UdcL1, 221f },
        { PqmFakeData.UdcL2, 222f },
        { PqmFakeData.UdcL3, 223f },
        { PqmFakeData.UdcN, 224f },

        { PqmFakeData.IrmsL1, 1.2f },
        { PqmFakeData.IrmsL2, 1.4f },
        { PqmFakeData.IrmsL3, 1.6f },
        { PqmFakeData.IrmsN, 1.8f },

        { PqmFakeData.IdcL1, 2.2f },
        { PqmFakeData.IdcL2, 2.4f },
        { PqmFakeData.IdcL3, 2.6f },
        { PqmFakeData.IdcN, 2.8f },

        { PqmFakeData.DpfL1, 0.55f },
        { PqmFakeData.DpfL2, 0.56f },
        { PqmFakeData.DpfL3, 0.57f },
        { PqmFakeData.DpfTotal, 0.58f },

        { PqmFakeData.KfactorL1, 331f },
        { PqmFakeData.KfactorL2, 332f },
        { PqmFakeData.KfactorL3, 333f },
        { PqmFakeData.KfactorN, 334f },
        { PqmFakeData.KfactorTotal, 335f },

        { PqmFakeData.FL1, 50f },

        { PqmFakeData.U0Total , 1.22f },
        { PqmFakeData.I0Total, 0.55f },
    };
}
