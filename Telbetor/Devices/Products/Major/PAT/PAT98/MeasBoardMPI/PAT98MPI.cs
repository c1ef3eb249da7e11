using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Major.PAT.PAT9XMPI;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.PAT.PAT98.MeasBoardMPI
{
    /// <summary>
    /// PAT-98 measurement board (MPI) pattern class
    /// </summary>
    [ComponentDataStoragePlace("PAT98MPI")]
    public class PAT98MPI : PAT9XMPIPattern
    {
        #region Redefinitions

        #region override int DeviceSystemId

        /// <summary>
        /// Produces the system ID for devices based on the PAT9X MPI system.
        /// </summary>
        /// <remarks>Returns 145, which is the DeviceSystemId for PAT9X produced by the MPI system.</remarks>
        public override int DeviceSystemId => 145;

        #endregion

        #region override string Name

        /// <summary>
        /// Display name comes from the localized resources, so it follows the current UI culture
        /// rather than being a fixed string.
        /// </summary>
        public override string Name => Resources.PAT98MPI;

        #endregion

        #region override object GetDefaultCoeffsEvent(string deviceName)

        /// <summary>
        /// Returns saving events of default coeffs
        /// </summary>
        /// <returns></returns>
        public override object GetDefaultCoeffsEvent(string deviceName) => Event.SaveDefaultCoeffPat98;

        #endregion

        #endregion
    }
}
