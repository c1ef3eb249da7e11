/*
 * Register map identifiers, one for each measurement function, numbered from 1000 to 1015, plus an
 * idle map for MPI540 at 1099.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums
{
    public enum MapConfigurationRegister : ushort
    {
        /// <summary>
        /// Main and initial measurement maps are interleaved, so a map's number does not show which
        /// kind it is.
        /// </summary>
        RegisterMeasurementRe = 1000,
        RegisterMeasurementZ = 1001,
        RegisterInitialMeasurementRx = 1002,
        RegisterMeasurementRiso = 1003,
        RegisterMeasurementUIPQSFCosFi = 1004,
        RegisterInitialMeasurementZRCD = 1005,
        RegisterMeasurementLux = 1006,
        RegisterMeasurementPhaseSpin = 1007,
        RegisterMeasurementRCD = 1008,
        RegisterMeasurementEngineSpin = 1009,
        RegisterInitialMeasurementRe = 1010,
        RegisterInitialMeasurementRiso = 1011,
        RegisterMeasurementRx = 1012,
        RegisterMeasurementRcont = 1013,

        RegisterAcuCharging = 1014,

        RegisterInitialMeasurementPV = 1015,
        MPI540RegisterIdleState = 1099,

    }
}
