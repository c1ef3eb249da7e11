/*
 * Helmholz driver device that stores its data under "HelmholzDriver", reports its device type and
 * exposes the attached controller through IHelmholzDriverFunctionality; Realizer is null when the
 * controller does not implement that interface.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Specialized.Properties;

namespace Telbetor.Devices.Specialized.HelmholzDriver
{
    /// <summary>
    /// Драйвер Хельмгольца
    /// </summary>
    [ComponentDataStoragePlace("HelmholzDriver")]
    public class HelmholzDriver : ParameterizedControlledFunctionalityDevice<ControlledDeviceSettings, IHelmholzDriverFunctionality>, IDeviceTypeIdentification
    {
        /// <summary>
        /// Объект, реализующий управляющую логику устройства
        /// </summary>
        public override IHelmholzDriverFunctionality Realizer => Controller as IHelmholzDriverFunctionality;

        public override string Name => Resources.C_HelmholzDriver;

        public DeviceTypes DeviceTypeId()
        {
            return DeviceTypes.HelmholzDriver;
        }
    }
}
