/*
 * Serves status, setup, event and adapter calls for a device with a measuring board and a charger
 * USB board by handing them to helper objects. It owns the remembered pre-measure and measure
 * parameters and passes them by reference, so changes made while handling events are seen by the
 * next status read.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Major.MPI.MPI51X.ChargerUsbBoard;
using Telbetor.Devices.Products.Major.MPI.MPI51X.MeasBoard;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.IStatus
{
    public class MPI51XStatus : PAT.PAT86.Interfaces.IStatus, ISetup, IAdapters
    {
        private readonly MPI51XMeasBoard _mb;
        private readonly MPI51XChargerUsbBoard _cu;
        private readonly MPI51XGetStatus _mpiGetStatus;
        private readonly MPI51XSetEvent _mpiSetEvent;
        private readonly MPI51XAdapters _mpiAdapters;

        /// <summary>
        /// Refilled on each GetStatusInfo call. GetStatus clears it and adds to it rather than
        /// replacing it, so a reference taken earlier stays current.
        /// </summary>
        public List<string> ErrorsAdditionalBoards = [];
        /// <summary>
        /// Shared state written by SetEvent and read and possibly reset by GetStatusInfo.
        /// </summary>
        private TestParameters _testParameterPreMeasureActuall = new();
        private TestParameters _testParameterMeasureActuall = new();

        public MPI51XStatus(MPI51XMeasBoard mpi, MPI51XChargerUsbBoard cu)
        {
            _mb = mpi;
            _cu = cu;
            _mpiGetStatus = new MPI51XGetStatus(_mb, _cu);
            _mpiSetEvent = new MPI51XSetEvent(_mb, _cu);
            _mpiAdapters = new MPI51XAdapters(_mb);
        }

        public List<TestParameters> GetAllTestParameters() => MPI51XTestParameters.MeasureList(_mb.GetAllTestParameters());
        public SetupContainerBase GetSetup() => _mb.GetSetup();
        public Status GetStatusInfo() => _mpiGetStatus.GetStatus(ref _testParameterPreMeasureActuall, ref _testParameterMeasureActuall, ref ErrorsAdditionalBoards);
        public void SetEvent(Event eventPat, TestParameters testParameters) => _mpiSetEvent.Set(eventPat, testParameters, ref _testParameterPreMeasureActuall, ref _testParameterMeasureActuall);
        public Dictionary<AdapterCode, AdapterStates> GetAdapters() => _mpiAdapters.GetAdapters();
    }
}
