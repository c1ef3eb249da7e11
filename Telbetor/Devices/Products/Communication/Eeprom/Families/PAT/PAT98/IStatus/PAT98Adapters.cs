using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Major.FT.FT01;
using Telbetor.Devices.Products.Major.PAT.PAT98.MeasBoard;
using Telbetor.Devices.Products.Major.PAT.PAT98.MeasBoardMPI;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98.IStatus
{
    /// <summary>
    /// Reports the adapters of the PAT, flash test and MPI boards together, like MPI51XAdapters: a
    /// board that reports NO or NONE adds nothing.
    /// </summary>
    public class PAT98Adapters
    {
        private readonly PAT98MeasBoard _mb;
        private readonly FT01FlashTestBoard _ft;
        private readonly PAT98MPI _mpi;

        public PAT98Adapters(PAT98MeasBoard mb, FT01FlashTestBoard ft, PAT98MPI mpi)
        {
            _mb = mb;
            _ft = ft;
            _mpi = mpi;
        }

        /// <summary>
        /// An adapter reported by more than one board is listed once, with the first board's state.
        /// </summary>
        public Dictionary<AdapterCode, AdapterStates> GetAdapters()
        {
            var adapters = new Dictionary<AdapterCode, AdapterStates>();
            foreach (var boardAdapters in new[] { _mb.GetAdapters(), _ft.GetAdapters(), _mpi.GetAdapters() })
            {
                if (boardAdapters.ContainsKey(AdapterCode.NO) || boardAdapters.ContainsKey(AdapterCode.NONE))
                    continue;
                foreach (var adapter in boardAdapters.Where(x => !adapters.ContainsKey(x.Key)))
                    adapters.Add(adapter.Key, adapter.Value);
            }

            return adapters;
        }
    }
}
