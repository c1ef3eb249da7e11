/*
 * Presents the EVSE100 board set through the status, setup and adapter interfaces, answering setup
 * and test-list queries from the measurement board. The pre-measure and measure snapshots live
 * here and are passed by ref to Evse100SetEvent, which writes them, and to Evse100GetStatus on
 * each status read, so status reflects the last start or reset. Adapters are reported as none.
 */
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Services;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Major.EVSE.EVSE100.ChargerUsbBoard;
using Telbetor.Devices.Products.Major.EVSE.EVSE100.CrossControlBoard;
using Telbetor.Devices.Products.Major.EVSE.EVSE100.MeasBoard;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.IStatus
{
    public class Evse100Status : PAT.PAT86.Interfaces.IStatus, ISetup, IAdapters
    {
        private readonly EVSE100MeasBoard _mb;
        private readonly EVSE100CrossControlBoard _cc;
        private readonly EVSE100ChargerUsbBoard _cu;

        private readonly Evse100GetStatus _evse100GetStatus;
        private readonly Evse100SetEvent _evse100SetEvent;

        /// <summary>
        /// Passed by ref to GetEvseStatus, so a status read may fill it or swap it for a new list.
        /// </summary>
        public List<string> ErrorsAdditionalBoards = new List<string>();

        /// <summary>
        /// Start as empty parameter objects until a start event stores the active test's
        /// parameters.
        /// </summary>
        private TestParameters _testParameterPreMeasureActuall = new TestParameters();
        private TestParameters _testParameterMeasureActuall = new TestParameters();

        public Evse100Status(EVSE100MeasBoard mpi, EVSE100CrossControlBoard cc, EVSE100ChargerUsbBoard cu)
        {
            _mb = mpi;
            _cc = cc;
            _cu = cu;

            // Both helpers share the same three board instances held here.
            _evse100GetStatus = new Evse100GetStatus(_mb, _cc, _cu);
            _evse100SetEvent = new Evse100SetEvent(_mb, _cc, _cu);
        }

        public List<TestParameters> GetAllTestParameters()
        {
            var tests = _mb.GetAllTestParameters();

            // The raw list read from the measurement board is passed through
            // Evse100TestParameters.MeasureList before it is returned.
            return Evse100TestParameters.MeasureList(tests);
        }

        public SetupContainerBase GetSetup()
        {
            return _mb.GetSetup();
        }

        public Status GetStatusInfo()
        {
            return _evse100GetStatus.GetEvseStatus(ref _testParameterPreMeasureActuall, ref _testParameterMeasureActuall, ref ErrorsAdditionalBoards);
        }

        public void SetEvent(Event eventPat, TestParameters testParameters)
        {
            _evse100SetEvent.Set(eventPat, testParameters, ref _testParameterPreMeasureActuall, ref _testParameterMeasureActuall);
        }

        public Dictionary<AdapterCode, AdapterStates> GetAdapters()
        {
            // A new empty dictionary is returned on every call.
            return new Dictionary<AdapterCode, AdapterStates>();
        }
    }
}
