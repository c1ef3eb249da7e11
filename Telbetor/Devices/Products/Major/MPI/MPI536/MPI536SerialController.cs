/*
 * Drives one device over a ModBUS serial link by adding two things to its MPI540 base controller:
 * a table of named calibration locations and four insulation-resistance procedures. Each
 * measurement is split into a Prepare call and a Get call, and the Get is meant to follow its
 * matching Prepare. The Prepare call writes a function map ID, then the settings, then a function
 * code. The Get call reads status and results back. Register traffic mostly goes through
 * BackgroundProcedureController.Run, with a status text built from the controller name.
 * GetMeasureRiso2Wires polls a reading every 200 ms until the last 20 readings settle or a minute
 * passes, then averages the steadiest window and stops the measurement.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI540;
using Telbetor.Devices.Products.Properties;
using Telbetor.SF;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Telbetor.Devices.Products.Major.MPI.MPI536
{
    /// <summary>
    /// The attributes mark the controller to be opened once the device is plugged in and set its
    /// storage key and description resource ID. All register I/O comes from the MPI540 serial
    /// controller base, specialised with MPI530 serial-port communication and the ModBUS frame
    /// builder.
    /// </summary>
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AfterPlugIn)]
    [ComponentDataStoragePlace("MPI536SerialController")]
    [ComponentDescription("CID_MPI536SerialController")]
    public class MPI536SerialController : MPI540SerialController<Communication.ModBUS.Families.MPI530.MPI530SerialPortCommunication<Telbetor.Devices.Products.Communication.ModBUS.ModBUSDeviceFrameBuilder>, Communication.ModBUS.ModBUSDeviceFrameBuilder>
    {
        #region |  Class interface  |
        /// <summary>
        /// Returns the constant 100 in place of the base class value. There is no setter, so the
        /// address cannot change for the life of the controller.
        /// </summary>
        protected override byte SlaveAddress { get { return 100; } }

        /// <summary>
        /// Set device memory locations
        /// </summary>
        public MPI536SerialController()
            : base()
        {
            // Fills DeviceParameterMemoryLocation with name-to-index pairs, with indices from 0 to
            // 201. Most entries come in pairs ending in _A and _B that share one index, so both
            // names of a pair resolve to the same location. For example, PRE_U_AC_LN_R0_A and
            // PRE_U_AC_LN_R0_B both give 0, and the next pair gives 1. Every key is distinct,
            // while many indices repeat, so changing the index of one half of a pair without the
            // other splits them.
            DeviceParameterMemoryLocation.Add("PRE_U_AC_LN_R0_A", 0);
            DeviceParameterMemoryLocation.Add("PRE_U_AC_LN_R0_B", 0);
            DeviceParameterMemoryLocation.Add("PRE_U_AC_LN_R1_A", 1);
            DeviceParameterMemoryLocation.Add("PRE_U_AC_LN_R1_B", 1);
            DeviceParameterMemoryLocation.Add("PRE_U_AC_LPE_R0_A", 2);
            DeviceParameterMemoryLocation.Add("PRE_U_AC_LPE_R0_B", 2);
            DeviceParameterMemoryLocation.Add("PRE_U_AC_LPE_R1_A", 3);
            DeviceParameterMemoryLocation.Add("PRE_U_AC_LPE_R1_B", 3);
            DeviceParameterMemoryLocation.Add("PRE_U_AC_NPE_R0_A", 4);
            DeviceParameterMemoryLocation.Add("PRE_U_AC_NPE_R0_B", 4);
            DeviceParameterMemoryLocation.Add("PRE_U_AC_NPE_R1_A", 5);
            DeviceParameterMemoryLocation.Add("PRE_U_AC_NPE_R1_B", 5);
            // The DC block repeats the AC layout just above: LN, LPE, NPE, each at R0 and R1, on
            // indices 6 to 11 following the AC ones at 0 to 5.
            DeviceParameterMemoryLocation.Add("PRE_U_DC_LN_R0_A", 6);
            DeviceParameterMemoryLocation.Add("PRE_U_DC_LN_R0_B", 6);
            DeviceParameterMemoryLocation.Add("PRE_U_DC_LN_R1_A", 7);
            DeviceParameterMemoryLocation.Add("PRE_U_DC_LN_R1_B", 7);
            DeviceParameterMemoryLocation.Add("PRE_U_DC_LPE_R0_A", 8);
            DeviceParameterMemoryLocation.Add("PRE_U_DC_LPE_R0_B", 8);
            DeviceParameterMemoryLocation.Add("PRE_U_DC_LPE_R1_A", 9);
            DeviceParameterMemoryLocation.Add("PRE_U_DC_LPE_R1_B", 9);
            DeviceParameterMemoryLocation.Add("PRE_U_DC_NPE_R0_A", 10);
            DeviceParameterMemoryLocation.Add("PRE_U_DC_NPE_R0_B", 10);
            DeviceParameterMemoryLocation.Add("PRE_U_DC_NPE_R1_A", 11);
            DeviceParameterMemoryLocation.Add("PRE_U_DC_NPE_R1_B", 11);
            // The RBEEP and RCONT forward entries (12 to 19) and the RCONT reversed entries (20 to
            // 23) follow the same U at R0 and R1, then I, then R order.
            DeviceParameterMemoryLocation.Add("RBEEP_U_FORWARD_R0_A", 12);
            DeviceParameterMemoryLocation.Add("RBEEP_U_FORWARD_R0_B", 12);
            DeviceParameterMemoryLocation.Add("RBEEP_U_FORWARD_R1_A", 13);
            DeviceParameterMemoryLocation.Add("RBEEP_U_FORWARD_R1_B", 13);
            DeviceParameterMemoryLocation.Add("RBEEP_I_FORWARD_R0_A", 14);
            DeviceParameterMemoryLocation.Add("RBEEP_I_FORWARD_R0_B", 14);
            DeviceParameterMemoryLocation.Add("RBEEP_R_FORWARD_R0_A", 15);
            DeviceParameterMemoryLocation.Add("RBEEP_R_FORWARD_R0_B", 15);
            DeviceParameterMemoryLocation.Add("RCONT_U_FORWARD_R0_A", 16);
            DeviceParameterMemoryLocation.Add("RCONT_U_FORWARD_R0_B", 16);
            DeviceParameterMemoryLocation.Add("RCONT_U_FORWARD_R1_A", 17);
            DeviceParameterMemoryLocation.Add("RCONT_U_FORWARD_R1_B", 17);
            DeviceParameterMemoryLocation.Add("RCONT_I_FORWARD_R0_A", 18);
            DeviceParameterMemoryLocation.Add("RCONT_I_FORWARD_R0_B", 18);
            DeviceParameterMemoryLocation.Add("RCONT_R_FORWARD_R0_A", 19);
            DeviceParameterMemoryLocation.Add("RCONT_R_FORWARD_R0_B", 19);
            DeviceParameterMemoryLocation.Add("RCONT_U_REVERSED_R0_A", 20);
            DeviceParameterMemoryLocation.Add("RCONT_U_REVERSED_R0_B", 20);
            DeviceParameterMemoryLocation.Add("RCONT_U_REVERSED_R1_A", 21);
            DeviceParameterMemoryLocation.Add("RCONT_U_REVERSED_R1_B", 21);
            DeviceParameterMemoryLocation.Add("RCONT_I_REVERSED_R0_A", 22);
            DeviceParameterMemoryLocation.Add("RCONT_I_REVERSED_R0_B", 22);
            DeviceParameterMemoryLocation.Add("RCONT_R_REVERSED_R0_A", 23);
            DeviceParameterMemoryLocation.Add("RCONT_R_REVERSED_R0_B", 23);
            // The RCD_GEN pairs run over ranges R0 to R5 at 24 to 29, with an extra R_S3 pair at
            // 30.
            DeviceParameterMemoryLocation.Add("RCD_GEN_R0_A", 24);
            DeviceParameterMemoryLocation.Add("RCD_GEN_R0_B", 24);
            DeviceParameterMemoryLocation.Add("RCD_GEN_R1_A", 25);
            DeviceParameterMemoryLocation.Add("RCD_GEN_R1_B", 25);
            DeviceParameterMemoryLocation.Add("RCD_GEN_R2_A", 26);
            DeviceParameterMemoryLocation.Add("RCD_GEN_R2_B", 26);
            DeviceParameterMemoryLocation.Add("RCD_GEN_R3_A", 27);
            DeviceParameterMemoryLocation.Add("RCD_GEN_R3_B", 27);
            DeviceParameterMemoryLocation.Add("RCD_GEN_R4_A", 28);
            DeviceParameterMemoryLocation.Add("RCD_GEN_R4_B", 28);
            DeviceParameterMemoryLocation.Add("RCD_GEN_R5_A", 29);
            DeviceParameterMemoryLocation.Add("RCD_GEN_R5_B", 29);
            DeviceParameterMemoryLocation.Add("RCD_GEN_R_S3_A", 30);
            DeviceParameterMemoryLocation.Add("RCD_GEN_R_S3_B", 30);
            // The RCD_GEN_IMAX entries have no _A/_B pair: each name holds its own index, 31 to
            // 36, one per range R0 to R5.
            DeviceParameterMemoryLocation.Add("RCD_GEN_IMAX_R0", 31);
            DeviceParameterMemoryLocation.Add("RCD_GEN_IMAX_R1", 32);
            DeviceParameterMemoryLocation.Add("RCD_GEN_IMAX_R2", 33);
            DeviceParameterMemoryLocation.Add("RCD_GEN_IMAX_R3", 34);
            DeviceParameterMemoryLocation.Add("RCD_GEN_IMAX_R4", 35);
            DeviceParameterMemoryLocation.Add("RCD_GEN_IMAX_R5", 36);
            DeviceParameterMemoryLocation.Add("RCD_RE_R0_A", 37);
            DeviceParameterMemoryLocation.Add("RCD_RE_R0_B", 37);
            DeviceParameterMemoryLocation.Add("RCD_RE_R1_A", 38);
            DeviceParameterMemoryLocation.Add("RCD_RE_R1_B", 38);
            DeviceParameterMemoryLocation.Add("RCD_RE_R2_A", 39);
            DeviceParameterMemoryLocation.Add("RCD_RE_R2_B", 39);
            DeviceParameterMemoryLocation.Add("RCD_RE_R3_A", 40);
            DeviceParameterMemoryLocation.Add("RCD_RE_R3_B", 40);
            DeviceParameterMemoryLocation.Add("RCD_RE_R4_A", 41);
            DeviceParameterMemoryLocation.Add("RCD_RE_R4_B", 41);
            DeviceParameterMemoryLocation.Add("RCD_RE_R5_A", 42);
            DeviceParameterMemoryLocation.Add("RCD_RE_R5_B", 42);
            DeviceParameterMemoryLocation.Add("LOOP_U_LPE_R0_A", 43);
            DeviceParameterMemoryLocation.Add("LOOP_U_LPE_R0_B", 43);
            DeviceParameterMemoryLocation.Add("LOOP_U_LN_R0_A", 44);
            DeviceParameterMemoryLocation.Add("LOOP_U_LN_R0_B", 44);
            DeviceParameterMemoryLocation.Add("LOOP_U_NPE_R0_A", 45);
            DeviceParameterMemoryLocation.Add("LOOP_U_NPE_R0_B", 45);
            // Two names map to each of 46 and 47. RECTIFIER_OFFSET_1450HZ_GENERAL and NOT_USED_01
            // both give 46, and RECTIFIER_OFFSET_1740HZ_GENERAL and CAL_VERSION both give 47, so
            // either name of such a pair resolves to the same location. Renumbering one of them
            // moves it away from its partner.
            DeviceParameterMemoryLocation.Add("RECTIFIER_OFFSET_1450HZ_GENERAL", 46);
            DeviceParameterMemoryLocation.Add("RECTIFIER_OFFSET_1740HZ_GENERAL", 47);
            DeviceParameterMemoryLocation.Add("NOT_USED_01", 46);
            DeviceParameterMemoryLocation.Add("CAL_VERSION", 47);
            DeviceParameterMemoryLocation.Add("LOOP_UP_A", 48);
            DeviceParameterMemoryLocation.Add("LOOP_UP_B", 48);
            DeviceParameterMemoryLocation.Add("LOOP_LPE_A15LO_20_A", 49);
            DeviceParameterMemoryLocation.Add("LOOP_LPE_A15LO_20_B", 49);
            DeviceParameterMemoryLocation.Add("LOOP_LPE_A15LO_200_A", 50);
            DeviceParameterMemoryLocation.Add("LOOP_LPE_A15LO_200_B", 50);
            DeviceParameterMemoryLocation.Add("LOOP_LPE_A15LO_2000_A", 51);
            DeviceParameterMemoryLocation.Add("LOOP_LPE_A15LO_2000_B", 51);
            DeviceParameterMemoryLocation.Add("LOOP_NPE_A15LO_20_A", 52);
            DeviceParameterMemoryLocation.Add("LOOP_NPE_A15LO_20_B", 52);
            DeviceParameterMemoryLocation.Add("LOOP_NPE_A15LO_200_A", 53);
            DeviceParameterMemoryLocation.Add("LOOP_NPE_A15LO_200_B", 53);
            DeviceParameterMemoryLocation.Add("LOOP_NPE_A15LO_2000_A", 54);
            DeviceParameterMemoryLocation.Add("LOOP_NPE_A15LO_2000_B", 54);
            // From LOOP_RZW to LOOP_R_WIRE_20m each name has one index, 55 to 63, with no _A/_B
            // split.
            DeviceParameterMemoryLocation.Add("LOOP_RZW", 55);
            DeviceParameterMemoryLocation.Add("LOOP_U_KEY", 56);
            DeviceParameterMemoryLocation.Add("LOOP_R_INPUT_OFFSET", 57);
            DeviceParameterMemoryLocation.Add("LOOP_R_WIRE_WS_01", 58);
            DeviceParameterMemoryLocation.Add("LOOP_R_WIRE_WS_02", 59);
            DeviceParameterMemoryLocation.Add("LOOP_R_WIRE_1_2m", 60);
            DeviceParameterMemoryLocation.Add("LOOP_R_WIRE_5m", 61);
            DeviceParameterMemoryLocation.Add("LOOP_R_WIRE_10m", 62);
            DeviceParameterMemoryLocation.Add("LOOP_R_WIRE_20m", 63);
            // The RE_U entries step through four blocks of six range pairs: SE at 50 Hz (64 to
            // 69), SES at 50 Hz (70 to 75), SE at 60 Hz (76 to 81) and SES at 60 Hz (82 to 87).
            // The RE_I entries that follow repeat the 50 Hz then 60 Hz layout from 88 to 107, ten
            // pairs per frequency.
            DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_50V_50V_A", 64);
            DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_50V_50V_B", 64);
            DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_50V_5V_A", 65);
            DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_50V_5V_B", 65);
            DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_20V_20V_A", 66);
            DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_20V_20V_B", 66);
            DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_20V_2V_A", 67);
            DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_20V_2V_B", 67);
            DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_2V_2V_A", 68);
            DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_2V_2V_B", 68);
            DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_2V_0_2V_A", 69);
            DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_2V_0_2V_B", 69);
            DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_50V_50V_A", 70);
            DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_50V_50V_B", 70);
            DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_50V_5V_A", 71);
            DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_50V_5V_B", 71);
            DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_20V_20V_A", 72);
            DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_20V_20V_B", 72);
            DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_20V_2V_A", 73);
            DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_20V_2V_B", 73);
            DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_2V_2V_A", 74);
            DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_2V_2V_B", 74);
            DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_2V_0_2V_A", 75);
            DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_2V_0_2V_B", 75);
            DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_50V_50V_A", 76);
            DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_50V_50V_B", 76);
            DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_50V_5V_A", 77);
            DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_50V_5V_B", 77);
            DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_20V_20V_A", 78);
            DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_20V_20V_B", 78);
            DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_20V_2V_A", 79);
            DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_20V_2V_B", 79);
            DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_2V_2V_A", 80);
            DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_2V_2V_B", 80);
            DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_2V_0_2V_A", 81);
            DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_2V_0_2V_B", 81);
            DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_50V_50V_A", 82);
            DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_50V_50V_B", 82);
            DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_50V_5V_A", 83);
            DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_50V_5V_B", 83);
            DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_20V_20V_A", 84);
            DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_20V_20V_B", 84);
            DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_20V_2V_A", 85);
            DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_20V_2V_B", 85);
            DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_2V_2V_A", 86);
            DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_2V_2V_B", 86);
            DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_2V_0_2V_A", 87);
            DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_2V_0_2V_B", 87);
            DeviceParameterMemoryLocation.Add("RE_I_T_50HZ_30MA_30MA_A", 88);
            DeviceParameterMemoryLocation.Add("RE_I_T_50HZ_30MA_30MA_B", 88);
            DeviceParameterMemoryLocation.Add("RE_I_T_50HZ_3MA_3MA_A", 89);
            DeviceParameterMemoryLocation.Add("RE_I_T_50HZ_3MA_3MA_B", 89);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_3000MA_3000MA_A", 90);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_3000MA_3000MA_B", 90);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_3000MA_300MA_A", 91);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_3000MA_300MA_B", 91);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_300MA_300MA_A", 92);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_300MA_300MA_B", 92);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_300MA_30MA_A", 93);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_300MA_30MA_B", 93);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_30MA_30MA_A", 94);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_30MA_30MA_B", 94);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_30MA_3MA_A", 95);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_30MA_3MA_B", 95);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_3MA_3MA_A", 96);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_3MA_3MA_B", 96);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_3MA_0_3MA_A", 97);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_3MA_0_3MA_B", 97);
            DeviceParameterMemoryLocation.Add("RE_I_T_60HZ_30MA_30MA_A", 98);
            DeviceParameterMemoryLocation.Add("RE_I_T_60HZ_30MA_30MA_B", 98);
            DeviceParameterMemoryLocation.Add("RE_I_T_60HZ_3MA_3MA_A", 99);
            DeviceParameterMemoryLocation.Add("RE_I_T_60HZ_3MA_3MA_B", 99);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_3000MA_3000MA_A", 100);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_3000MA_3000MA_B", 100);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_3000MA_300MA_A", 101);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_3000MA_300MA_B", 101);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_300MA_300MA_A", 102);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_300MA_300MA_B", 102);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_300MA_30MA_A", 103);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_300MA_30MA_B", 103);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_30MA_30MA_A", 104);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_30MA_30MA_B", 104);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_30MA_3MA_A", 105);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_30MA_3MA_B", 105);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_3MA_3MA_A", 106);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_3MA_3MA_B", 106);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_3MA_0_3MA_A", 107);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_3MA_0_3MA_B", 107);
            // Single-name level, integrator and autozero entries take 108 to 121. After them, the
            // LOOP_A15FAST pairs resume the shared-index pattern at 122.
            DeviceParameterMemoryLocation.Add("RE_U_VOLTAGE_LEVEL_50_20V", 108);
            DeviceParameterMemoryLocation.Add("RE_U_VOLTAGE_LEVEL_20_2V", 109);
            DeviceParameterMemoryLocation.Add("RE_I_CURRENT_LEVEL_30MA_3MA", 110);
            DeviceParameterMemoryLocation.Add("RE_CLAMPS_I_CURRENT_LEVEL_3000MA_300MA", 111);
            DeviceParameterMemoryLocation.Add("RE_CLAMPS_I_CURRENT_LEVEL_300MA_30MA", 112);
            DeviceParameterMemoryLocation.Add("RE_CLAMPS_I_CURRENT_LEVEL_30MA_3MA", 113);
            DeviceParameterMemoryLocation.Add("RE_U_INTEGRATOR_LEVEL_50V", 114);
            DeviceParameterMemoryLocation.Add("RE_U_INTEGRATOR_LEVEL_20V", 115);
            DeviceParameterMemoryLocation.Add("RE_U_INTEGRATOR_LEVEL_2V", 116);
            DeviceParameterMemoryLocation.Add("RE_I_INTEGRATOR_LEVEL_3000MA", 117);
            DeviceParameterMemoryLocation.Add("RE_I_INTEGRATOR_LEVEL_300MA", 118);
            DeviceParameterMemoryLocation.Add("RE_I_INTEGRATOR_LEVEL_30MA", 119);
            DeviceParameterMemoryLocation.Add("RE_I_INTEGRATOR_LEVEL_ZERO", 120);
            DeviceParameterMemoryLocation.Add("AUTOZERO_RE_25V", 121);
            // The LOOP_A15FAST voltage entries go NPE then LPE, each at 50 V, 20 V and 2 V. The 50
            // Hz set sits at 122 to 127 and the 60 Hz set at 128 to 133, with the two current
            // pairs at 134 and 135.
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_50HZ_50V_A", 122);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_50HZ_50V_B", 122);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_50HZ_20V_A", 123);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_50HZ_20V_B", 123);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_50HZ_2V_A", 124);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_50HZ_2V_B", 124);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_50HZ_50V_A", 125);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_50HZ_50V_B", 125);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_50HZ_20V_A", 126);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_50HZ_20V_B", 126);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_50HZ_2V_A", 127);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_50HZ_2V_B", 127);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_60HZ_50V_A", 128);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_60HZ_50V_B", 128);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_60HZ_20V_A", 129);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_60HZ_20V_B", 129);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_60HZ_2V_A", 130);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_60HZ_2V_B", 130);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_60HZ_50V_A", 131);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_60HZ_50V_B", 131);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_60HZ_20V_A", 132);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_60HZ_20V_B", 132);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_60HZ_2V_A", 133);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_60HZ_2V_B", 133);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_I_PE_50HZ_30MA_A", 134);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_I_PE_50HZ_30MA_B", 134);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_I_PE_60HZ_30MA_A", 135);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_I_PE_60HZ_30MA_B", 135);
            DeviceParameterMemoryLocation.Add("THUMB_TACK_A", 136);
            DeviceParameterMemoryLocation.Add("THUMB_TACK_B", 136);
            DeviceParameterMemoryLocation.Add("RISO_UHV_0_A", 137);
            DeviceParameterMemoryLocation.Add("RISO_UHV_0_B", 137);
            DeviceParameterMemoryLocation.Add("RISO_UHV_1_A", 138);
            DeviceParameterMemoryLocation.Add("RISO_UHV_1_B", 138);
            DeviceParameterMemoryLocation.Add("RISO_UHV_2_A", 139);
            DeviceParameterMemoryLocation.Add("RISO_UHV_2_B", 139);
            DeviceParameterMemoryLocation.Add("RISO_UHV_3_A", 140);
            DeviceParameterMemoryLocation.Add("RISO_UHV_3_B", 140);
            DeviceParameterMemoryLocation.Add("RISO_UHV_4_A", 141);
            DeviceParameterMemoryLocation.Add("RISO_UHV_4_B", 141);
            DeviceParameterMemoryLocation.Add("RISO_I_0_A", 142);
            DeviceParameterMemoryLocation.Add("RISO_I_0_B", 142);
            DeviceParameterMemoryLocation.Add("RISO_I_1_A", 143);
            DeviceParameterMemoryLocation.Add("RISO_I_1_B", 143);
            DeviceParameterMemoryLocation.Add("RISO_I_2_A", 144);
            DeviceParameterMemoryLocation.Add("RISO_I_2_B", 144);
            DeviceParameterMemoryLocation.Add("RISO_I_3_A", 145);
            DeviceParameterMemoryLocation.Add("RISO_I_3_B", 145);
            // The RISO_DAC entries carry only an _A name, so each index from 146 to 150 has a
            // single key. The same holds later for RISO_25_DAC and RISO_25_R_CORRECTION.
            DeviceParameterMemoryLocation.Add("RISO_DAC_0_A", 146);
            DeviceParameterMemoryLocation.Add("RISO_DAC_1_A", 147);
            DeviceParameterMemoryLocation.Add("RISO_DAC_2_A", 148);
            DeviceParameterMemoryLocation.Add("RISO_DAC_3_A", 149);
            DeviceParameterMemoryLocation.Add("RISO_DAC_4_A", 150);
            DeviceParameterMemoryLocation.Add("IRMS_HARD_10A_A", 151);
            DeviceParameterMemoryLocation.Add("IRMS_HARD_10A_B", 151);
            DeviceParameterMemoryLocation.Add("IRMS_HARD_3A_A", 152);
            DeviceParameterMemoryLocation.Add("IRMS_HARD_3A_B", 152);
            DeviceParameterMemoryLocation.Add("IRMS_HARD_300MA_A", 153);
            DeviceParameterMemoryLocation.Add("IRMS_HARD_300MA_B", 153);
            DeviceParameterMemoryLocation.Add("IRMS_HARD_30MA_A", 154);
            DeviceParameterMemoryLocation.Add("IRMS_HARD_30MA_B", 154);
            DeviceParameterMemoryLocation.Add("IRMS_HARD_3MA_A", 155);
            DeviceParameterMemoryLocation.Add("IRMS_HARD_3MA_B", 155);
            // The RECTIFIER_OFFSET entries for 125, 150, 725 and 870 Hz sit at 156 to 161, apart
            // from the 1450 and 1740 Hz ones at 46 and 47.
            DeviceParameterMemoryLocation.Add("RECTIFIER_OFFSET_125HZ_GENERAL", 156);
            DeviceParameterMemoryLocation.Add("RECTIFIER_OFFSET_125HZ_2XCLAMPS", 157);
            DeviceParameterMemoryLocation.Add("RECTIFIER_OFFSET_150HZ_GENERAL", 158);
            DeviceParameterMemoryLocation.Add("RECTIFIER_OFFSET_150HZ_2XCLAMPS", 159);
            DeviceParameterMemoryLocation.Add("RECTIFIER_OFFSET_725HZ_GENERAL", 160);
            DeviceParameterMemoryLocation.Add("RECTIFIER_OFFSET_870HZ_GENERAL", 161);
            DeviceParameterMemoryLocation.Add("RISO_R_CORRECTION_50V", 162);
            DeviceParameterMemoryLocation.Add("RISO_R_CORRECTION_100V", 163);
            DeviceParameterMemoryLocation.Add("RISO_R_CORRECTION_250V", 164);
            DeviceParameterMemoryLocation.Add("RISO_R_CORRECTION_500V", 165);
            DeviceParameterMemoryLocation.Add("RISO_R_CORRECTION_1000V", 166);
            DeviceParameterMemoryLocation.Add("AUTOZERO_RE_50V", 167);
            DeviceParameterMemoryLocation.Add("LOOP_R_INPUT_RCDFAST_OFFSET", 168);
            DeviceParameterMemoryLocation.Add("RISO_25_DAC_0_A", 170);
            DeviceParameterMemoryLocation.Add("RISO_25_DAC_1_A", 171);
            DeviceParameterMemoryLocation.Add("RISO_25_DAC_2_A", 172);
            DeviceParameterMemoryLocation.Add("RISO_25_DAC_3_A", 173);
            DeviceParameterMemoryLocation.Add("RISO_25_DAC_4_A", 174);
            DeviceParameterMemoryLocation.Add("RISO_25_DAC_5_A", 175);
            DeviceParameterMemoryLocation.Add("RISO_25_DAC_6_A", 176);
            DeviceParameterMemoryLocation.Add("RISO_25_DAC_7_A", 177);
            DeviceParameterMemoryLocation.Add("RISO_25_I_0_A", 178);
            DeviceParameterMemoryLocation.Add("RISO_25_I_0_B", 178);
            DeviceParameterMemoryLocation.Add("RISO_25_I_1_A", 179);
            DeviceParameterMemoryLocation.Add("RISO_25_I_1_B", 179);
            DeviceParameterMemoryLocation.Add("RISO_25_I_2_A", 180);
            DeviceParameterMemoryLocation.Add("RISO_25_I_2_B", 180);
            DeviceParameterMemoryLocation.Add("RISO_25_I_3_A", 181);
            DeviceParameterMemoryLocation.Add("RISO_25_I_3_B", 181);
            DeviceParameterMemoryLocation.Add("RISO_25_I_4_A", 182);
            DeviceParameterMemoryLocation.Add("RISO_25_I_4_B", 182);
            DeviceParameterMemoryLocation.Add("RISO_25_I_5_A", 183);
            DeviceParameterMemoryLocation.Add("RISO_25_I_5_B", 183);
            DeviceParameterMemoryLocation.Add("RISO_25_I_6_A", 184);
            DeviceParameterMemoryLocation.Add("RISO_25_I_6_B", 184);
            DeviceParameterMemoryLocation.Add("RISO_25_UHV_0_A", 185);
            DeviceParameterMemoryLocation.Add("RISO_25_UHV_0_B", 185);
            DeviceParameterMemoryLocation.Add("RISO_25_UHV_1_A", 186);
            DeviceParameterMemoryLocation.Add("RISO_25_UHV_1_B", 186);
            DeviceParameterMemoryLocation.Add("RISO_25_UHV_2_A", 187);
            DeviceParameterMemoryLocation.Add("RISO_25_UHV_2_B", 187);
            DeviceParameterMemoryLocation.Add("RISO_25_UHV_3_A", 188);
            DeviceParameterMemoryLocation.Add("RISO_25_UHV_3_B", 188);
            DeviceParameterMemoryLocation.Add("RISO_25_UHV_4_A", 189);
            DeviceParameterMemoryLocation.Add("RISO_25_UHV_4_B", 189);
            DeviceParameterMemoryLocation.Add("RISO_25_PRE_AC_A", 190);
            DeviceParameterMemoryLocation.Add("RISO_25_PRE_AC_B", 190);
            DeviceParameterMemoryLocation.Add("RISO_25_PRE_DC_A", 191);
            DeviceParameterMemoryLocation.Add("RISO_25_PRE_DC_B", 191);
            DeviceParameterMemoryLocation.Add("FREE_25_0_A", 192);
            DeviceParameterMemoryLocation.Add("FREE_25_0_B", 192);
            DeviceParameterMemoryLocation.Add("FREE_25_1_A", 193);
            DeviceParameterMemoryLocation.Add("FREE_25_1_B", 193);
            DeviceParameterMemoryLocation.Add("RISO_25_R_CORRECTION_0_A", 194);
            DeviceParameterMemoryLocation.Add("RISO_25_R_CORRECTION_1_A", 195);
            DeviceParameterMemoryLocation.Add("RISO_25_R_CORRECTION_2_A", 196);
            DeviceParameterMemoryLocation.Add("RISO_25_R_CORRECTION_3_A", 197);
            DeviceParameterMemoryLocation.Add("RISO_25_R_CORRECTION_4_A", 198);
            DeviceParameterMemoryLocation.Add("RISO_25_R_CORRECTION_5_A", 199);
            DeviceParameterMemoryLocation.Add("RISO_25_R_CORRECTION_6_A", 200);
            DeviceParameterMemoryLocation.Add("RISO_25_R_CORRECTION_7_A", 201);
        }
        #endregion |  Class interface  |

        /// <summary>
        /// Sets up a two-wire insulation measurement at the given voltage. It writes function map
        /// ID 1017, the voltage as a double into PreVoltage and -1 into ReGeneratorVoltage. It then
        /// writes zeros into distance, current range and integration periods, and only after all of
        /// these the function code 4019. Nothing is read back here; GetMeasureRiso2Wires collects
        /// the result.
        /// </summary>
        public override void PrepareMeasureRiso2Wires(double voltage)
        {
            // All six writes run in one background procedure, so they go out in the order shown.
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                // This is the same map ID as the AutoISO setup, which differs in writing function
                // code 4020 instead of 4019 and in its extra settings.
                WriteRegister(MPI530Registers.FunctionRegisterMapID, 1017);
                WriteRegisterDouble(MPI530Registers.PreVoltage, voltage);
                WriteRegisterFloat(MPI530Registers.ReGeneratorVoltage, -1);
                WriteRegister(MPI530Registers.ReDistance, 0);
                WriteRegister(MPI530Registers.Riso2500CurrentRange, 0);
                WriteRegister(MPI530Registers.ReIntegrationPeriodsRe, 0);
                WriteRegister(MPI530Registers.FunctionCode, 4019);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Polls the running measurement and returns the average of the steadiest 20-reading
        /// window. Each pass waits 200 ms, reads the Re register into UisoDuringMeasure and appends
        /// a ReCurrentBit reading to valuesList. Windows are judged only once more than 20 readings
        /// exist, or after the minute is up. StopMeasurement runs before returning, and a
        /// ProgramErrorException is thrown when the device error flag is set.
        /// </summary>
        public override Riso2WiresContainer GetMeasureRiso2Wires()
        {
            Riso2WiresContainer result = new Riso2WiresContainer();


            // This start time drives the 60000 ms limit, which is checked twice: once to allow a
            // window check and once to force the exit.
            DateTime timeStart = DateTime.Now;

            // valuesList keeps every reading in order. res holds the best window found so far and
            // riso holds its spread ratio, which starts at double.MaxValue so the first window
            // checked always becomes the best.
            List<double> valuesList = new List<double>();
            // cut stays false, so the loop ends only through the break in the exit branch.
            bool cut = false;
            double riso = double.MaxValue;
            List<double> res = new List<double>();
            do
            {

                // This is reset on every pass. The only exit path overwrites it from the device
                // status register, so its final value always comes from the device.
                result.MeasureErrorOccured = true;

                // A 200 ms pause between polls. Since a window needs 21 readings, the first check
                // comes after at least 21 × 200 ms = 4.2 s of sleeping.
                Thread.Sleep(200);

                BackgroundProcedureController.Run(new BackgroundProcedure(() =>
                {
                    // Each pass overwrites this value, so the container keeps only the voltage
                    // read on the final pass.
                    result.UisoDuringMeasure = ReadRegisterDouble(MPI530Registers.Re);
                    return null;
                }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));


                // Uses a separate Run from the voltage read. The reading is appended rather than
                // replaced so that windows can slide over the full history.
                BackgroundProcedureController.Run(new BackgroundProcedure(() =>
                {
                    valuesList.Add(ReadRegisterDouble(MPI530Registers.ReCurrentBit));
                    return null;

                }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

                // A window is checked from the 21st reading on (Count > 20), or once a minute has
                // passed since timeStart.
                if (valuesList.Count > 20 || DateTime.Now > timeStart.AddMilliseconds(60000))
                {
                    // t is a copy of the last 20 readings. After sorting, t[0] is the minimum and
                    // t[19] the maximum.
                    var t = valuesList.GetRange(valuesList.Count - 20, 20);

                    t.Sort();

                    // The spread ratio is (max − min) / max, or 0 when all twenty values are
                    // equal. Example: min 990 and max 1000 give 10 / 1000 = 0.01, while min 999.5
                    // and max 1000 give 0.0005.
                    result.RisoErrorValue = t[19] == t[00] ? 0 : (t[19] - t[00]) / t[19];

                    // Only a window with a smaller ratio than any before replaces the best. res
                    // then takes its own unsorted copy of the same last 20 readings.
                    if (riso > result.RisoErrorValue)
                    {
                        riso = result.RisoErrorValue;
                        res = valuesList.GetRange(valuesList.Count - 20, 20);
                    }

                    // Stops when the best ratio is below 0.001 or the minute is up. With the
                    // example above, 0.0005 ends the loop, while 0.01 keeps polling for another
                    // 200 ms pass.
                    if (riso < 0.001 || DateTime.Now > timeStart.AddMilliseconds(60000))
                    {

                        // Averages the best window, not the latest one: for example, twenty
                        // readings summing to 20000 give 1000.
                        result.Riso2WireLNValue = 0;
                        foreach (var item in res)
                        {

                            result.Riso2WireLNValue += item;
                        }
                        result.Riso2WireLNValue /= res.Count;

                        // This stores the latest 20 readings, which can differ from the averaged
                        // window when an earlier window was steadier.
                        result.Riso2WireLNValues = valuesList.GetRange(valuesList.Count - 20, 20);


                        // Reads one register. The second byte of the returned array equal to 1
                        // marks a device-side measurement error, and any other value clears the
                        // flag.
                        var MeasureErrorStatus = ReadRegisters(MPI530Registers.ZlPeRNPeResistanceResultsTableHighFreq, 1);

                        result.MeasureErrorOccured = MeasureErrorStatus[1] == 1;


                        break;
                    }
                }
            } while (!cut);

            // The stop runs before the error check, so the measurement is ended whether or not the
            // exception follows.
            StopMeasurement();

            if (result.MeasureErrorOccured)
            {
                // Throws only after the stop; the readings gathered so far are not returned in
                // this case.
                throw new Telbetor.Devices.Communication.Exceptions.ProgramErrorException(Device, "Riso measure error occured");
            }
            return result;
        }

        /// <summary>
        /// Starts a preliminary two-wire step with map ID 1011, PreVoltage 5 written as a plain
        /// integer register, and function code 3. The background procedure then holds for 1 s
        /// before it returns.
        /// </summary>
        public override void PrepareMeasurePreRiso2Wires()
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                WriteRegister(MPI530Registers.FunctionRegisterMapID, 1011);
                WriteRegister(MPI530Registers.PreVoltage, 5);
                WriteRegister(MPI530Registers.FunctionCode, 3);
                // The pause follows the function code write, so the procedure returns no earlier
                // than 1 s after the step is started.
                Thread.Sleep(1000);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Stops the measurement first, then reads one ReCurrentBit register. It reports ready when
        /// the second byte of the result is non-zero. Only the IsReady flag is set; no measured
        /// value is read.
        /// </summary>
        public override PreRisoValuesContainer GetMeasurePreRiso2Wires()
        {
            PreRisoValuesContainer preRiso = new PreRisoValuesContainer();

            // This local is assigned inside the lambda. The IsReady line below relies on Run
            // having executed the procedure by the time it returns, otherwise the array is still
            // null.
            byte[] MeasureDoneStatusRegisters = null;

            StopMeasurement();

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                MeasureDoneStatusRegisters = ReadRegisters(MPI530Registers.ReCurrentBit, 1);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
            preRiso.IsReady = MeasureDoneStatusRegisters[1] != 0;
            return preRiso;
        }

        /// <summary>
        /// Configures and runs the AutoISO measurement from start to finish inside one background
        /// procedure. It writes map ID 1017, PreVoltage 2500 as a double and ReGeneratorVoltage -1.
        /// It writes zeros for measure time, calibrate value, current range and integration
        /// periods, and RpeOnly 2. Then it waits 3 s, writes function code 4020, waits 30 s, waits
        /// for the end of the operation and waits 2 s more. The fixed sleeps alone come to 35 s,
        /// all before GetMeasureRisoAutoISO reads any result.
        /// </summary>
        public override void PrepareMeasureRisoAutoISO()
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                //Config
                WriteRegister(MPI530Registers.FunctionRegisterMapID, 1017);
                WriteRegisterDouble(MPI530Registers.PreVoltage, 2500);
                WriteRegisterFloat(MPI530Registers.ReGeneratorVoltage, -1.0f);
                WriteRegister(MPI530Registers.Riso2500MeasureTime, 0);
                WriteRegister(MPI530Registers.Riso2500AutoIsoCalibrateValue, 0);
                WriteRegisterDouble(MPI530Registers.Riso2500CurrentRange, 0);
                WriteRegister(MPI530Registers.ReIntegrationPeriodsRe, 0);
                WriteRegister(MPI530Registers.RpeOnly, 2);
                // This 3 s pause separates the last setting from the function code write.
                Thread.Sleep(3000);
                WriteRegister(MPI530Registers.FunctionCode, 4020);
                // A fixed 30 s wait comes before WaitingForEndOfOperation begins its own wait, and
                // 2 s more follow before the procedure returns.
                Thread.Sleep(30000);
                WaitingForEndOfOperation();
                Thread.Sleep(2000);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Checks two status registers and then reads ten results in one background procedure. It
        /// throws when the done byte is 0 (incomplete measurement) or when the error register's
        /// second byte is non-zero. Here any non-zero value counts as an error, while
        /// GetMeasureRiso2Wires treats only 1 as one.
        /// </summary>
        public override RisoAutoISOContainer GetMeasureRisoAutoISO()
        {
            RisoAutoISOContainer result = new RisoAutoISOContainer();

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                byte[] registers;

                // The second byte of this one-register read is the done flag; 0 means the
                // measurement has not completed.
                registers = ReadRegisters(MPI530Registers.Riso2500MeasureDone, 1);
                if (registers[1] == 0) throw new Exception("[" + Device.Name + "]" + Resources.M_Measure + Resources.M_IncompleteMeasure);

                // This is the same error register that GetMeasureRiso2Wires reads. It is checked
                // only after the done flag has passed.
                registers = ReadRegisters(MPI530Registers.ZlPeRNPeResistanceResultsTableHighFreq, 1);
                if (registers[1] != 0) throw new Exception("[" + Device.Name + "]" + Resources.M_Measure + Resources.E_ErrorDuringMeasure);

                // Each result comes from a register named for other functions, so the meaning lies
                // in the pairing of result and register, not in the names. Keep each line's
                // register as written. The order is NPE, L1PE, L1N, L2N, L3N, L1L2, L1L3, L2L3,
                // L2PE, L3PE.
                result.RisoAutoISONPE = ReadRegisterDouble(MPI530Registers.ReCurrentBit);
                result.RisoAutoISOL1PE = ReadRegisterDouble(MPI530Registers.PreUNPEAC_V);
                result.RisoAutoISOL1N = ReadRegisterDouble(MPI530Registers.ReCurrent);
                result.RisoAutoISOL2N = ReadRegisterDouble(MPI530Registers.ReRh);
                result.RisoAutoISOL3N = ReadRegisterDouble(MPI530Registers.RhVoltageBit);
                result.RisoAutoISOL1L2 = ReadRegisterDouble(MPI530Registers.PreULPEAC_Bit);
                result.RisoAutoISOL1L3 = ReadRegisterDouble(MPI530Registers.PreUNPEDC_Bit);
                result.RisoAutoISOL2L3 = ReadRegisterDouble(MPI530Registers.PreUNPEAC_Bit);
                result.RisoAutoISOL2PE = ReadRegisterDouble(MPI530Registers.IReversed_Bit);
                result.RisoAutoISOL3PE = ReadRegisterDouble(MPI530Registers.VoltageThumbbit);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            // The ten fields were set inside the procedure above; nothing further is computed
            // here.
            return result;
        }
    }

}
