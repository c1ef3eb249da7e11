using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Major.FT.FT01;
using Telbetor.Devices.Products.Major.PAT.PAT98;
using Telbetor.Devices.Products.Major.PAT.PAT98.ChargerUsbBoard;
using Telbetor.Devices.Products.Major.PAT.PAT98.MeasBoard;
using Telbetor.Devices.Products.Major.PAT.PAT98.MeasBoardMPI;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98.IStatus
{
    /// <summary>
    /// Return status for pat 98: the measuring boards (PAT, MPI, flash test) each run their own
    /// tests, so the status comes from the board that is measuring, and the charger board's
    /// readings are merged in.
    /// </summary>
    public class PAT98GetStatus
    {
        private readonly PAT98MeasBoard _mb;
        private readonly PAT98ChargerUsbBoard _cu;
        private readonly PAT98CrossControlBoard _cc;
        private readonly FT01FlashTestBoard _ft;
        private readonly PAT98MPI _mpi;

        public PAT98GetStatus(PAT98MeasBoard mb, PAT98ChargerUsbBoard cu, PAT98CrossControlBoard cc, FT01FlashTestBoard ft, PAT98MPI mpi)
        {
            _mb = mb;
            _cu = cu;
            _cc = cc;
            _ft = ft;
            _mpi = mpi;
        }

        /// <summary>
        /// The first board in pre-measure or measure state (PAT board, MPI board, flash test board)
        /// gives the status, the PAT board when none is measuring. The flags are those of the last
        /// started pre-measure and measure; the caller must pass non-null instances.
        /// </summary>
        public Status GetPatStatus(ref TestParameters testParameterMeasureActuall, ref TestParameters testParameterPreMeasureActuall)
        {
            var status = _mb.GetStatusInfo();
            if (!IsMeasuring(status))
            {
                var mpiStatus = _mpi.GetStatusInfo();
                var ftStatus = IsMeasuring(mpiStatus) ? null : _ft.GetStatusInfo();
                status = IsMeasuring(mpiStatus) ? mpiStatus : ftStatus != null && IsMeasuring(ftStatus) ? ftStatus : status;
            }

            CuHelper.ModifyStatus(_cu.GetMeasurments(), status);
            status.PreMeasure.FlagsType = testParameterPreMeasureActuall.FlagsType;
            status.Measure.FlagsType = testParameterMeasureActuall.FlagsType;
            return status;
        }

        private static bool IsMeasuring(Status status) =>
            status.MeterState == MeterState.Measure || status.MeterState == MeterState.PreMeasure;
    }
}
