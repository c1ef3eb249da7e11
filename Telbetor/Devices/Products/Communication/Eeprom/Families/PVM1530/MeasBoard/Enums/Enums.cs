using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.MeasBoard.Enums
{
    /// <summary>
    /// The values start at 1, so 0 names no test.
    /// </summary>
    public enum AdjustmentFactoryTests
    {
        IU_PRELOAD = 1,
        IU_ISC,
        LOAD
    }

    /// <summary>
    /// The values are in amperes. 0x28 is 40.
    /// </summary>
    public enum ClampRanges
    {
        I_CLAMP_RANGE_40A = 0x28,
        I_CLAMP_RANGE_400A = 400
    }

    /// <summary>
    /// Each value is a byte offset of a 4-byte coefficient, with A then B. There are 84 entries, so
    /// R_U_RISO_SERIES_B is at 332.
    /// </summary>
    public enum Coefficients
    {
        /// <summary>
        /// The DCP_PE pair comes before the DCM_PE pair here, but Ranges orders them the other way.
        /// A range number therefore cannot be turned into an offset by arithmetic.
        /// </summary>
        U_INPUT_DCP_DCM_0_A,
        U_INPUT_DCP_DCM_0_B = U_INPUT_DCP_DCM_0_A + 4,
        U_INPUT_DCP_DCM_1_A = U_INPUT_DCP_DCM_0_B + 4,
        U_INPUT_DCP_DCM_1_B = U_INPUT_DCP_DCM_1_A + 4,
        U_INPUT_DCP_PE_0_A = U_INPUT_DCP_DCM_1_B + 4,
        U_INPUT_DCP_PE_0_B = U_INPUT_DCP_PE_0_A + 4,
        U_INPUT_DCP_PE_1_A = U_INPUT_DCP_PE_0_B + 4,
        U_INPUT_DCP_PE_1_B = U_INPUT_DCP_PE_1_A + 4,
        U_INPUT_DCM_PE_0_A = U_INPUT_DCP_PE_1_B + 4,
        U_INPUT_DCM_PE_0_B = U_INPUT_DCM_PE_0_A + 4,
        U_INPUT_DCM_PE_1_A = U_INPUT_DCM_PE_0_B + 4,
        U_INPUT_DCM_PE_1_B = U_INPUT_DCM_PE_1_A + 4,
        U_INPUT_RCONT_PE_0_A = U_INPUT_DCM_PE_1_B + 4,
        U_INPUT_RCONT_PE_0_B = U_INPUT_RCONT_PE_0_A + 4,
        U_INPUT_RCONT_PE_1_A = U_INPUT_RCONT_PE_0_B + 4,
        U_INPUT_RCONT_PE_1_B = U_INPUT_RCONT_PE_1_A + 4,
        U_INPUT_RCONT_PE_2_A = U_INPUT_RCONT_PE_1_B + 4,
        U_INPUT_RCONT_PE_2_B = U_INPUT_RCONT_PE_2_A + 4,
        U_INPUT_RCONT_PE_3_A = U_INPUT_RCONT_PE_2_B + 4,
        U_INPUT_RCONT_PE_3_B = U_INPUT_RCONT_PE_3_A + 4,
        U_INPUT_RCONT_PE_4_A = U_INPUT_RCONT_PE_3_B + 4,
        U_INPUT_RCONT_PE_4_B = U_INPUT_RCONT_PE_4_A + 4,
        U_INPUT_RCONT_PE_5_A = U_INPUT_RCONT_PE_4_B + 4,
        U_INPUT_RCONT_PE_5_B = U_INPUT_RCONT_PE_5_A + 4,
        U_RCONT_0_A = U_INPUT_RCONT_PE_5_B + 4,
        U_RCONT_0_B = U_RCONT_0_A + 4,
        U_PV_0_A = U_RCONT_0_B + 4,
        U_PV_0_B = U_PV_0_A + 4,
        U_RISO_DCP_0_A = U_PV_0_B + 4,
        U_RISO_DCP_0_B = U_RISO_DCP_0_A + 4,
        U_RISO_DCP_1_A = U_RISO_DCP_0_B + 4,
        U_RISO_DCP_1_B = U_RISO_DCP_1_A + 4,
        U_RISO_DCM_0_A = U_RISO_DCP_1_B + 4,
        U_RISO_DCM_0_B = U_RISO_DCM_0_A + 4,
        U_RISO_DCM_1_A = U_RISO_DCM_0_B + 4,
        U_RISO_DCM_1_B = U_RISO_DCM_1_A + 4,
        U_RISO_PE_0_A = U_RISO_DCM_1_B + 4,
        U_RISO_PE_0_B = U_RISO_PE_0_A + 4,
        U_RISO_PE_1_A = U_RISO_PE_0_B + 4,
        U_RISO_PE_1_B = U_RISO_PE_1_A + 4,
        I_RISO_0_A = U_RISO_PE_1_B + 4,
        I_RISO_0_B = I_RISO_0_A + 4,
        I_RISO_1_A = I_RISO_0_B + 4,
        I_RISO_1_B = I_RISO_1_A + 4,
        I_RISO_2_A = I_RISO_1_B + 4,
        I_RISO_2_B = I_RISO_2_A + 4,
        I_RISO_3_A = I_RISO_2_B + 4,
        I_RISO_3_B = I_RISO_3_A + 4,
        I_RCONT_0_A = I_RISO_3_B + 4,
        I_RCONT_0_B = I_RCONT_0_A + 4,
        I_RCONT_1_A = I_RCONT_0_B + 4,
        I_RCONT_1_B = I_RCONT_1_A + 4,
        I_RCONT_2_A = I_RCONT_1_B + 4,
        I_RCONT_2_B = I_RCONT_2_A + 4,
        I_RCONT_3_A = I_RCONT_2_B + 4,
        I_RCONT_3_B = I_RCONT_3_A + 4,
        I_PV_0_A = I_RCONT_3_B + 4,
        I_PV_0_B = I_PV_0_A + 4,
        I_PV_1_A = I_PV_0_B + 4,
        I_PV_1_B = I_PV_1_A + 4,
        /// <summary>
        /// The reserved slots keep the offsets of the DAC entries after them. Removing these slots
        /// would move those entries.
        /// </summary>
        RESERVED_0_A = I_PV_1_B + 4,
        RESERVED_0_B = RESERVED_0_A + 4,
        RESERVED_1_A = RESERVED_0_B + 4,
        RESERVED_1_B = RESERVED_1_A + 4,
        DAC_I_RISO_0_A = RESERVED_1_B + 4,
        DAC_I_RISO_0_B = DAC_I_RISO_0_A + 4,
        DAC_U_RISO_DCP_0_A = DAC_I_RISO_0_B + 4,
        DAC_U_RISO_DCP_0_B = DAC_U_RISO_DCP_0_A + 4,
        DAC_U_RISO_DCP_1_A = DAC_U_RISO_DCP_0_B + 4,
        DAC_U_RISO_DCP_1_B = DAC_U_RISO_DCP_1_A + 4,
        DAC_U_RISO_DCM_0_A = DAC_U_RISO_DCP_1_B + 4,
        DAC_U_RISO_DCM_0_B = DAC_U_RISO_DCM_0_A + 4,
        DAC_U_RISO_DCM_1_A = DAC_U_RISO_DCM_0_B + 4,
        DAC_U_RISO_DCM_1_B = DAC_U_RISO_DCM_1_A + 4,
        DAC_U_RISO_PE_0_A = DAC_U_RISO_DCM_1_B + 4,
        DAC_U_RISO_PE_0_B = DAC_U_RISO_PE_0_A + 4,
        DAC_U_RISO_PE_1_A = DAC_U_RISO_PE_0_B + 4,
        DAC_U_RISO_PE_1_B = DAC_U_RISO_PE_1_A + 4,
        R_RCONT_PLUS_A = DAC_U_RISO_PE_1_B + 4,
        R_RCONT_PLUS_B = R_RCONT_PLUS_A + 4,
        R_RCONT_MINUS_A = R_RCONT_PLUS_B + 4,
        R_RCONT_MINUS_B = R_RCONT_MINUS_A + 4,
        R_U_RISO_SERIES_A = R_RCONT_MINUS_B + 4,
        R_U_RISO_SERIES_B = R_U_RISO_SERIES_A + 4
    }

    /// <summary>
    /// This enum has bit values but no [Flags] attribute. Combined values still work, but ToString
    /// prints them as numbers.
    /// </summary>
    public enum EmcFlags1
    {
        None = 0x00,
        /// <summary>
        /// bit 0: K14 is initially switched off to enable EMC-Dip- Fail
        /// </summary>
        IS_K14 = 0x01,
        /// <summary>
        /// bit 1: K15 is initially switched off to enable EMC-Dip- Fail
        /// </summary>
        IS_K15 = 0x02,
        /// <summary>
        /// bit 2: K16 is initially switched off to enable EMC-Dip- Fail
        /// </summary>
        IS_K16 = 0x04,
        /// <summary>
        /// bit 3: the low-pass filter is initially switched OFF to enable EMC-Burst- Fail
        /// </summary>
        IS_I_NOISE = 0x08,
        /// <summary>
        /// bit 4: negative transformer supply is off to prevent pass current at 130V-50Hz
        /// </summary>
        IS_U_NEG = 0x10,
        /// <summary>
        /// bit 5: initial state of input IO_IN0
        /// </summary>
        IS_IO_IN0 = 0x20,
        /// <summary>
        /// bit 6: initial state of input IO_IN1
        /// </summary>
        IS_IO_IN1 = 0x40,
        /// <summary>
        /// bit 7: initial state of input IO_IN2
        /// </summary>
        IS_IO_IN2 = 0x80
    }

    /// <summary>
    /// Members are single bits, so a setup can enable several triggers at once. The type is byte so
    /// it fits the triggerSetup parameter.
    /// </summary>
    [Flags]
    public enum IUGeneratorTriggerSetup : byte
    {
        IU_TEST_TRIGGER = 1,
        PRELOAD_ON_TRIGGER = 2,
        ISC_ON_TRIGGER = 4,
        IU_BUCK_RELAY_REFRESH = 8
    }

    /// <summary>
    /// Voltage ranges use 0 to 19 and current ranges start at 64, matching the bands in
    /// RangesMinMax.
    /// </summary>
    public enum Ranges
    {
        RANGE_U_INPUT_DCP_DCM_0 = 0,
        RANGE_U_INPUT_DCP_DCM_1 = 1,
        RANGE_U_INPUT_DCM_PE_0 = 2,
        RANGE_U_INPUT_DCM_PE_1 = 3,
        RANGE_U_INPUT_DCP_PE_0 = 4,
        RANGE_U_INPUT_DCP_PE_1 = 5,
        RANGE_U_INPUT_RCONT_PE_0 = 6,
        RANGE_U_INPUT_RCONT_PE_1 = 7,
        RANGE_U_INPUT_RCONT_PE_2 = 8,
        RANGE_U_INPUT_RCONT_PE_3 = 9,
        /// <summary>
        /// RANGE_U_INPUT_DCM_PE comes before DCP_PE here, which is the reverse of the Coefficients
        /// order.
        /// </summary>
        RANGE_U_INPUT_RCONT_PE_4 = 10,
        RANGE_U_INPUT_RCONT_PE_5 = 11,
        RANGE_U_RCONT_0 = 12,
        RANGE_U_PV_0 = 13,
        RANGE_U_RISO_DCP_0 = 14,
        RANGE_U_RISO_DCP_1 = 15,
        RANGE_U_RISO_DCM_0 = 16,
        RANGE_U_RISO_DCM_1 = 17,
        RANGE_U_RISO_PE_0 = 18,
        RANGE_U_RISO_PE_1 = 19,


        /// <summary>
        /// The current ranges drop the RANGE_ prefix that the voltage ranges use.
        /// </summary>
        I_RCONT_0 = 64,
        I_RCONT_1 = 65,
        I_RCONT_2 = 66,
        I_RCONT_3 = 67,
        I_RISO_0 = 68,
        I_RISO_1 = 69,
        I_RISO_2 = 70,
        I_RISO_3 = 71,
        I_PV_0 = 72,
        I_PV_1 = 73,
        I_CLAMP_0 = 74
    }
    
    /// <summary>
    /// Voltage ranges use 0 to 63 and current ranges 64 to 127. IMin gets 64 implicitly from UMax
    /// plus one, so moving UMax also moves IMin.
    /// </summary>
    public enum RangesMinMax
    {
        UMax = 63,
        IMin,
        IMax = 127,
        UMin = 0,
    }

    /// <summary>
    /// Values are declaration positions from 0, not K numbers. For example, K3 is 0 and K100 is 34.
    /// </summary>
    public enum RelayId
    {
        K3,
        K5,
        K6,
        K7,
        K8,
        K9,
        K10,
        K11,
        K12,
        K13,
        K14,
        K15,
        K16,
        K17,
        K18,
        K19,
        K20,
        K21,
        K22,
        K23,
        K24,
        K27,
        K28,
        K30,
        K31,
        K32,
        K33,
        K34,
        K35,
        K36,
        K37,
        K38,
        K39,
        K40,
        K100
    }

    /// <summary>
    /// Each value is the test voltage in volts. 0x64 is 100.
    /// </summary>
    public enum RisoVoltage
    {
        RISO_100V = 0x64,
        RISO_250V = 250,
        RISO_500V = 500,
        RISO_1000V = 1000,
        RISO_1450V = 1450,
        RISO_1500V = 1500
    }


    /// <summary>
    /// The existing comments give the value a state holds and the pins it maps to. Each name's
    /// number is fixed explicitly.
    /// </summary>
    public enum StateId
    {
        /// <summary>
        /// uint8_t MCU_PIN/STATE_BUZZ Уровень сигнала на ногах микропроцессора PD1..PD2
        /// </summary>
        BUZZ = 0,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_U_INPUT_MUX_A Уровень сигнала на ногах микропроцессора PD3..PD5
        /// </summary>
        U_INPUT_MUX_A = 1,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_U_INPUT_MUX_B Уровень сигнала на ногах микропроцессора PD3..PD5
        /// </summary>
        U_INPUT_MUX_B = 2,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_U_INPUT_MUX_C Уровень сигнала на ногах микропроцессора PD3..PD5
        /// </summary>
        U_INPUT_MUX_C = 3,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_U_ISO_MUX_DC Уровень сигнала на ногах микропроцессора PD6..PD7
        /// </summary>
        U_ISO_MUX_DC = 4,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_U_ISO_MUX_PE Уровень сигнала на ногах микропроцессора PD6..PD7
        /// </summary>
        U_ISO_MUX_PE = 5,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_U_ISO_MUX_R2 Уровень сигнала на ногах микропроцессора PD6..PD7
        /// </summary>
        U_ISO_MUX_R2 = 6,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_RISO_EN Уровень сигнала на ногах микропроцессора PB0..PB1
        /// </summary>
        RISO_EN = 7,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_HV_EN Уровень сигнала на ногах микропроцессора PB0..PB1
        /// </summary>
        HV_EN = 8,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_IS_I_NOISE Уровень сигнала на ногах микропроцессора PB2
        /// </summary>
        IS_I_NOISE = 9,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_IS_U_NEG Уровень сигнала на ногах микропроцессора PE4
        /// </summary>
        IS_U_NEG = 10,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_I_ISO_FILTER_ON Уровень сигнала на ногах микропроцессора PE6
        /// </summary>
        I_ISO_FILTER_ON = 11,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_I_ISO_RNG_A Уровень сигнала на ногах микропроцессора PE5
        /// </summary>
        I_ISO_RNG_A = 12,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_I_ISO_RNG_B Уровень сигнала на ногах микропроцессора PE7
        /// </summary>
        I_ISO_RNG_B = 13,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_U_ADC_MUX_A Уровень сигнала на ногах микропроцессора PA0..PA1
        /// </summary>
        U_ADC_MUX_A = 14,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_U_ADC_MUX_B Уровень сигнала на ногах микропроцессора PA0..PA1
        /// </summary>
        U_ADC_MUX_B = 15,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_I_ADC_MUX_A Уровень сигнала на ногах микропроцессора PA2..PA3
        /// </summary>
        I_ADC_MUX_A = 16,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_I_ADC_MUX_B Уровень сигнала на ногах микропроцессора PA2..PA3
        /// </summary>
        I_ADC_MUX_B = 17,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_LED_R Уровень сигнала на ногах микропроцессора PC2..PC4
        /// </summary>
        LED_R = 18,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_LED_G Уровень сигнала на ногах микропроцессора PC2..PC4
        /// </summary>
        LED_G = 19,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_LED_B Уровень сигнала на ногах микропроцессора PC2..PC4
        /// </summary>
        LED_B = 20,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_MAIN_KEY_IU_ON Уровень сигнала на ногах микропроцессора PC5
        /// </summary>
        MAIN_KEY_IU_ON = 21,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_FUSE_BURN_TIME_RNG_A Уровень сигнала на ногах микропроцессора PC6
        /// </summary>
        FUSE_BURN_TIME_RNG_A = 22,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_IU_BUCK_RELAY_REFRESH Уровень сигнала на ногах микропроцессора PC7
        /// </summary>
        IU_BUCK_RELAY_REFRESH = 23,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_FAN1_EN Уровень сигнала на ногах микропроцессора PF0
        /// </summary>
        FAN1_EN = 24,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_FAN_FAST Уровень сигнала на ногах микропроцессора PF1
        /// </summary>
        FAN_FAST = 25,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_IU_TEST_TRIG Уровень сигнала на ногах микропроцессора PF2
        /// </summary>
        IU_TEST_TRIG = 26,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_PRELOAD_ON_TRIG Уровень сигнала на ногах микропроцессора PF3
        /// </summary>
        PRELOAD_ON_TRIG = 27,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_ISC_ON_TRIG Уровень сигнала на ногах микропроцессора PF4
        /// </summary>
        ISC_ON_TRIG = 28,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_IU_IOVL_RST Уровень сигнала на ногах микропроцессора PG0
        /// </summary>
        IU_IOVL_RST = 29,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_IS_IU_IOVL_CONV Уровень сигнала на ногах микропроцессора PG1
        /// </summary>
        IS_IU_IOVL_CONV = 30,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_IS_TIME_PROTECT Уровень сигнала на ногах микропроцессора PG2
        /// </summary>
        IS_TIME_PROTECT = 31,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_IS_K14_NC_CONT Уровень сигнала на ногах микропроцессора PG3
        /// </summary>
        IS_K14_NC_CONT = 32,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_IS_K15_NC_CONT Уровень сигнала на ногах микропроцессора PG4
        /// </summary>
        IS_K15_NC_CONT = 33,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_IS_K16_NC_CONT Уровень сигнала на ногах микропроцессора PG5
        /// </summary>
        IS_K16_NC_CONT = 34,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_I_PV_RNG_A Уровень сигнала на ногах микропроцессора PC0..PC1
        /// </summary>
        I_PV_RNG_A = 35,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_U_INPUT_RNG_A Уровень сигнала на ногах микропроцессора PD0 и PC2..PC3
        /// </summary>
        U_INPUT_RNG_A = 36,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_U_INPUT_RNG_B Уровень сигнала на ногах микропроцессора PD0 и PC2..PC3
        /// </summary>
        U_INPUT_RNG_B = 37,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_U_INPUT_RNG_C Уровень сигнала на ногах микропроцессора PD0 и PC2..PC3
        /// </summary>
        U_INPUT_RNG_C = 38,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_IU_TIMEPROTECT_RST Уровень сигнала на ногах микропроцессора PE0
        /// </summary>
        IU_TIMEPROTECT_RST = 39,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_I_ISO_3BUCK_ON Уровень сигнала на ногах микропроцессора PE2
        /// </summary>
        I_ISO_3BUCK_ON = 40,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_TEMP_MUX_A Уровень сигнала на ногах микропроцессора PA4..PA6
        /// </summary>
        TEMP_MUX_A = 41,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_TEMP_MUX_B Уровень сигнала на ногах микропроцессора PA4..PA6
        /// </summary>
        TEMP_MUX_B = 42,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_TEMP_MUX_C Уровень сигнала на ногах микропроцессора PA4..PA6
        /// </summary>
        TEMP_MUX_C = 43,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_FAN2_EN Уровень сигнала на ногах микропроцессора PI3
        /// </summary>
        FAN2_EN = 44,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_RCONT_SOURCE_ON Включение потребления тока в режиме измерения низкоомных сопротивлений
        /// </summary>
        RCONT_SOURCE_ON = 45,
        /// <summary>
        /// uint8_t MCU_PIN/STATE_IS_FUSE_BURN Уровень сигнала компаратора тока предохранителя в режиме отжига
        /// </summary>
        IS_FUSE_BURN = 46
    }
}
