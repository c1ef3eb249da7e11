/*
 * Names thirty-five data fields, numbered implicitly 0 to 34. Most quantities appear once per L1,
 * L2 and L3 plus N or Total. Reordering any entry changes every later value.
 */
namespace Telbetor.Devices.Products.Major.PQM.Virtual;
public enum PqmFakeData
{
    FluctuationPercent,
    HarmonicIndex,
    HarmonicAmplitude,
    UrmsL1,
    UrmsL2,
    UrmsL3,
    UrmsN,
    UrmsP2PL1,
    UrmsP2PL2,
    UrmsP2PL3,
    UrmsP2PN,
    UdcL1,
    UdcL2,
    UdcL3,
    UdcN,
    IrmsL1,
    IrmsL2,
    IrmsL3,
    IrmsN,
    IdcL1,
    IdcL2,
    IdcL3,
    IdcN,
    DpfL1,
    DpfL2,
    DpfL3,
    DpfTotal,
    KfactorL1,
    KfactorL2,
    KfactorL3,
    KfactorN,
    KfactorTotal,
    FL1,
    U0Total,
    I0Total
}
