namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1.Enums
{
    /// <summary>
    /// Возможные напряжения генератора сопротивления изоляции
    /// </summary>
    public enum RisoVoltage : byte
    {
        /// <summary>
        /// 40В
        /// </summary>
        RISO_40V = 4,

        /// <summary>
        /// 50В
        /// </summary>
        RISO_50V = 5,

        /// <summary>
        /// 100В
        /// </summary>
        RISO_100V = 10,

        /// <summary>
        /// 250В
        /// </summary>
        RISO_250V = 25,

        /// <summary>
        /// 500В
        /// </summary>
        RISO_500V = 50,

        /// <summary>
        /// 1000В
        /// </summary>
        RISO_1000V = 100
    }
}
