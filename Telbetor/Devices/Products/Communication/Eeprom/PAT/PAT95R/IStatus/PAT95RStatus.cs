/*
 * Answers status, setup and adapter queries by forwarding them to a measurement board, a
 * charger/USB board and two helpers built from both boards in the constructor. GetStatusInfo and
 * SetEvent pass the same _testParameterMeasureActuall field by reference, so whatever one helper
 * leaves there is what the other sees on its next call.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT95R.IStatus;

using Telbetor.Devices.Products.Major.PAT.PAT9XR.PAT95R.ChargerUsbBoard;
using Telbetor.Devices.Products.Major.PAT.PAT9XR.PAT95R.MeasBoard;

using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.PAT.PAT95R.IStatus
{
	public class PAT95RStatus : Families.PAT.PAT86.Interfaces.IStatus, ISetup, IAdapters
	{
		private readonly PAT95RMeasBoard _mb;
		private readonly PAT95RChargerUsbBoard _cu;

        private readonly Families.PAT.PAT95R.IStatus.PAT95RGetStatus _pat95rGetStatus;
        private readonly Families.PAT.PAT95R.IStatus.PAT95RSetEvent _pat95rSetEvent;

        /// <summary>
        /// Initialised here so the first ref call never receives null; it is the only field that
        /// changes after construction.
        /// </summary>
        private TestParameters _testParameterMeasureActuall = new TestParameters();

		public PAT95RStatus(PAT95RMeasBoard pat, PAT95RChargerUsbBoard cu)
		{
			_mb = pat;
			_cu = cu;
            _pat95rGetStatus = new Families.PAT.PAT95R.IStatus.PAT95RGetStatus(_mb, _cu);
            _pat95rSetEvent = new Families.PAT.PAT95R.IStatus.PAT95RSetEvent(_mb, _cu);
        }

		public Dictionary<AdapterCode, AdapterStates> GetAdapters()
		{
			// A new empty dictionary on each call, so no adapters are reported and a caller
			// changing the result affects nothing else.
			return new Dictionary<AdapterCode, AdapterStates>();
		}

		public List<TestParameters> GetAllTestParameters()
		{
			return _mb.GetAllTestParameters();
		}

		public SetupContainerBase GetSetup()
		{
			return _mb.GetSetup();
		}

		public Status GetStatusInfo()
		{
			return _pat95rGetStatus.GetPatStatus(ref _testParameterMeasureActuall);
        }

		public void SetEvent(Event eventPat, TestParameters testParameters)
		{

			_pat95rSetEvent.Set(eventPat, testParameters, ref _testParameterMeasureActuall);

		}
	}
}
