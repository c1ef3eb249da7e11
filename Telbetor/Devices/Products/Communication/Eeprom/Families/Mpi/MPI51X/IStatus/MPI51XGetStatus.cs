/*
 * Reads the measuring board's status and checks it against the parameters last sent by events.
 * After five mismatching reads in a row, it resets both boards and the caller's remembered
 * parameters. It then merges the charger USB board's errors and measurements into the result.
 */
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.ChargerUsbBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Major.MPI.MPI51X.ChargerUsbBoard;
using Telbetor.Devices.Products.Major.MPI.MPI51X.MeasBoard;
using Telbetor.Devices.Products.Properties;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.IStatus
{
    public class MPI51XGetStatus
    {
        /// <summary>
        /// Counts consecutive reads where the board reports a measure type or flags other than
        /// those last sent, and drops back to 0 on any matching read.
        /// </summary>
        private int _wrongStatusCounter;
        private readonly MPI51XMeasBoard _mb;
        private readonly MPI51XChargerUsbBoard _cu;
        public MPI51XGetStatus(MPI51XMeasBoard mb, MPI51XChargerUsbBoard cu)
        {
            _mb = mb;
            _cu = cu;
        }

        public Status GetStatus(ref TestParameters testParameterPreMeasureActuall, ref TestParameters testParameterMeasureActuall, ref List<string> errorsAdditionalBoards)
        { 
            // The caller's list is emptied on every read, so it holds only the errors from this
            // call.
            errorsAdditionalBoards.Clear();
            var status = _mb.GetStatusInfo();
            if ((status.MeterState == MeterState.PreMeasure && status.PreMeasure.MeasureType != testParameterPreMeasureActuall.MeasureType) ||
                (status.MeterState == MeterState.Measure && (status.Measure.MeasureType != testParameterMeasureActuall.MeasureType ||
                                                             status.Measure.FlagsType != (uint) testParameterMeasureActuall.FlagsType)))
                _wrongStatusCounter++;
            else
                _wrongStatusCounter = 0;

            // True on the fifth consecutive mismatch.
            if (_wrongStatusCounter > 4)
            {
                _mb.SetEvent(Event.ClearErrorsStateIdle, new TestParameters());
                _cu.SetEvent(new PredefinedEventContainer.InitEventContainer());
                // Resetting the remembered parameters makes later reads compare against empty
                // parameters and overwrites the reported flags with empty ones.
                testParameterPreMeasureActuall = new TestParameters();
                testParameterMeasureActuall = new TestParameters();
                status = _mb.GetStatusInfo();
            }

            var additionalBoardsMeasurements = _cu.GetMeasurments();
            errorsAdditionalBoards.AddRange(ErrorConverter.ConvertErrors(Resources.C_ChargerUsbBoard, additionalBoardsMeasurements, true));
            CuHelper.ModifyStatus(additionalBoardsMeasurements, status);

            // The reported flags come from the parameters last sent, not from what the board
            // returned.
            status.PreMeasure.FlagsType = testParameterPreMeasureActuall.FlagsType;
            status.Measure.FlagsType = testParameterMeasureActuall.FlagsType;
            return status;
        }
    }
}
