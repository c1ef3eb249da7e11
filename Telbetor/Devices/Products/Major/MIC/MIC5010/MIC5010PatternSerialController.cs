/*
 * Provides the common serial controller base for the MIC5010-family devices. Its constructor fills
 * DeviceParameterMemoryLocation with named calibration parameters and their device memory
 * addresses. This gives every derived controller the same name-to-address table. Derived
 * controllers differ only in the communication and frame builder types they pass in.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC5010;

namespace Telbetor.Devices.Products.Major.MIC.MIC5010;

/// <summary>
/// Both type arguments need parameterless constructors because of the new() constraints.
/// </summary>
public abstract class MIC5010PatternSerialController<TSerialPortCommuniacion, TFrameBuilder>
    : MIC5010SerialController<TSerialPortCommuniacion, TFrameBuilder>
    where TSerialPortCommuniacion : MIC5010SerialPortCommunication<TFrameBuilder>, new()
    where TFrameBuilder : MIC5010FrameBuilder, new()
{
    /// <summary>
    /// Under C# rules the base constructor runs before this body, so these entries are added after
    /// anything the base class adds.
    /// </summary>
    public MIC5010PatternSerialController()
    {
        // The U_RISO pairs are spaced 4 bytes apart: index n has A at 0x1000 + 8n and B at 4 bytes
        // past A. For example, n = 2 gives A at 0x1010 and B at 0x1014.
        DeviceParameterMemoryLocation.Add(
            "U_RISO_0_A", 0x1000 // 4096
        );
        DeviceParameterMemoryLocation.Add(
            "U_RISO_0_B", 0x1004 // 4100
        );
        DeviceParameterMemoryLocation.Add(
            "U_RISO_1_A", 0x1008 // 4104
        );
        DeviceParameterMemoryLocation.Add(
            "U_RISO_1_B", 0x100C // 4108
        );
        DeviceParameterMemoryLocation.Add(
            "U_RISO_2_A", 0x1010 // 4112
        );
        DeviceParameterMemoryLocation.Add(
            "U_RISO_2_B", 0x1014 // 4116
        );
        DeviceParameterMemoryLocation.Add(
            "U_RISO_3_A", 0x1018 // 4120
        );
        DeviceParameterMemoryLocation.Add(
            "U_RISO_3_B", 0x101C // 4124
        );
        // The Rcont_Minus group continues the layout: index k has A at 0x1020 + 8(k-1), so k = 3
        // gives 0x1030. The Plus group starts at 0x1038 with the same stride.
        DeviceParameterMemoryLocation.Add(
            "U_Rcont_Minus_1_A", 0x1020 // 4128
        );
        DeviceParameterMemoryLocation.Add(
            "U_Rcont_Minus_1_B", 0x1024 // 4132
        );
        DeviceParameterMemoryLocation.Add(
            "U_Rcont_Minus_2_A", 0x1028 // 4136
        );
        DeviceParameterMemoryLocation.Add(
            "U_Rcont_Minus_2_B", 0x102C // 4140
        );
        DeviceParameterMemoryLocation.Add(
            "U_Rcont_Minus_3_A", 0x1030 // 4144
        );
        DeviceParameterMemoryLocation.Add(
            "U_Rcont_Minus_3_B", 0x1034 // 4148
        );
        DeviceParameterMemoryLocation.Add(
            "U_Rcont_Plus_1_A", 0x1038 // 4152
        );
        DeviceParameterMemoryLocation.Add(
            "U_Rcont_Plus_1_B", 0x103C // 4156
        );
        DeviceParameterMemoryLocation.Add(
            "U_Rcont_Plus_2_A", 0x1040 // 4160
        );
        DeviceParameterMemoryLocation.Add(
            "U_Rcont_Plus_2_B", 0x1044 // 4164
        );
        DeviceParameterMemoryLocation.Add(
            "U_Rcont_Plus_3_A", 0x1048 // 4168
        );
        DeviceParameterMemoryLocation.Add(
            "U_Rcont_Plus_3_B", 0x104C // 4172
        );

        // The 6mA names use the same addresses as I_ADS_Riso_0_A and I_ADS_Riso_0_B (0x1050 and
        // 0x1054), so both name pairs point to the same location.
        DeviceParameterMemoryLocation.Add(
            "I_ADS_Riso_6mA_0_A", 0x1050 // 4176
        );
        DeviceParameterMemoryLocation.Add(
            "I_ADS_Riso_6mA_0_B", 0x1054 // 4180
        );
        DeviceParameterMemoryLocation.Add(
            "I_ADS_Riso_0_A", 0x1050 // 4176
        );
        DeviceParameterMemoryLocation.Add(
            "I_ADS_Riso_0_B", 0x1054 // 4180
        );
        // I_ADS_Riso index n has A at 0x1050 + 8n, so n = 4 gives 0x1070. Rcont_0 follows at
        // 0x1078.
        DeviceParameterMemoryLocation.Add(
            "I_ADS_Riso_1_A", 0x1058 // 4184
        );
        DeviceParameterMemoryLocation.Add(
            "I_ADS_Riso_1_B", 0x105C // 4188
        );
        DeviceParameterMemoryLocation.Add(
            "I_ADS_Riso_2_A", 0x1060 // 4192
        );
        DeviceParameterMemoryLocation.Add(
            "I_ADS_Riso_2_B", 0x1064 // 4196
        );
        DeviceParameterMemoryLocation.Add(
            "I_ADS_Riso_3_A", 0x1068 // 4200
        );
        DeviceParameterMemoryLocation.Add(
            "I_ADS_Riso_3_B", 0x106C // 4204
        );
        DeviceParameterMemoryLocation.Add(
            "I_ADS_Riso_4_A", 0x1070 // 4208
        );
        DeviceParameterMemoryLocation.Add(
            "I_ADS_Riso_4_B", 0x1074 // 4212
        );
        DeviceParameterMemoryLocation.Add(
            "I_ADS_Rcont_0_A", 0x1078 // 4216
        );
        DeviceParameterMemoryLocation.Add(
            "I_ADS_Rcont_0_B", 0x107C // 4220
        );

        // The I_uP block repeats the I_ADS layout 0x30 bytes higher: 0x1050 + 0x30 = 0x1080. Here
        // too the 6mA and index-0 names share an address.
        DeviceParameterMemoryLocation.Add(
            "I_uP_Riso_6mA_0_A", 0x1080 // 4224
        );
        DeviceParameterMemoryLocation.Add(
            "I_uP_Riso_6mA_0_B", 0x1084 // 4228
        );
        DeviceParameterMemoryLocation.Add(
            "I_uP_Riso_0_A", 0x1080 // 4224
        );
        DeviceParameterMemoryLocation.Add(
            "I_uP_Riso_0_B", 0x1084 // 4228
        );
        DeviceParameterMemoryLocation.Add(
            "I_uP_Riso_1_A", 0x1088 // 4232
        );
        DeviceParameterMemoryLocation.Add(
            "I_uP_Riso_1_B", 0x108C // 4236
        );
        DeviceParameterMemoryLocation.Add(
            "I_uP_Riso_2_A", 0x1090 // 4240
        );
        DeviceParameterMemoryLocation.Add(
            "I_uP_Riso_2_B", 0x1094 // 4244
        );
        DeviceParameterMemoryLocation.Add(
            "I_uP_Riso_3_A", 0x1098 // 4248
        );
        DeviceParameterMemoryLocation.Add(
            "I_uP_Riso_3_B", 0x109C // 4252
        );
        DeviceParameterMemoryLocation.Add(
            "I_uP_Riso_4_A", 0x10A0 // 4256
        );
        DeviceParameterMemoryLocation.Add(
            "I_uP_Riso_4_B", 0x10A4 // 4260
        );
        DeviceParameterMemoryLocation.Add(
            "I_uP_Rcont_0_A", 0x10A8 // 4264
        );
        DeviceParameterMemoryLocation.Add(
            "I_uP_Rcont_0_B", 0x10AC // 4268
        );
        DeviceParameterMemoryLocation.Add(
            "R_ZERO_PLUS", 0x10B0 // 4272
        );
        DeviceParameterMemoryLocation.Add(
            "R_DIS", 0x10B4 // 4276
        );
        // DAC index n has A at 0x10B8 + 8n, so n = 2 gives 0x10C8 and B at 0x10CC.
        DeviceParameterMemoryLocation.Add(
            "DAC_0_A", 0x10B8 // 4280
        );
        DeviceParameterMemoryLocation.Add(
            "DAC_0_B", 0x10BC // 4284
        );
        DeviceParameterMemoryLocation.Add(
            "DAC_1_A", 0x10C0 // 4288
        );
        DeviceParameterMemoryLocation.Add(
            "DAC_1_B", 0x10C4 // 4292
        );
        DeviceParameterMemoryLocation.Add(
            "DAC_2_A", 0x10C8 // 4296
        );
        DeviceParameterMemoryLocation.Add(
            "DAC_2_B", 0x10CC // 4300
        );
        // LASTCALIBRATION does not follow the 4-byte run: it sits at 0x10D6, not 0x10D0.
        DeviceParameterMemoryLocation.Add(
            "LASTCALIBRATION", 0x10D6 // 4310
        );
        DeviceParameterMemoryLocation.Add(
            "R_ZERO_MINUS", 0x10E0 // 4320
        );
        // The current limits are 2 bytes apart (0x10E4, 0x10E6, 0x10E8), not 4.
        DeviceParameterMemoryLocation.Add(
            "CURRENT_LIMIT_1_MA", 0x10E4 // 4324
        );
        DeviceParameterMemoryLocation.Add(
            "CURRENT_LIMIT_3_MA", 0x10E6 // 4326
        );
        DeviceParameterMemoryLocation.Add(
            "CURRENT_LIMIT_5_MA", 0x10E8 // 4328
        );
    }
}
