/*
 * Answers status, setup and adapter queries for a device built from five boards: measurement,
 * charger/USB, cross control, flash test and MPI. Status reads, events and adapter lookup go
 * through three helpers built in the constructor, while test parameters and setup are merged here
 * from the measurement, MPI and flash-test boards. Two TestParameters fields are shared by
 * reference between GetStatusInfo and SetEvent, so each call starts from what the previous one
 * left.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98.IStatus;

using Telbetor.Devices.Products.Major.FT.FT01;
using Telbetor.Devices.Products.Major.PAT.PAT98.ChargerUsbBoard;
using Telbetor.Devices.Products.Major.PAT.PAT98.MeasBoard;
using Telbetor.Devices.Products.Major.PAT.PAT98.MeasBoardMPI;
using Telbetor.Devices.Products.Major.PAT.PAT98;

using System.Collections.Generic;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT95R.IStatus;

namespace Telbetor.Devices.Products.Communication.Eeprom.PAT.PAT98.IStatus
{
	public class PAT98Status : Families.PAT.PAT86.Interfaces.IStatus, ISetup, IAdapters
	{
		private readonly PAT98MeasBoard _mb;
		private readonly PAT98ChargerUsbBoard _cu;
		private readonly PAT98CrossControlBoard _cc;
		private readonly FT01FlashTestBoard _ft;
		private readonly PAT98MPI _mpi;

		private readonly Families.PAT.PAT98.IStatus.PAT98GetStatus _pat98GetStatus;
		private readonly Families.PAT.PAT95R.IStatus.PAT98SetEvent _pat98SetEvent;
        private readonly Families.PAT.PAT98.IStatus.PAT98Adapters _pat98Adapters;

        /// <summary>
        /// Both fields start as fresh objects so the ref calls never receive null; they are the
        /// only fields that change after construction.
        /// </summary>
        private TestParameters _testParameterMeasureActuall = new TestParameters();
        private TestParameters _testParameterPreMeasureActuall = new TestParameters();

        public PAT98Status(PAT98MeasBoard mb, PAT98ChargerUsbBoard cu, PAT98CrossControlBoard cc, FT01FlashTestBoard ft, PAT98MPI mpi)
		{
			_mb = mb;
			_cu = cu;
			_cc = cc;
			_ft = ft;
			_mpi = mpi;
			_pat98GetStatus = new Families.PAT.PAT98.IStatus.PAT98GetStatus(_mb, _cu, _cc, _ft, _mpi);
			_pat98SetEvent = new Families.PAT.PAT95R.IStatus.PAT98SetEvent(_mb, _cu, _cc, _ft, _mpi);
            // The adapter helper is given only the measurement, flash-test and MPI boards.
            _pat98Adapters = new Families.PAT.PAT98.IStatus.PAT98Adapters(_mb, _ft, _mpi);
        }

		public Dictionary<AdapterCode, AdapterStates> GetAdapters()
		{
            return _pat98Adapters.GetAdapters();
		}

		public List<TestParameters> GetAllTestParameters()
		{
			// Collects the lists in the order MPI, measurement, flash test, combines them, then
			// passes the result through MeasureList; every call asks all three boards anew.
			return Pat98TestParameters.MeasureList(Pat98TestParameters.CombinedTestParameters(_mpi.GetAllTestParameters(), _mb.GetAllTestParameters(), _ft.GetAllTestParameters()));
		}

		public SetupContainerBase GetSetup()
		{
			// A new PAT98Setup is built on every call from the measurement, MPI and flash-test
			// setups, in that argument order.
			return new PAT98Setup(_mb.GetSetup(), _mpi.GetSetup(), _ft.GetSetup());
		}

		public Status GetStatusInfo()
		{
			return _pat98GetStatus.GetPatStatus(ref _testParameterMeasureActuall, ref _testParameterPreMeasureActuall);

        }

		public void SetEvent(Event eventPat, TestParameters testParameters)
		{
			_pat98SetEvent.Set(eventPat, testParameters, ref _testParameterMeasureActuall, ref _testParameterPreMeasureActuall);
		}
	}
}
