using Telbetor.ComponentModel;
using Telbetor.Devices.ElvaLix.Enum;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Major.Properties;
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Threading;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.Enums;

namespace Telbetor.Devices.Products.Major.PAT.PAT9XR.PAT95R;

/// <summary>
/// Urządzenie PAT95R
/// </summary>
[ComponentDataStoragePlace("PAT95R")]
public class PAT95R : Product<PAT95RSerialController>, IControllerTestability, IDiscoverableDeviceController, IAccess, IUpdateProcess, IStatus, ISetup, IAdapters,
   IResetSetupSettings, IPatCalibration, IUnSetAllRelay, IMemoryDeviceParameter, ISerialNumber, ICalibrationTime, IResetDiagnosticTimers, ISetMacAddress, IPatMeasurmentResult, IUncertaintyOfMeasurement, INextCalibrationDate, IFakeStatus
{
    #region Constructor

    /// <summary>
    /// Konstruktor 
    /// </summary>
    public PAT95R()
    {
        // Builds the lookup tables used by the calibration methods. Each indexes its dictionary by
        // CalibrationSetting and throws on an unmapped setting.
        CalibrationRangeMeasureConverter = new CalibrationRangeMeasureConverter();
        CalibrationRangeCombinedMeasureConverter = new CalibrationRangeCombinedMeasureConverter();
        CalibrationRangeSettingListConverter = new CalibrationRangeSettingListConverter();
        CalibrationCoeffNameConverter = new CalibrationCoeffNameConverter();
    }

    #endregion

    #region Properties

    /// <summary>
    /// Converter dla zakresu pomiarowego
    /// </summary>
    public CalibrationRangeMeasureConverter CalibrationRangeMeasureConverter { get; private set; }

    /// <summary>
    /// Converter dla zakresu pomiarowego dla urzadzen z wieloma przyrzadami podpietymi
    /// </summary>
    public CalibrationRangeCombinedMeasureConverter CalibrationRangeCombinedMeasureConverter { get; private set; }

    /// <summary>
    /// Converter zmiennej przechowujacej zbiory ustawien kalibracyjnych
    /// </summary>
    public CalibrationRangeSettingListConverter CalibrationRangeSettingListConverter { get; private set; }

    /// <summary>
    /// Converter nazw współczynników kalibracyjnych
    /// </summary>
    public CalibrationCoeffNameConverter CalibrationCoeffNameConverter { get; private set; }

    #endregion

    #region IController members

    /// <summary>
    /// Nazwa urządzenia
    /// </summary>
    public override string Name => Resources.PAT95R;

    /// <summary>
    /// Obraz schematu poglądowego urządzenia
    /// </summary>
    public override Image SchemaImage => ((Device)Realizer.MB).SchemaImage;

    /// <summary>
    /// Identyfikator urządzenia
    /// </summary>
    public override int DeviceSystemId => Realizer.MB.DeviceSystemId;

    /// <summary>
    /// The device-level members below delegate to Realizer directly. Hardware operations go through
    /// its MB.
    /// </summary>
    public decimal UpdateProgress => Realizer.UpdateProgress;

    public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters() => Realizer.ObtainDeviceDiscoveryParameters();

    public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground() =>
        Realizer.ObtainDeviceDiscoveryParametersInBackground();

    public string ObtainDeviceName() => Realizer.ObtainDeviceName();

    public ControllerTestResult TestClosedController() => Realizer.TestClosedController();

    public ControllerTestResult TestOpenedController() => Realizer.TestOpenedController();

    public ControllerTestResult TestClosedControllerInBackground() => Realizer.TestClosedControllerInBackground();

    public ControllerTestResult TestOpenedControllerInBackground() => Realizer.TestOpenedControllerInBackground();

    public bool Open() => Realizer.Open();

    public bool Close() => Realizer.Close();

    public bool InitializeSerialPort() => Realizer.InitializeSerialPort();

    #endregion

    #region IStatusInformation members

    /// <summary>
    /// Przelacz na tryb kalibracyjny
    /// </summary>
    public void EnterCalibration() => Realizer.MB.EnterCalibration();

    /// <summary>
    /// Przelacz na tryb normalny
    /// </summary>
    public void EnterUserMode() => Realizer.MB.EnterUserMode();

    /// <summary>
    /// Sprawdz czy jest włączony tryb kalibracyjny
    /// </summary>
    public bool CheckCalibrationMode() => Realizer.MB.CheckCalibrationMode();

    /// <summary>
    /// Sprawdz czy jest włączony tryb Checking
    /// </summary>
    public bool CheckCheckingMode() => Realizer.MB.CheckCheckingMode();

    /// <summary>
    /// Pobieranie informacji o statusie urzadzenia
    /// </summary>
    /// <returns>Status</returns>
    public Status GetStatusInfo() => Realizer.GetStatusInfo();

    /// <summary>
    /// Zdarzenie do wywolania testow
    /// </summary>
    /// <param name="eventPat">Nazwa zdarzenia</param>
    /// <param name="testParameters">Struktura z parametrami testu</param>
    public void SetEvent(Event eventPat, TestParameters testParameters) => Realizer.SetEvent(eventPat, testParameters);

    /// <summary>
    /// Pobieranie parametrow pomiarow
    /// </summary>
    public List<TestParameters> GetAllTestParameters() => Realizer.GetAllTestParameters();

    #endregion

    #region ISetup members

    /// <summary>
    /// Pobranie ustawien urzadzenia
    /// </summary>
    /// <returns>kontener z ustawieniami</returns>
    public SetupContainerBase GetSetup() => Realizer.GetSetup();

    /// <summary>
    /// Reports whether the device is currently in bootloader mode.
    /// </summary>
    public bool CheckBootloaderMode() => Realizer.CheckBootloaderMode();

    #endregion

    #region IUpdateProcess members

    /// <summary>
    /// Passes the firmware file path to Realizer, which runs the update. UpdateProgress reports how
    /// far it has got.
    /// </summary>
    public void UpdateProcess(string path) => Realizer.UpdateProcess(path);

    #endregion

    #region IResetSetupSettings members

    /// <summary>
    /// Resets the setup settings through MB.
    /// </summary>
    public void ResetSetupSettings() => Realizer.MB.ResetSetupSettings();

    #endregion

    #region ICalibration members

    /// <summary>
    /// Metoda do realizacji ustawienia zakresu kalibracji
    /// </summary>
    /// <param name="calibrationSetting">Nazwa ustawienia do ktorego przechodzimy</param>
    public void SetCalibrationSetting(CalibrationSetting calibrationSetting)
    {
        // Clear every relay and generator first, so that nothing from the previous calibration
        // setting stays active while the new relay set is applied.
        Realizer.MB.ClearAll();

        // The welder peak and RMS settings need the welder generator running before their relays
        // close, so this call comes before the relay loop.
        if (calibrationSetting == CalibrationSetting.WelderUPeakFastPlus ||
            calibrationSetting == CalibrationSetting.WelderUPeakFastMinus ||
            calibrationSetting == CalibrationSetting.WelderUPeakNormPlus ||
            calibrationSetting == CalibrationSetting.WelderUPeakNormMinus ||
            calibrationSetting == CalibrationSetting.WelderUrms)
            Realizer.MB.SetWelderGenerator(100);

        // Close every relay listed for this setting. A setting with no entry in Settings throws
        // KeyNotFoundException here, after ClearAll has already run.
        foreach (var setting in CalibrationRangeSettingListConverter.Settings[calibrationSetting])
            Realizer.MB.SetRelay(setting, true);

        // INAux has no measure of its own here. The Idelta1 measure is used instead to settle the
        // input once after switching.
        if (calibrationSetting == CalibrationSetting.INAux)
        {
            MeasureNoScale(CalibrationSetting.Idelta1);
        }
        else
        {
            // One unscaled read right after switching the relays. Its value is thrown away. For
            // welder peak settings it also resets the latch, through MeasureNoScale.
            MeasureNoScale(calibrationSetting);
        }


        // GEN_EN is enabled only for these three Rpe settings, and only after the relays and the
        // first read are done, so the generator starts on an already configured path. Every other
        // setting leaves GEN_EN off, because ClearAll ran at the start.
        if (calibrationSetting == CalibrationSetting.RpeUT2UPE0 || calibrationSetting == CalibrationSetting.RpeUIecPe0 || calibrationSetting == CalibrationSetting.RpeUT2UT1U0)
        { Realizer.MB.SetState(StateId.GEN_EN, true); }
    }

    /// <summary>
    /// Metoda do realizacji pomiarow ustawienia kalibracji
    /// </summary>
    /// <param name="calibrationSetting">Nazwa ustawienia dla którego dokonywany jest
    /// odczyt wartości pomiarowej</param>
    /// <returns>Wartość pomiarowa</returns>
    public float MeasureNoScale(CalibrationSetting calibrationSetting)
    {
        // The latch reset has to run before the voltage is read. A welder peak taken without it
        // can repeat the previous result.
        ResetIfUwelderMeasureLatch(calibrationSetting);
        // Gets the raw reading without scaling, from the measure mapped to this setting. A setting
        // missing from Measures throws KeyNotFoundException.
        return Realizer.MB.VoltageNoScaleMeasure(CalibrationRangeMeasureConverter.Measures[calibrationSetting]);
    }



    /// <summary>
    /// Metoda do realizacji pomiarow ustawienia kalibracji
    /// </summary>
    /// <param name="calibrationSetting">Nazwa ustawienia dla którego dokonywany jest
    /// odczyt wartości pomiarowej</param>
    /// <returns>Wartość pomiarowa</returns>
    public float MeasureScale(CalibrationSetting calibrationSetting)
    {
        ResetIfUwelderMeasureLatch(calibrationSetting);
        // Same mapping as MeasureNoScale, but reads the scaled value through CheckMeasure.
        return Realizer.MB.CheckMeasure(CalibrationRangeMeasureConverter.Measures[calibrationSetting]);
    }



    /// <summary>
    /// Metoda do realizacji pomiarow ustawienia kalibracji z kazdym z wielu
    /// podlaczonych przyrzadow jednoczesnie
    /// </summary>
    /// <param name="calibrationSetting">Nazwa ustawienia dla którego dokonywany jest
    /// odczyt wartości pomiarowej</param>
    /// <returns>Wartość pomiarowa</returns>
    public float MeasureScaleCombined(CalibrationSetting calibrationSetting)
    {
        // Uses the combined measure table rather than Measures. This path does no welder latch
        // reset.
        return Realizer.MB.CheckMeasure(CalibrationRangeCombinedMeasureConverter.Measures[calibrationSetting]);
    }

    /// <summary>
    /// Nazwa współczynnika A
    /// </summary>
    /// <param name="calibrationSetting">Nazwa zakresu kalibracji</param>
    /// <returns>Nazwa współczynnika</returns>
    public string CoeffAName(CalibrationSetting calibrationSetting) =>
        CalibrationCoeffNameConverter.CoeffNameA[calibrationSetting];

    /// <summary>
    /// Nazwa współczynnika B
    /// </summary>
    /// <param name="calibrationSetting">Nazwa zakresu kalibracji</param>
    /// <returns>Nazwa współczynnika</returns>
    public string CoeffBName(CalibrationSetting calibrationSetting) =>
        CalibrationCoeffNameConverter.CoeffNameB[calibrationSetting];

    /// <summary>
    /// Ustawienie generatora
    /// </summary>
    /// <param name="calibrationSetting">Ustawienie kalibracji</param>
    /// <returns>Wartość</returns>
    public float SetGenerator(CalibrationSetting calibrationSetting)
    {
        // Returns the nominal generator current in amperes for the RCD and PRCD settings, and NaN
        // for settings whose generator has no value to report. Any setting not listed throws.
        switch (calibrationSetting)
        {
            case CalibrationSetting.RisoI0:
            case CalibrationSetting.RisoI1:
            case CalibrationSetting.RisoI2:
            case CalibrationSetting.RisoI3:
                // The four insulation current ranges are all calibrated with the 100 V insulation
                // generator. Only RisoUhv uses 500 V.
                Realizer.MB.SetRisoGenerator(RisoGeneratorVoltage.Riso100V);
                return float.NaN;
            case CalibrationSetting.RisoUhv:
                Realizer.MB.SetRisoGenerator(RisoGeneratorVoltage.Riso500V);
                return float.NaN;
            case CalibrationSetting.RpeUIecPe0:
            case CalibrationSetting.RpeUT2UPE0:
            case CalibrationSetting.RpeUT2UT1U0:
                // The index 0 Rpe voltage settings use the small 200 mA generator. RpeI0 and the
                // index 1 settings below use the full 200 mA generator.
                Realizer.MB.SetRpe200mASmallGenerator();
                return float.NaN;
            case CalibrationSetting.RpeI0:
            case CalibrationSetting.RpeUIecPe1:
            case CalibrationSetting.RpeUT2UPE1:
            case CalibrationSetting.RpeUT2UT1U1:
                Realizer.MB.SetRpe200mAGenerator();
                return float.NaN;
            case CalibrationSetting.ISub0:
            case CalibrationSetting.ISub1:
            case CalibrationSetting.ISub2:
            case CalibrationSetting.ISub3:
            case CalibrationSetting.ISubULN0:
            case CalibrationSetting.ISubULN1:
            case CalibrationSetting.ISubULN2:
            case CalibrationSetting.ISubUNPe:
            case CalibrationSetting.ISubHv_0:
            case CalibrationSetting.ISubHv_1:
                Realizer.MB.SetIsubGenerator();
                return float.NaN;
            case CalibrationSetting.RcdGenerator10mA:
            case CalibrationSetting.RcdGenerator30mA:
            case CalibrationSetting.RcdGenerator50mA:
            case CalibrationSetting.RcdGenerator150mA:
                // The current is looked up twice: once to program the generator and once to return
                // it. Both calls map to the same value, so the caller gets exactly what was set,
                // for example 0.03 for RcdGenerator30mA.
                Realizer.MB.SetRcdGenerator(GetRcdCurrentFromCalibrationSettings(calibrationSetting), RcdShape.RcdSinPositive);
                return GetRcdCurrentFromCalibrationSettings(calibrationSetting);
            case CalibrationSetting.PrcdGenerator10mA:
            case CalibrationSetting.PrcdGenerator30mA:
            case CalibrationSetting.PrcdGenerator50mA:
            case CalibrationSetting.PrcdGenerator150mA:
                Realizer.MB.SetPrcdGenerator(GetRcdCurrentFromCalibrationSettings(calibrationSetting), RcdShape.RcdSinPositive);
                return GetRcdCurrentFromCalibrationSettings(calibrationSetting);
            default:
                // Falls through to here for welder, Idelta and any other setting that has no
                // generator step in this class.
                throw new NotImplementedException("SetGenerator:" + Enum.GetName(typeof(CalibrationSetting), calibrationSetting));
        }
    }

    /// <summary>
    /// Reset wszystkich generatorów (wymagana funkcja używana przy poprzednich modelach)
    /// </summary>
    public void ResetAllGenerators() => Realizer.MB.ResetAllGenerators();



    #endregion

    #region IUnsetAllRelay members

    /// <summary>
    /// Metoda resetująca ustawienia wszystkich przekaźników i generatorów
    /// </summary>
    public void UnSetAllRelay() => Realizer.MB.ClearAll();

    #endregion

    #region ISerialNumber members

    /// <summary>
    /// Passed through to MB as given, with no format check here.
    /// </summary>
    public void SetSerialNumber(string serialNumber) => Realizer.MB.SetSerialNumber(serialNumber);

    public string GetSerialNumber() => Realizer.MB.GetSerialNumber();

    #endregion

    #region ICalibrationTime members

    /// <summary>
    /// Returns the memory address where the calibration dates start.
    /// </summary>
    public ushort GetCalibrationTimeStartAddress() => Realizer.MB.GetCalibrationTimeStartAddress();

    #endregion

    #region IDiagnosticTimerInformation members

    public void ResetDiagnosticTimers() => Realizer.MB.ResetDiagnosticTimers();

    #endregion

    #region IMemoryDeviceParameter members

    /// <summary>
    /// Writes a named parameter. parameterValueType tells MB how to store the double value.
    /// </summary>
    public void WriteDeviceParameterIntoMemory(double parameterValue, string parameterName,
        DeviceParameterValueType parameterValueType) => Realizer.MB.WriteDeviceParameterIntoMemory(parameterValue, parameterName, parameterValueType);

    /// <summary>
    /// Reads a named parameter back. parameterValueType should match the one used when it was
    /// written.
    /// </summary>
    public double ReadDeviceParameterFromMemory(string parameterName, DeviceParameterValueType parameterValueType) =>
        Realizer.MB.ReadDeviceParameterFromMemory(parameterName, parameterValueType);

    public ushort GetMemoryLocation(string parameterName) => Realizer.MB.GetMemoryLocation(parameterName);

    public float ReadSingle(ushort memoryAddress) => Realizer.MB.ReadSingle(memoryAddress);

    /// <summary>
    /// Raw writes and reads at a memory address. Address and value go to MB unchanged.
    /// </summary>
    public void WriteUInt16(ushort memoryAddress, ushort memoryValue) => Realizer.MB.WriteUInt16(memoryAddress, memoryValue);
    public void WriteByte(ushort memoryAddress, byte memoryValue) => Realizer.MB.WriteByte(memoryAddress, memoryValue);

    public byte ReadByte(ushort memoryAddress) => Realizer.MB.ReadByte(memoryAddress);


    public List<string> GetAllCoefficientsNames() => Realizer.MB.GetAllCoefficientsNames();


    #endregion
    #region ISetMacAddress members

    /// <summary>
    /// Sets the MAC address for the chosen interface. The string is passed on without any checks.
    /// </summary>
    public void SetMacAddress(MacAddressInterfaceEnum interfaceType, string macAddress) => Realizer.MB.SetMacAddress(interfaceType, macAddress);

    #endregion

    #region ISetMeterType members

    public void SetMeterType() => Realizer.MB.SetMeterType();

    public void SetCloseTransmitionUi() => Realizer.MB.SetCloseTransmitionUi();

    #endregion

    /// <summary>
    /// Pobranie przepływu dla poszczególnych wartości rdzeni względem ustawień kalibracyjnych
    /// </summary>
    /// <param name="calibrationSetting">Ustawienie kalibracyjne</param>
    /// <exception cref="NotImplementedException"></exception>
    private float GetRcdCurrentFromCalibrationSettings(CalibrationSetting calibrationSetting)
    {
        // Converts the nominal milliampere value to amperes. For example, 150 mA gives 150f / 1000
        // = 0.15. RCD and PRCD settings with the same current share a value.
        switch (calibrationSetting)
        {
            case CalibrationSetting.RcdGenerator10mA or CalibrationSetting.PrcdGenerator10mA:
                return 10f / 1000;
            case CalibrationSetting.RcdGenerator30mA or CalibrationSetting.PrcdGenerator30mA:
                return 30f / 1000;
            case CalibrationSetting.RcdGenerator50mA or CalibrationSetting.PrcdGenerator50mA:
                return 50f / 1000;
            case CalibrationSetting.RcdGenerator150mA or CalibrationSetting.PrcdGenerator150mA:
                return 150f / 1000;
            default:
                // Reached only when called with a setting that is neither RCD nor PRCD.
                // SetGenerator calls this only from its RCD and PRCD cases.
                throw new NotImplementedException("GetRcdCurrentFromCalibrationSettings->Not Rcd/Prcd settings");
        }
    }
    /// <summary>
    /// Funkcja przygotowuje do pomiaru UPlusMinus (reset latcha)
    /// </summary>
    /// <param name="calibrationSetting">Ustawienie kalibracyjne</param>
    private void ResetIfUwelderMeasureLatch(CalibrationSetting calibrationSetting)
    {
        if (calibrationSetting == CalibrationSetting.WelderUPeakFastPlus ||
            calibrationSetting == CalibrationSetting.WelderUPeakFastMinus ||
            calibrationSetting == CalibrationSetting.WelderUPeakNormPlus ||
            calibrationSetting == CalibrationSetting.WelderUPeakNormMinus)
        {
            // Pulse REL_K_UPP for 80 ms before reading a welder peak, so the value held from an
            // earlier measurement is dropped and a fresh peak is captured. Without this pulse, a
            // repeated read can return the previous peak. Shortening the sleep may leave too
            // little time for the relay to act.
            Realizer.MB.SetRelay(RelayId.REL_K_UPP, true);
            Thread.Sleep(80);
            Realizer.MB.SetRelay(RelayId.REL_K_UPP, false);
            // Only the Minus variants leave REL_K_UPP switched on after the pulse; the Plus
            // variants leave it off. The relay state at the moment of reading is what separates
            // the two polarities, so this branch must follow the pulse.
            if (calibrationSetting == CalibrationSetting.WelderUPeakFastMinus || calibrationSetting == CalibrationSetting.WelderUPeakNormMinus)
                Realizer.MB.SetRelay(RelayId.REL_K_UPP, true);
        }
    }

    /// <summary>
    /// Uncertainty uses the PAT86 calculation for this device as well.
    /// </summary>
    public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction) =>
        UncertaintyOfMeasurement.UncertaintyPAT86(measurmentValue, measurementFunction);

    /// <summary>
    /// Pomiar Uwelder
    /// </summary>
    /// <param name="welderVoltageMeasureInput">Parametry wejsciowe pomiaru</param>
    /// <returns>Wynik pomiaru</returns>
    public WelderVoltageMeasureResult WelderVoltage(WelderVoltageMeasureInput welderVoltageMeasureInput) =>
        Realizer.MB.WelderVoltage(welderVoltageMeasureInput);

    /// <summary>
    /// Wywołanie pomiaru RISO starego 10MOhm
    /// </summary>
    /// <param name="risoMeasureInput">Parametry wejściowe pomiaru</param>
    public void RisoVoltageEfficient(RisoMeasureInput risoMeasureInput) =>
       Realizer.MB.RisoVoltageEfficient(risoMeasureInput);

    /// <summary>
    /// Pobranie rezultatów pomiaru RISO
    /// </summary>
    /// <returns>Wynik pomiaru</returns>
    public RisoMeasureResult ReadRisoVoltageEfficitResult() => Realizer.MB.ReadRisoVoltageEfficitResult();

    /// <summary>
    /// Rozpoczęcie pomiaru Rpe - bez czekania na wynik
    /// </summary>
    /// <param name="rpeMeasureInput">Parametry wejściowe pomiaru</param>
    public void RpeStart(RpeMeasureInput rpeMeasureInput) => Realizer.MB.RpeStart(rpeMeasureInput);

    /// <summary>
    /// Pobranie wyniku pomiaru Rpe
    /// </summary>
    /// <returns>Wynik pomiaru</returns>
    public RpeMeasureResult RpeReadResult() => Realizer.MB.RpeReadResult();

    /// <summary>
    /// Pomiar Rpe
    /// </summary>
    /// <param name="rpeMeasureInput">Parametry wejściowe pomiaru</param>
    /// <returns>Wynik pomiaru</returns>
    public RpeMeasureResult Rpe(RpeMeasureInput rpeMeasureInput) => Realizer.MB.Rpe(rpeMeasureInput);

    /// <summary>
    /// Autozero dla Rpe
    /// </summary>
    /// <param name="rpeMeasureAutoZeroInput">Parametry wejściowe pomiaru</param>
    /// <returns>Wynik pomiaru</returns>
    public RpeAutoZeroMeasureResult RpeAutoZero(RpeAutoZeroMeasureInput rpeMeasureAutoZeroInput) =>
        Realizer.MB.RpeAutoZero(rpeMeasureAutoZeroInput);

    /// <summary>
    /// Pomiar Riso
    /// </summary>
    /// <param name="risoMeasureInput">Parametry wejściowe pomiaru</param>
    /// <returns>Wynik pomiaru</returns>
    public RisoMeasureResult Riso(RisoMeasureInput risoMeasureInput) => Realizer.MB.Riso(risoMeasureInput);

    /// <summary>
    /// Pomiar Isub
    /// </summary>
    /// <param name="isubMeasureInput">Parametry wejściowe pomiaru</param>
    /// <returns>Wynik pomiaru</returns>
    public IsubMeasureResult Isub(IsubMeasureInput isubMeasureInput) => Realizer.MB.Isub(isubMeasureInput);

    /// <summary>
    /// Pomiar Idelta
    /// </summary>
    /// <param name="ideltaMeasureInput">Parametry wejściowe pomiaru</param>
    /// <returns>Wynik pomiaru</returns>
    public IdeltaMeasureResult Idelta(IdeltaMeasureInput ideltaMeasureInput) => Realizer.MB.Idelta(ideltaMeasureInput);

    /// <summary>
    /// Pomiar Power
    /// </summary>
    /// <param name="powerMeasureInput">Parametry wejściowe pomiaru</param>
    /// <returns>Wynik pomiaru</returns>
    public PowerMeasureResult Power(PowerMeasureInput powerMeasureInput) => Realizer.MB.Power(powerMeasureInput);

    /// <summary>
    /// Rozpoczęcie pomiaru PowerStart
    /// </summary>
    /// <param name="rpeMeasureInput">Parametry wejściowe pomiaru</param>
    public void PowerStart(PowerMeasureInput powerMeasureInput) => Realizer.MB.PowerStart(powerMeasureInput);

    /// <summary>
    /// Pobranie wyniku pomiaru Power
    /// </summary>
    /// <returns>Wynik pomiaru</returns>
    public PowerMeasureResult PowerResult() => Realizer.MB.PowerResult();

    /// <summary>
    /// Pomiar Ipe
    /// </summary>
    /// <param name="ipeMeasureInput">Parametry wejściowe pomiaru</param>
    /// <returns>Wynik pomiaru</returns>
    public IpeMeasureResult Ipe(IpeMeasureInput ipeMeasureInput) => Realizer.MB.Ipe(ipeMeasureInput);

    /// <summary>
    /// Pomiar Il1
    /// </summary>
    /// <param name="ilMeasureInput">Parametry wejściowe pomiaru</param>
    /// <returns>Wynik pomiaru</returns>
    public IlMeasureResult Il(IlMeasureInput ilMeasureInput) => Realizer.MB.Il(ilMeasureInput);

    /// <summary>
    /// Rozpoczęcie pomiaru Il1
    /// </summary>
    /// <param name="ilMeasureInput">Parametry wejściowe pomiaru</param>
    public void IlStart(IlMeasureInput ilMeasureInput) => Realizer.MB.IlStart(ilMeasureInput);

    /// <summary>
    /// Odczytanie wyniku pomiaru Il1
    /// </summary>
    /// <returns>Wynik pomiaru</returns>
    public IlMeasureResult IlReadResult() => Realizer.MB.IlReadResult();

    /// <summary>
    /// Pomiar Itouch
    /// </summary>
    /// <param name="itouchMeasureInput">Parametry wejściowe pomiaru</param>
    /// <returns>Wynik pomiaru</returns>
    public ItouchMeasureResult Itouch(ItouchMeasureInput itouchMeasureInput) => Realizer.MB.Itouch(itouchMeasureInput);

    /// <summary>
    /// Rozpoczęcie pomiaru Itouch
    /// </summary>
    /// <param name="itouchMeasureInput">Parametry wejściowe pomiaru</param>
    public void ItouchStart(ItouchMeasureInput itouchMeasureInput) => Realizer.MB.ItouchStart(itouchMeasureInput);

    /// <summary>
    /// Odczyt wyniku pomiaru Itouch
    /// </summary>
    /// <returns>Wynik pomiaru</returns>
    public ItouchMeasureResult ItouchReadResult() => Realizer.MB.ItouchReadResult();

    /// <summary>
    /// Pomiar Rln
    /// </summary>
    /// <param name="rlnMeasureInput">Parametry wejściowe pomiaru</param>
    /// <returns>Wynik pomiaru</returns>
    public RlnMeasureResult Rln(RlnMeasureInput rlnMeasureInput) => Realizer.MB.Rln(rlnMeasureInput);

    /// <summary>
    /// Pomiar Iec
    /// </summary>
    /// <param name="iecMeasureInput">Parametry wejściowe pomiaru</param>
    /// <returns>Wynik pomiaru</returns>
    public IecMeasureResult Iec(IecMeasureInput iecMeasureInput) => Realizer.MB.Iec(iecMeasureInput);

    /// <summary>
    /// Pomiar PreVoltage
    /// </summary>
    /// <returns>Wynik pomiaru</returns>
    public PreVoltageMeasureResult PreVoltage() => Realizer.MB.PreVoltage();

    /// <summary>
    /// Pomiar RCD
    /// </summary>
    /// <param name="rcdCurrentTestInput">Parametry wejściowe pomiaru</param>
    public void RcdCurrentTest(RcdCurrentTestInput rcdCurrentTestInput) =>
        Realizer.MB.RcdCurrentTest(rcdCurrentTestInput);

    /// <summary>
    /// Wymuszenie przełączenia przekażników na stan domyślny
    /// </summary>
    public void StopMeasure() => Realizer.MB.StopMeasure();

    /// <summary>
    /// Pobranie maksymalnego prądu dla pomiaru RPE
    /// </summary>
    /// <param name="rpeCurrent">Generator RPE</param>
    /// <param name="resistance">Rezystancja</param>
    /// <returns>Prąd</returns>
    public double GetMaxCurrentForRpeMeasure(RpeCurrent rpeCurrent, double resistance) =>
        Realizer.MB.GetMaxCurrentForRpeMeasure(rpeCurrent, resistance);

    /// <summary>
    /// Ustawienie daty następnej kalibracji
    /// </summary>
    /// <param name="nextCalibrationDate">Data</param>
    public void SetNextCalibrationDateTime(DateTime nextCalibrationDate) =>
        Realizer.MB.SetNextCalibrationDateTime(nextCalibrationDate);

    /// <summary>
    /// Pobranie daty następnej kalibracji
    /// </summary>
    /// <returns>Data</returns>
    public DateTime GetNextCalibrationDateTime() => Realizer.MB.GetNextCalibrationDateTime();

    /// <summary>
    /// Wyczyszczenie pamięci urządzenia (reset bazy danych)
    /// </summary>
    public void ClearMemory() => Realizer.MB.ClearMemory();


    #region IFakeStatus members

    /// <summary>
    /// The fake measurement members pass straight through to Realizer, along with the given measure
    /// board.
    /// </summary>
    public float FakeMeasurementRead(int measurementType, MeasureBoard mb) => Realizer.FakeMeasurementRead(measurementType, mb);


    public void FakeMeasurementWrite(int measurementType, float measValue, MeasureBoard mb) => Realizer.FakeMeasurementWrite(measurementType, measValue, mb);

    public void WriteErrorsToFakeDevice(ushort programError, ushort systemErrors, ushort chargingErrors,
        ushort chargingFlags, uint resultsFlags, ushort statusFlags, ushort batteryState, ushort warnings, MeasureBoard mb) =>
        Realizer.WriteErrorsToFakeDevice(programError, systemErrors, chargingErrors, chargingFlags, resultsFlags, statusFlags,
            batteryState, warnings, mb);

    #endregion

    #region IAdapters members

    /// <summary>
    /// Adapter state is read through Realizer and returned as a map from each adapter code to its
    /// state.
    /// </summary>
    public void SetDefaultProtocol() => Realizer.SetDefaultProtocol();

    public Dictionary<AdapterCode, AdapterStates> GetAdapters() => Realizer.GetAdapters();

    #endregion
}
