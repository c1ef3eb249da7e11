/*
 * Presents the FT-01 flash test board to the rest of the program through many device interfaces,
 * mostly by forwarding each call to Realizer, which the EepromProductPattern base supplies.
 * Loosely typed arguments, bytes and objects, are cast to the FT01 enums RelayId, Ranges and
 * StateId before they are passed on. Status, test-parameter, adapter and PAT86-event calls go to a
 * private FT01Status built in the constructor instead. Upgrade settings come from
 * Pat86UpgradeConsts, and a few members return fixed values or throw NotSupportedException rather
 * than reaching the device.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.FT;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Major.Properties;
using RelayId = Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01.Enums.RelayId;
using Ranges = Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01.Enums.Ranges;
using StateId = Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01.Enums.StateId;
using Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01;
using Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01.IStatus;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Upgrade;

namespace Telbetor.Devices.Products.Major.FT.FT01;

[ComponentDataStoragePlace("FT01FT")]
public class FT01FlashTestBoard :
    EepromProductPattern<FT01FlashTestBoardSerialController,
        FT01FlashTestBoardSerialPortCommunication<FT01FlashTestBoardFrameBuilder>, FT01FlashTestBoardFrameBuilder>,
    IFlashTest, IUnSetAllRelay, IMeterEvent, IRelay, IUpgrade, IDiscoverableDeviceController, IControllerTestability, IMeasurementsContainer,
    IDacGeneralPurpose, IGeneratorRamp, ISetup, IResetAllSetup, IResetDiagnosticTimers, ICalibrationDate, INextCalibrationDate, ICheckBootloaderMode,
    IResetSetupSettings, ISerialNumber, ICrossControl, IVirtualableModule, IStatus, IAdapters
       
{
    /// <summary>
    /// Serves the status, test-parameter, adapter and PAT86 event calls; it is built in the
    /// constructor with this board, so it exists before any of those methods run.
    /// </summary>
    private readonly FT01Status _status;
    public FT01FlashTestBoard()
    {
        // A fixed set of four prefixes, exposed unchanged through the Prefixes property.
        Prefixes = [
            "NY",
            "NL",
            "NZ",
            "O7"
        ];
        _status = new FT01Status(this);
    }

    public override int DeviceSystemId => 124;
    public override string Name => Resources.PAT98FT;
    public List<string> Prefixes { get; }
    public bool VirtualModule
    {
        get => Realizer.VirtualModule;
        set => Realizer.VirtualModule = value;
    }

    public override bool CheckCalibrationMode()
    {
        return Realizer.CheckCalibrationMode();
    }

    /// <summary>
    /// Only calibration mode can be queried here; the checking-mode check throws
    /// NotSupportedException.
    /// </summary>
    public override bool CheckCheckingMode()
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Sends the reset-errors event first and the adjustment-mode event second, each through
    /// SetEvent to Realizer.
    /// </summary>
    public override void EnterCalibration()
    {
        SetEvent(new PredefinedEventContainer.ResetErrorsEventContainer());
        SetEvent(new PredefinedEventContainer.AdjustmentModeEventContainer());
    }

    public override void EnterUserMode()
    {
        SetEvent(new PredefinedEventContainer.UserModeEventContainer());
    }

    /// <summary>
    /// Switches relays off one at a time, with one SetRelay call per RelayId member, whereas
    /// UnSetAllRelay and ClearAll each make a single Realizer.ClearAll call.
    /// </summary>
    public void RelayAllOff()
    {
        foreach (var name in Enum.GetValues(typeof(RelayId)))
        {
            Realizer.SetRelay((RelayId)name, false);
        }
    }
    /// <summary>
    /// The byte is cast straight to RelayId, so it must hold the number of a RelayId member;
    /// RelayOn works the same way.
    /// </summary>
    public void RelayOff(byte relayId)
    {
        Realizer.SetRelay((RelayId)relayId, false);
    }

    public void RelayOn(byte relayId)
    {
        Realizer.SetRelay((RelayId)relayId, true);
    }

    public void SetEvent(EventContainer eventContainer)
    {
        Realizer.SetEvent(eventContainer);
    }

    public void UnSetAllRelay()
    {
        Realizer.ClearAll();
    }

    public MeasurementsContainer GetMeasurments()
    {
        return Realizer.GetMeasurmentsContainer();
    }
    /// <summary>
    /// Upgrade reporting uses fixed answers: communication after an upgrade always counts as
    /// working, and the instruction text is empty.
    /// </summary>
    public bool CheckCommunicationAfterUpgrade()
    {
        return true;
    }

    public string GetUpgradeInstruction()
    {
        return string.Empty;
    }
    
    /// <summary>
    /// The timing, key, packet-length, flash-content and firmware-position values below all come
    /// from Pat86UpgradeConsts, so a change there also changes this board's upgrade.
    /// </summary>
    public int GetTimeToStartAfterUpdate()
    {
        return Pat86UpgradeConsts.GetTimeToStartAfterUpdate;
    }
    
    public int GetTimeToDelayStartAfterUpdate()
    {
        return Pat86UpgradeConsts.GetTimeToDelayStartAfterUpdate;
    }
    
    public byte[] GetUpgradeKeyValueRC4()
    {
        return Pat86UpgradeConsts.GetConstKeyValueRC4;
    }
    public int GetUpgradeRC4IndexRandomValue1()
    {
        return Pat86UpgradeConsts.GetUpgradeRC4IndexRandomValue1;
    }
    public int GetUpgradeRC4IndexRandomValue2()
    {
        return Pat86UpgradeConsts.GetUpgradeRC4IndexRandomValue2;
    }
    
    public byte[] GetUpgradeKeyXor()
    {
        return Pat86UpgradeConsts.GetConstKeyXor;
    }
    
    /// <summary>
    /// The erase, page-sending and CRC-completion steps each go to Realizer with their arguments
    /// unchanged; this class adds no checks on the order of the calls.
    /// </summary>
    public void UpgradeEraseMemoryEnterCalibrationMode()
    {
        Realizer.UpgradeEraseMemoryEnterCalibrationMode();
    }
    
    public void UpgradeSendPage(ushort pageNumber, byte[] quarterPage)
    {
        Realizer.UpgradeSendPage(pageNumber, quarterPage);
    }
    
    public void UpgradeSendCrcAndComplete(ushort crc)
    {
        Realizer.UpgradeSendCrcAndComplete(crc);
    }
    

    public bool CheckBootloaderMode()
    {
        return Realizer.CheckBootloaderMode();
    }
    public byte GetFlashContentCharDefaultValue()
    {
        return Pat86UpgradeConsts.GetFlashContentCharDefaultValue;
    }
    
    public byte GetFlashContentCharLF()
    {
        return Pat86UpgradeConsts.GetFlashContentCharLF;
    }
    
    
    public byte GetFlashContentCharCR()
    {
        return Pat86UpgradeConsts.GetFlashContentCharCR;
    }
    
    /// <summary>
    /// Returns the same file name for any deviceType.
    /// </summary>
    public string GetFirmwareFileName(string deviceType)
    {
        return "FT-01_FT_Firmware.hex";
    }
    
    public uint GetFirmwarePositionStart()
    {
        return Pat86UpgradeConsts.GetFirmwarePositionStart;
    }
    
    public uint GetFirmwarePositionEnd()
    {
        return Pat86UpgradeConsts.GetFirmwarePositionEnd;
    }
    
    public ushort GetUpgradePacketLength()
    {
        return Pat86UpgradeConsts.GetUpgradePacketLength;
    }

    /// <summary>
    /// Both lists come straight from Realizer's MeterDeviceNames and MeterHwTypes.
    /// </summary>
    public List<string> GetDeviceName()
    {
        return Realizer.MeterDeviceNames;
    }
    public List<string> GetDeviceTypes()
    {
        return Realizer.MeterHwTypes;
    }

    public string ObtainDeviceType()
    {
        return Realizer.ObtainDeviceType();
    }
    
    /// <summary>
    /// Reports that no firmware verification is done.
    /// </summary>
    public FirmwareVerificationType GetFirmwareVerificationType()
    {
        return FirmwareVerificationType.No;
    }
    /// <summary>
    /// Only the general-purpose DAC is supported; the Riso I DAC call throws NotSupportedException.
    /// </summary>
    public void SetDacRisoI(ushort dacValue)
    {
        throw new NotSupportedException();
    }
    public void SetDacGeneralPurpose(ushort dacValue)
    {
        Realizer.SetDacGeneralPurpose(dacValue);
    }
    
    /// <summary>
    /// Off means writing DAC value 0 through the same Realizer call.
    /// </summary>
    public void SetDacGeneralPurposeOff()
    {
        Realizer.SetDacGeneralPurpose(0);
    }
    
    /// <summary>
    /// Treats the channel as a Ranges value and keeps only the Avg field of the RMS/average result,
    /// dropping the rest.
    /// </summary>
    public void CheckMeasure(byte channel, out float value)
    {
        value = Realizer.CheckMeasureRmsAvg((Ranges)channel).Avg;
    }
    /// <summary>
    /// SetGeneratorRampOn and GeneratorRampOn both call Realizer.GeneratorRampOn, so either
    /// interface member starts the same ramp.
    /// </summary>
    public void SetGeneratorRampOn()
    {
        Realizer.GeneratorRampOn();
    }
    
    public SetupContainerBase GetSetup()
    {
        return Realizer.GetSetup();
    }
    public void ResetAllSetup()
    {
        Realizer.ResetAllSetup();
    }
    public void ResetDiagnosticTimers()
    {
        Realizer.ResetDiagnosticTimers();
    }
    /// <summary>
    /// A fixed address that is not read from the device.
    /// </summary>
    public ushort GetCalibrationTimeStartAddress()
    {
        return 490;
    }
    public void SetNextCalibrationDateTime(DateTime nextCalibrationDate)
    {
        Realizer.SetNextCalibrationDateTime(nextCalibrationDate);
    }
    
    public DateTime GetNextCalibrationDateTime()
    {
        return Realizer.GetNextCalibrationDateTime();
    }
    public void SetLastCalibrationDateTime(DateTime lastCalibrationDate)
    {
        Realizer.SetLastCalibrationDateTime(lastCalibrationDate);
    }
    
    public DateTime GetLastCalibrationDateTime()
    {
        return Realizer.GetLastCalibrationDateTime();
    }
    
    public CalibrationDateContainer GetCalibrationTime()
    {
        return Realizer.GetCalibrationDateTime();
    }

    public void GeneratorRampOn()
    {
        Realizer.GeneratorRampOn();
    }
    public void ResetAllGenerators()
    {
        Realizer.ResetAllGenerators();
    }

    /// <summary>
    /// The object must box a Ranges value or a value of its underlying integral type, or the
    /// unboxing cast throws InvalidCastException; the same holds for StateId and RelayId in the
    /// methods below.
    /// </summary>
    public RmsAvgResult MeasureNoScaleRmsAvg(object range)
    {
        return Realizer.MeasureNoScaleRmsAvg((Ranges)range);
    }

    public RmsAvgResult CheckMeasureRmsAvg(object range)
    {
        return Realizer.CheckMeasureRmsAvg((Ranges)range);
    }

    public bool CheckState(object index)
    {
        return Realizer.CheckState((StateId)index);
    }

    public void SetState(object index, bool state)
    {
        Realizer.SetState((StateId)index, state);
    }

    public void SetRelay(object index, bool state)
    {
        Realizer.SetRelay((RelayId)index, state);
    }

    public bool CheckRelay(object index)
    {
        return Realizer.CheckRelay((RelayId)index);
    }

    /// <summary>
    /// Makes the same Realizer call as UnSetAllRelay.
    /// </summary>
    public void ClearAll()
    {
        Realizer.ClearAll();
    }

    /// <summary>
    /// Passes Realizer's unnamed float pair through unchanged.
    /// </summary>
    public (float, float) CheckMeasureFreqAndAngle()
    {
        return Realizer.CheckMeasureFreqAndAngle();
    }

    public string ObtainSerialNumber()
    {
        return Realizer.ObtainSerialNumber();
    }

    /// <summary>
    /// Overrides the base so the serial number goes to Realizer; ObtainSerialNumber reads it back
    /// the same way.
    /// </summary>
    public override void SetSerialNumber(string serialNumber)
    {
        Realizer.SetSerialNumber(serialNumber);
    }
    public void ResetSetupSettings()
    {
        Realizer.ResetSetupSettings();
    }

    public void ClearMemory()
    {
        Realizer.ClearMemory();
    }
    public Status GetStatusInfo()
    {
        return _status.GetStatusInfo();
    }

    /// <summary>
    /// This overload takes a PAT86 Event plus test parameters and goes to _status, whereas
    /// SetEvent(EventContainer) goes to Realizer.
    /// </summary>
    public void SetEvent(Communication.Eeprom.Families.PAT.PAT86.Enums.Event eventPat, TestParameters testParameters)
    {
        _status.SetEvent(eventPat, testParameters);
    }

    public List<TestParameters> GetAllTestParameters()
    {
        return _status.GetAllTestParameters();
    }

    public Dictionary<AdapterCode, AdapterStates> GetAdapters()
    {
        return _status.GetAdapters();
    }
}
