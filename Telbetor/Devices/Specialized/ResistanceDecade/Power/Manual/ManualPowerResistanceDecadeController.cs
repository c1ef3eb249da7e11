using Telbetor.ComponentModel;
using Telbetor.SF;
using Telbetor.Utilities;


namespace Telbetor.Devices.Specialized.ResistanceDecade.Power.Manual
{
    /// <summary>
    /// Ручной контроллер магазина сопротивлений для измерений больших токов.
    /// </summary>
    [ComponentDataStoragePlace( "Manual" )]
    [ComponentDescription( "CID_ManualPowerResistanceDecadeController" )]
    [DeviceControllerOpenAccessTime( DeviceControllerOpenAccessTime.Manual )]
    public class ManualPowerResistanceDecadeController : ManualDeviceController<ManualSimpleControllerSettings>, IPowerResistanceDecadeFunctionality, ISecureDevice
    {
        public static string ConvertResistanceToString( double resistance )
        {
            // Formatting is delegated to UnitsConverter with ohm units, unlike the LV controller's
            // own formatter.
            return UnitsConverter.CreateCompleteValueFormat(resistance, false, Units.Ohm);
        }

        public override bool ApplySettings( )
        {
            // A manual controller has nothing to send to hardware, so applying settings always
            // succeeds.
            return true;
        }

        /// <summary>
        /// Обеспечить безопасность устройства
        /// </summary>
        public void SecureDevice( )
        {
            // Securing the device means prompting the operator to set zero ohms.
            double resistance = 0;
            // Imax is only passed along; the SetResistance overloads shown never read or change
            // it.
            double imax = double.MaxValue;
            SetResistance( ref resistance, ref imax );
        }

        public void SetResistance( ref double Resistance, ref double Imax )
        {
            // Only shows a prompt; Resistance and Imax come back unchanged despite being ref.
            ShowInfo( Properties.Resources.M_PowerResistanceDecadeSetResistance + " " + ConvertResistanceToString( Resistance ) );
        }

        /// <summary>
        /// Задать сопротивление и соответствующий ему максимальный ток.
        /// </summary>
        /// <param name="Resistance">Значение выставленного сопротивления.</param>
        /// <param name="Imax">Также вернет максимально допустимый ток при поданном сопротивлении.</param>
        public void SetResistance( ref double Resistance, ref double Imax, string resistorDescription )
        {
            // The description is format argument 0 and the formatted resistance is argument 1 in
            // the resource string.
            ShowInfo( string.Format( Properties.Resources.M_PowerResistanceDecadeSetResistanceWithDescription, resistorDescription, ConvertResistanceToString( Resistance ) ) );
        }
    }
}
