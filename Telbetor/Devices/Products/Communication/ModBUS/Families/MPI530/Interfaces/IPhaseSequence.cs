/*
 * Phase sequence contract with a prepare call that takes no settings and a getter returning
 * PhaseSequenceContainer.
 */
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Interfaces
{
    public interface IPhaseSequence
    {
        void PreparePhaseSequence();
        PhaseSequenceContainer GetPhaseSequence();
    }
}
