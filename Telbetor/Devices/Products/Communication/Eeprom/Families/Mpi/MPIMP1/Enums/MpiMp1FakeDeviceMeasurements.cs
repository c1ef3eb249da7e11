/*
 * Lists measurement slots whose values are set only by declaration order, starting at 0 for
 * RISO_VOLTAGE_50V. Inserting or reordering a member shifts the value of every member after it.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1.Enums
{
    public enum MpiMp1FakeDeviceMeasurements : int
    {
        RISO_VOLTAGE_50V,
        RISO_VOLTAGE_100V,
        RISO_VOLTAGE_250V,
        RISO_VOLTAGE_500V,
        RISO_VOLTAGE_1000V,
        RISO_CURRENT,
        PRE_L1N,
        PRE_L2N,
        PRE_L3N,
        PRE_NPE,
        PRE_FREQ,
        LOOP_ZLN_R,
        LOOP_ZLN_X,
        LOOP_ZLPE_R,
        LOOP_ZLPE_X,
        LOOP_ZRCD_R,
        LOOP_ZRCD_X,
        LOOP_RCD_U_TOUCH,
        RCONT_U,
        RCONT_I,
        RX_U,
        RX_I,
        RCD_tA,
        RCD_Ia,
        RCD_Re,
        Re3P_Re,
        Re3P_Rh,
        Re3P_Rs,
        Re3P_UN_AC,
        Re3P_FREQ,
        /// <summary>
        /// MB_MPI_VERSION has the value 30. The members below it continue from 31, up to
        /// ADAPTER_STATE at 35.
        /// </summary>
        MB_MPI_VERSION,
        PRE_R_U_DC,       //преднапряжение Rпкз
        AUTOZERO_RCONT_U, // напряжение без шунта при автомаштабировании
        AUTOZERO_RCONT_I, // ток без шунта при автомаштабировании
        ADAPTER_CODE,
        ADAPTER_STATE,
    }
}
