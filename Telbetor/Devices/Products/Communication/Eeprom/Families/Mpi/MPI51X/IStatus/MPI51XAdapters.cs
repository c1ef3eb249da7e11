/*
 * Reports the measuring board's adapters, or an empty map when that board lists the NO or NONE
 * code.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Major.MPI.MPI51X.MeasBoard;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.IStatus
{
    public class MPI51XAdapters
    {
        private readonly MPI51XMeasBoard _mb;
        public MPI51XAdapters(MPI51XMeasBoard mb)
        {
            _mb = mb;
        }

        public Dictionary<AdapterCode, AdapterStates> GetAdapters()
        {
            var adapters = new Dictionary<AdapterCode, AdapterStates>();
            var mbAdapters = _mb.GetAdapters();
            if (!mbAdapters.ContainsKey(AdapterCode.NO) && !mbAdapters.ContainsKey(AdapterCode.NONE))
                adapters = adapters.Concat(mbAdapters).ToDictionary(x => x.Key, x => x.Value);
            return adapters;
        }
    }
}
