/*
 * Register addresses for the device and its MPI540-named variants. Coefficients and identity sit
 * at 0 to 15, status at 102 to 111 and battery at 1100 to 1113. Each measurement function reuses
 * one shared window, with settings from PreVoltage (4000) and results from 4100. Because the
 * groups overlap, many names share one number, and converting a number back to a name can give any
 * of them, so address a register through the member meant for the active function. Some members
 * are defined relative to others, so moving a base member shifts every member chained after it.
 */
using System;
using System.Linq;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530
{
    public enum MPI530Registers : int
    {
        /// <summary>
        /// The coefficients step by 2, leaving two addresses for each before CoefficientID at 6.
        /// </summary>
        Coefficient_A = 0,
        Coefficient_B = 2,
        Coefficient_C = 4,
        CoefficientID = 6,
        FunctionCode = 7,
        FunctionRegisterMapID = 8,
        UsartPacketDelay = 9,
        CoeficientCalibrationFlag = 10,
        SerialNumber = 12,

        /// <summary>
        /// SerialNumber + 3 gives 15.
        /// </summary>
        MPI540AllCoefsCalibrated = SerialNumber + 3,

        ErrorNumber = 102,
        EventID = 104,
        KnobPosition = 106,
        ControlAccessoryID = 107,
        Progress = 109,
        MeterTag = 111,

        /// <summary>
        /// BatteryVoltageRaw, BatteryVoltageBit and MPI540BatteryVoltage all resolve to 1100.
        /// </summary>
        BatteryVoltageRaw = 1100,

        // measurement settings
        PreVoltage = 4000,
        /// <summary>
        /// VoltageRange, ClampsRange, ReRangeVoltage, MeasureMode, RxAutoZero, RForwardAutoZero,
        /// RisoVoltage, RisoMode, RCDNominalCurrentRange, PreRangeLN and Riso2500Voltage all equal
        /// 4000 through PreVoltage, so changing PreVoltage moves every one of them.
        /// </summary>
        VoltageRange = PreVoltage,

        ClampsRange = PreVoltage,
        /// <summary>
        /// MainFrequency and MainsType are both 4002.
        /// </summary>
        MainFrequency = 4002,
        Stage = 4004,
        ClampsType = 4005,
        AdditionalIntegrationPeriod = 4006,

        // RE
        ReRangeVoltage = PreVoltage,
        /// <summary>
        /// 4004 is also Stage, RxMode, RReversedAutoZero, RisoDACValue, WireLength,
        /// RCDNominalCurrentRMS, PreRangeLPe and Riso2500K20.
        /// </summary>
        ReRangeCurrent = 4004,
        /// <summary>
        /// The Re settings step by 4 from 4000 to 4020, then by 1 from 4024 to 4032.
        /// </summary>
        ReGeneratorFrequency = 4008,
        ReGeneratorVoltage = 4012,
        ReCurrentModifier = 4016, // TIX
        ReDistance = 4020, // RX
        ReIntegrationPeriodsRe = 4024,
        ReIntegrationPeriodsRsRh = 4025,
        ReIntegrationVoltageGain = 4026,
        ReIntegrationCurrentGain = 4027,
        ReMeasureCountMinRe = 4028,
        ReElectrodeMeasureMode = 4029,
        ReGeneratorActivity = 4030, // 0 - off, 1 - on
        ReAutoZeroActivity = 4031, // 0 - off, 1 - on
        ReAbsoluteValue = 4032, // 0 - off, 1 - on

        /// <summary>
        /// These two raw values sit among the result addresses, at 4104 and 4116.
        /// </summary>
        ReVoltageBit = 4104,
        ReCurrentBit = 4116,

        // RE measure results
        ReCurrent = 4124,
        /// <summary>
        /// The Re results are listed out of address order; sorted, they run Re 4100, ReVoltage
        /// 4112, ReCurrent 4124, ReRh 4128, RhVoltageBit 4132, ReRs 4156, RsVoltageBit 4160.
        /// </summary>
        ReRh = 4128,
        RhVoltageBit = 4132,
        ReRs = 4156,
        RsVoltageBit = 4160,
        ReVoltage = 4112,
        Re = 4100, // OHM
        ReResistivity = 4852, // ohm*meter // via free MICR boards not required for MPI-530
        ReErrorNumber = 4862,

        // measurement functions code settings (R)
        MeasureMode = PreVoltage,
        /// <summary>
        /// Three consecutive addresses from 4000, in the same order as the parameters of
        /// PreparePreMeasureZRCD.
        /// </summary>
        MeasureType = 4001,
        MainsType = 4002,

        // Rx setting
        RxAutoZero = PreVoltage, // 0-Rx, 1-Rx AutoZero
        /// <summary>
        /// RxAutoZeroEnabled uses 0 for enabled and 1 for disabled, the reverse of SilentMode,
        /// where 0 is off and 1 is on.
        /// </summary>
        RxMode = 4004, 
        RxAutoZeroEnabled = 4005, // 0-enabled, 1-disabled
        SilentMode = 4006, // 0-off, 1-on

        /// <summary>
        /// The Rcont settings reuse the Rx window: forward and reversed auto-zero at 4000 and 4004,
        /// then single addresses from 4008 to 4010.
        /// </summary>
        RForwardAutoZero = PreVoltage,
        RReversedAutoZero = 4004,
        RcontMode = 4008,
        MeasureCountMain = 4009,
        RcontAutoZeroEnabled = 4010,   

        /// <summary>
        /// RcontR at 4100 shares its address with Rx and Re; the forward and reversed results
        /// follow at 4104 and 4108.
        /// </summary>
        RcontR = 4100,
        RcontRForward = 4104,
        RcontRReversed = 4108,
        RcontOverVoltage = 4153,

        // Rx measure results
        Rx = 4100, // Ohm
        /// <summary>
        /// The Rx results take every fourth address from 4100 to 4148 except 4124, and
        /// RxOverVoltage sits between those steps at 4126.
        /// </summary>
        RxOverVoltage = 4126,
        Ix_A = 4108,
        Ux_V = 4104,
        Ix_bit = 4120,
        Ux_bit = 4116,
        Rx_Bit = 4112, 

        IForward_Bit = 4140, 
        IReversed_Bit = 4148, 
        UForward_Bit = 4136,  
        UReversed_Bit = 4144, 
        RForward_Bit = 4128,  
        RReversed_Bit = 4132,

        // RISO registers
        RisoVoltage = PreVoltage, // volt
        /// <summary>
        /// The Riso settings mix widths: 4004 and 4006 step by 2, then single addresses from 4007
        /// to 4010, then 4012 and 4013.
        /// </summary>
        RisoDACValue = 4004,
        RisoMeasureTime = 4006, // sec
        RisoAutoISOBoxCalibrateValue = 4007, // percent
        RisoCurrentRange = 4008, // 0 - 1mA, 1 - 10mA
        Riso2WireMode = 4009, // (0) / (1)
        /// <summary>
        /// Its 0 to 4 numbering matches the ModePreRiso enum.
        /// </summary>
        RisoAutoISOMode = 4010, // 0 - Auto iso 3 wires, 1 - Auto iso 4 wires, 2 - Auto iso 5 wires, 3 - UniSchuko, 4 - 2 Cable 
        RisoAbortDischargeAtMeasure = 4012, // 0 - Abort, 1 - Don't abort
        RisoIsGeneratorOff = 4013,

        /// <summary>
        /// The AutoISO pair results step by 4 from RisoAutoISONPE at 4116 to RisoAutoISOL3PE at
        /// 4152; 4116 is also Riso2WireLN, so the two-wire result and the first pair share one
        /// address.
        /// </summary>
        RisoUisoDuringMeasure = 4100,
        RisoUisoDuringMeasureBit = 4104,
        RisoIisoDuringMeasureBit = 4112,
        RisoMode = PreVoltage,
        RisoIsReady = 4108,
        Riso2WireLN = 4116,
        /// <summary>
        /// Progress at 4200, the error flag at 4221 and the done flag at 4224 lie beyond the pair
        /// results.
        /// </summary>
        RisoMeasureProgress = 4200,
        RisoMeasureDone = 4224,
        RisoMeasureErrorOccured = 4221,
        RisoAutoISONPE = 4116,
        RisoAutoISOL1PE = 4120,
        RisoAutoISOL1N = 4124,
        RisoAutoISOL2N = 4128,
        RisoAutoISOL3N = 4132,
        RisoAutoISOL1L2 = 4136,
        RisoAutoISOL1L3 = 4140,
        RisoAutoISOL2L3 = 4144,
        RisoAutoISOL2PE = 4148,
        RisoAutoISOL3PE = 4152,


        // ZLpe registers
        ZOhm = 4100, // Ohm
        /// <summary>
        /// AfterRelayDelay is the literal 4000 rather than PreVoltage, so it would not follow a
        /// change to PreVoltage.
        /// </summary>
        AfterRelayDelay = 4000, // sec
        WireLength = 4004, // Ohm
        NominalVoltage = 4008, // volt
        MeasuredVoltage = 4012, // volt
        RpeRange = 4016, 
        /// <summary>
        /// The Z settings step by 4 up to RpeRange at 4016, then by 1 from Thyristor at 4020 to
        /// CycleCount at 4026, and end with the fast filter and net frequency at 4029 and 4030;
        /// RpeOnly and PlugFlip match the two flags PrepareZMeasure takes.
        /// </summary>
        Thyristor = 4020,
        RpeOnly = 4021,
        PlugFlip = 4022,
        MeasureModeZ = 4023,
        AccessoryID = 4024,
        IntCycleCount = 4025,
        CycleCount = 4026,
        ZLPeRcdFastFilter = 4029,
        ZLPeRcdFastNetFrequency = 4030,

        ROhm = 4108,
        XLOhm = 4112,
        RpeBit = 4160,

        /// <summary>
        /// The MPI540-named members move the Z error code from 4168 to 4416, and likewise move
        /// RpeBit from 4160 to 4236.
        /// </summary>
        ZErrorCode = 4168,
        MPI540ZErrorCode = 4416,
        IkA = 4104,
        U1 = 4124,
        U1Bit = 4128,
        U2 = 4132,
        U2Bit = 4136,
        /// <summary>
        /// Urms, Irms, P, Q1 and S step by 2 from 6480 to 6488, with IrmsBit apart at 6516, well
        /// above the other results.
        /// </summary>
        IrmsBit = 6516,
        U2Pbit = 4144,
        Irms = 6482,
        Urms = 6480,
        P = 6484,
        Q1 = 6486,
        S = 6488,

        // MPI540 Zlpe / ZLnLl
        MPI540RpeBit = 4236,

        // ZLPeRCD registers
        // Beginning from PreVoltage (0x0FA0)
        RCDNominalCurrentRange = PreVoltage, // mA
        RCDNominalCurrentRMS = 4004, // mA
        RCDNominalCurrentAmplitudeBit = 4008, // bits
        RCDCurrentMultiply = 4012, // 0 - 1.0, 1 - 0.8
        RCDTactileVoltage = 4016, // volt
        RCDMainsVoltage = 4020, // volt
        /// <summary>
        /// The RCD settings step by 4 from 4000 to 4020, then from here take single addresses from
        /// 4028 to 4036; no name uses 4024.
        /// </summary>
        RCDPlugFlip = 4028, // enabled or disabled
        RCDUbReCorrect = 4029, // number on param field
        RCDAccessoryID = 4030,
        RCDMeasureTypetA = 4031,
        RCDMeasureTypeIA = 4032,
        RCDPeriodsCount = 4033, // count: 5 / 10 / 120 / 600
        RCDWaveShape = 4034,
        RCDSwitchType = 4035,
        RCDUbReCyclesCount = 4036,

        /// <summary>
        /// The RCD results are out of order; sorted, they run RCDUb 4100, RCDReOhm 4104, RCDtA
        /// 4108, RCDIA 4112, RCDReBit 4124.
        /// </summary>
        RCDReBit = 4124, // bit
        RCDReOhm = 4104, // OHM
        RCDUb = 4100, // volt
        RCDtA = 4108, // msec
        RCDIA = 4112, // mA

        // PVIsoRiso
        PreRisoVoltaceAc = 4100,
        PreRisoVoltaceDc = 4104,

        // MULTI BATTERY
        BatteryVoltageBit = 1100,
        /// <summary>
        /// 1104 is also MPI540BatteryState, and BatteryState at 1108 is the base for the two
        /// warning members.
        /// </summary>
        BatteryVoltage = 1104,
        BatteryState = 1108, // 0 - dead, 1 - low bat, 2 - good

        // MPI540 multibattery
        MPI540BatteryVoltage = 1100,
        MPI540BatteryState = MPI540BatteryVoltage + 4, // 0 - dead, 1 - low bat, 2 - good
        /// <summary>
        /// BatteryState 1108 plus 4 gives 1112 for the low warning, and one more gives 1113 for the
        /// empty warning.
        /// </summary>
        BatteryLowBatteryWarning = BatteryState + 4,
        BatteryEmptyBatteryWarning = BatteryLowBatteryWarning + 1,


        /// <summary>
        /// The charging results take single addresses from 4100 to 4104 in the shared result
        /// window.
        /// </summary>
        BatteryErrorNumber = 4100,
        BatteryErrorOccured = 4101,
        BatteryCharged = 4102,
        BatteryDead = 4103,
        BatteryCharging = 4104,

        /// <summary>
        /// The pre-Z results step by 4 from 4100 to PreZPlugFlipOccured at 4156, then take single
        /// addresses for the ready and warning members from 4157 to 4165.
        /// </summary>
        PreZFrequencyLN = 4100,
        PreZVoltageLN = 4104,
        PreZFrequencyLPE = 4108,
        PreZVoltageLPE = 4112,
        PreZFrequencyNPE = 4116,
        PreZVoltageNPE = 4120,
        PreZVoltageThumb = 4124,
        PreZVoltageLN500Vbit = 4128,
        PreZVoltageLN24Vbit = 4132,
        PreZVoltageLPE500Vbit = 4136,
        PreZVoltageLPE24Vbit = 4140,
        PreZVoltageNPE500Vbit = 4144,
        PreZVoltageNPE24Vbit = 4148,
        PreZVoltageThumbbit = 4152,
        PreZPlugFlipOccured = 4156,
        PreZReady = 4157,
        PreZTemperatureToHighWarning = 4158,
        PreZInvalidFrequencyWarning = 4159,
        PreZVoltageToHighWarning = 4160,
        PreZThumbVoltageToHighWarning = 4161,
        PreZPEWarning = 4162,
        PreZULNWarning = 4163,
        PreZULPEWarning = 4164,
        PreZUNPEWarning = 4165,



        /// <summary>
        /// The phase presence members are consecutive from 4112 to 4114, with the sequence result
        /// at 4116; LuxmeterResult shares 4100 with the other first results.
        /// </summary>
        PhaseL1Presence = 4112,
        PhaseL2Presence = 4113,
        PhaseL3Presence = 4114,
        PhaseSequenceCorrect = 4116,
        LuxmeterResult = 4100,




        // Range
        PreRangeLN = PreVoltage, //volt
        /// <summary>
        /// The LN, LPe and NPe ranges step by 4 from 4000.
        /// </summary>
        PreRangeLPe = 4004,     // 500 gradus - bit
        PreRangeNPe = 4008,

        // Results DC/AC
        PreULNDC_V = 4100,
        /// <summary>
        /// Each chained member adds 4: the DC and AC voltages for LN, LPE and NPE run from 4100 to
        /// 4120, and their bit values continue from 4124 to 4144.
        /// </summary>
        PreULNAC_V = PreULNDC_V + 4,
        PreULPEDC_V = PreULNAC_V + 4,
        PreULPEAC_V = PreULPEDC_V + 4,
        PreUNPEDC_V = PreULPEAC_V + 4,
        PreUNPEAC_V = PreUNPEDC_V + 4,

        PreULNDC_Bit = PreUNPEAC_V + 4,
        PreULNAC_Bit = PreULNDC_Bit + 4,

        PreULPEDC_Bit = PreULNAC_Bit + 4,
        PreULPEAC_Bit = PreULPEDC_Bit + 4,

        PreUNPEDC_Bit = PreULPEAC_Bit + 4,
        /// <summary>
        /// VoltageThumbbit below adds 8 to this member's 4144 and lands on 4152, the same address
        /// as PreZVoltageThumbbit.
        /// </summary>
        PreUNPEAC_Bit = PreUNPEDC_Bit + 4,

        // Full bits
        VoltageThumbbit = PreUNPEAC_Bit + 8,


        // MPI540
        MPI540PV_I_DC = 4108,
        /// <summary>
        /// MPI540PV_I_DC above and Voltage_AC_bit share 4108, right after the AC and DC voltages at
        /// 4100 and 4104.
        /// </summary>
        MPI540PV_U_LN_AC = 4100,
        MPI540PV_U_LN_DC = 4104,
        Voltage_AC_bit = 4108,  
        Voltage_DC_bit = 4112,


        // pre measure Re
        PreReMode = 0x0FA8,
        /// <summary>
        /// PreReMode above is 0x0FA8, which is 4008. The pre-Re results step by 4 from 4100 to
        /// 4120, then by 4 again from 4140 to 4148, then take single addresses from 4152 to 4155.
        /// </summary>
        PreReVoltage = 4100,
        PreReCurrent = 4104,
        PreReVoltageSE = 4108,
        PreReVoltageHE = 4112,
        PreReVoltageHES = 4116,
        PreReVoltageSES = 4120,
        PreReCurrentBit = 4140,
        PreReVoltageRange = 4144,
        PreReCurrentRange = 4148,
        PreReHighVoltage = 4152,
        PreReHighCurrent = 4153,
        PreReBlockadeVoltage = 4154,
        PreReBlockadeCurrent = 4155,


        // actives
        ReActiveRangeVoltage = PreRangeLN + 0xBC,
        /// <summary>
        /// ReActiveRangeVoltage above is PreRangeLN + 0xBC = 4000 + 188 = 4188; each next member
        /// adds 4, giving 4192, 4196, 4200, 4204 and 4208, and 4192 is also
        /// ZlPeRcdFastRNPeSampleMaxVoltageBit.
        /// </summary>
        ReActiveRangeCurrent = ReActiveRangeVoltage + 4,
        RhActiveRangeVoltage = ReActiveRangeCurrent + 4,
        RhActiveRangeCurrent = RhActiveRangeVoltage + 4,
        RsActiveRangeVoltage = RhActiveRangeCurrent + 4,
        RsActiveRangeCurrent = RsActiveRangeVoltage + 4,




        /// <summary>
        /// PreRangeLN + 0x358 = 4000 + 856 = 4856; the gains follow one apart, ending with
        /// RsActiveGainCurrent at 4861.
        /// </summary>
        ReActiveGainVoltage = PreRangeLN + 0x358,
        ReActiveGainCurrent = ReActiveGainVoltage + 1,
        RhActiveGainVoltage = ReActiveGainCurrent + 1,
        RhActiveGainCurrent = RhActiveGainVoltage + 1,
        RsActiveGainVoltage = RhActiveGainCurrent + 1,
        RsActiveGainCurrent = RsActiveGainVoltage + 1,



        // measured Zlpe (RCD)
        ZlPeRcdFastRNPeSampleMaxVoltageBit = PreRangeLN + 0xc0,
        /// <summary>
        /// The member above is 4000 + 0xC0 = 4192; steps of 4 reach ZlPeRcdFastRNPeLowFreq at 4232
        /// and ZlPeRcdFastRNPeHighFreq at 4236, the same address as MPI540RpeBit.
        /// </summary>
        ZlPeRcdFastRNPeSampleMaxCurrentBit = ZlPeRcdFastRNPeSampleMaxVoltageBit + 4,
        ZlPeRcdFastRNPeVoltageLowFreqBit = ZlPeRcdFastRNPeSampleMaxCurrentBit + 4,
        ZlPeRcdFastRNPeCurrentLowFreqBit = ZlPeRcdFastRNPeVoltageLowFreqBit + 4,
        ZlPeRcdFastRNPeVoltageLowFreqCalibrated = ZlPeRcdFastRNPeCurrentLowFreqBit + 4,
        ZlPeRcdFastRNPeCurrentLowFreqCalibrated = ZlPeRcdFastRNPeVoltageLowFreqCalibrated + 4,
        ZlPeRcdFastRNPeVoltageHighFreqBit = ZlPeRcdFastRNPeCurrentLowFreqCalibrated + 4,
        ZlPeRcdFastRNPeCurrentHighFreqBit = ZlPeRcdFastRNPeVoltageHighFreqBit + 4,
        ZlPeRcdFastRNPeVoltageHighFreqCalibrated = ZlPeRcdFastRNPeCurrentHighFreqBit + 4,
        ZlPeRcdFastRNPeCurrentHighFreqCalibrated = ZlPeRcdFastRNPeVoltageHighFreqCalibrated + 4,
        ZlPeRcdFastRNPeLowFreq = ZlPeRcdFastRNPeCurrentHighFreqCalibrated + 4,
        ZlPeRcdFastRNPeHighFreq = ZlPeRcdFastRNPeLowFreq + 4,

        /// <summary>
        /// The result tables step by 16, from 4240 for this first one to 4384 for
        /// ZlPeRNPeResistanceResultsTableHighFreq, which is also Riso2500MeasureErrorOccured.
        /// </summary>
        ZlPeRNPeVoltageResultsTableLowFreqBit = ZlPeRcdFastRNPeHighFreq + 4,
        ZlPeRNPeCurrentResultsTableLowFreqBit = ZlPeRNPeVoltageResultsTableLowFreqBit + 16,
        ZlPeRNPeVoltageResultsTableLowFreq = ZlPeRNPeCurrentResultsTableLowFreqBit + 16,
        ZlPeRNPeCurrentResultsTableLowFreq = ZlPeRNPeVoltageResultsTableLowFreq + 16,
        ZlPeRNPeResistanceResultsTableLowFreq = ZlPeRNPeCurrentResultsTableLowFreq + 16,
        ZlPeRNPeVoltageResultsTableHighFreqBit = ZlPeRNPeResistanceResultsTableLowFreq + 16,
        ZlPeRNPeCurrentResultsTableHighFreqBit = ZlPeRNPeVoltageResultsTableHighFreqBit + 16,
        ZlPeRNPeVoltageResultsTableHighFreq = ZlPeRNPeCurrentResultsTableHighFreqBit + 16,
        ZlPeRNPeCurrentResultsTableHighFreq = ZlPeRNPeVoltageResultsTableHighFreq + 16,
        ZlPeRNPeResistanceResultsTableHighFreq = ZlPeRNPeCurrentResultsTableHighFreq + 16,


        /// <summary>
        /// The final results follow the last table at 4400, 4404, 4408 and 4412.
        /// </summary>
        ZlPeRcdResultRL = ZlPeRNPeResistanceResultsTableHighFreq + 16,
        ZlPeRcdResultXL = ZlPeRcdResultRL + 4,
        ZlPeRcdResultRLN = ZlPeRcdResultXL + 4,
        ZlPeRcdResultXLN = ZlPeRcdResultRLN + 4,

        // Riso 2500 registers
        Riso2500Voltage = PreVoltage,
        /// <summary>
        /// The Riso 2500 settings step by 4 from 4000 to 4012, then go to 4014, then take single
        /// addresses from 4015 to 4026.
        /// </summary>
        Riso2500K20 = 4004,
        Riso2500K40 = 4008,
        Riso2500DacValue = 4012,
        Riso2500MeasureTime = 4014,
        Riso2500AutoIsoCalibrateValue = 4015,
        Riso2500T1 = 4016,
        Riso2500T2 = 4017,
        Rios2500T3 = 4018,
        Riso2500CurrentRange = 4019,
        Riso2500TwoWireMode = 4020,
        Riso2500AutoIsoMode = 4021,
        Riso2500UniShukoMode = 4022,
        Riso2500AbortDischargeAtMeasure = 4023,
        Riso2500IsGeneratorOff = 4024,
        Riso2500IsDarPiEnabled = 4025,
        Riso2500IsAb1Ab2Enabled = 4026,

        /// <summary>
        /// The Riso 2500 results step by 4 from 4100 to the resistance at 4116, and the error and
        /// done members sit far above at 4384 and 4387.
        /// </summary>
        Riso2500UisoDuringMeasure = 4100,
        Riso2500UisoDuringMeasureBit = 4104,
        Riso2500IisoDuringMeasure = 4108,
        Riso2500IisoDuringMeasureBit = 4112,
        Riso2500Resistance = 4116,
        Riso2500MeasureErrorOccured = 4384,
        Riso2500MeasureDone = 4387,

    }
}
