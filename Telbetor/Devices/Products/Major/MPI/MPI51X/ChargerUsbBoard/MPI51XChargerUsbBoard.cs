/*
 * Product wrapper for the MPI-51X charger USB board, in which nearly every member forwards to
 * Realizer or returns a fixed value. All upgrade parameters come from the MIC2511 charger board
 * upgrade constants: timings, RC4 and XOR keys, flash content bytes, firmware positions and packet
 * length. The upgrade steps, accumulator power lines, events, measurements and remote trigger go
 * to Realizer. Calibration and checking modes throw NotSupportedException. Relay reset, the
 * post-upgrade check and the upgrade instructions are no-ops or fixed results.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.ChargerUsbBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using EepromProductUpgrade = Telbetor.Devices.Products.Communication.Eeprom.Families;

namespace Telbetor.Devices.Products.Major.MPI.MPI51X.ChargerUsbBoard;

[ComponentDataStoragePlace("MPI51XCU")]
public class MPI51XChargerUsbBoard : EepromProductPattern<MPI51XCChargerUsbBoardSerialController, MPI51XChargerUsbBoardSerialPortCommunication<MPI51XChargerUsbBoardFrameBuilder>, MPI51XChargerUsbBoardFrameBuilder>, IUnSetAllRelay, IUpgrade, IDiscoverableDeviceController, IControllerTestability, IVirtualableModule, IMeasurementsContainer, IMeterEvent, ICheckBootloaderMode, IChargerUsb
{
    public override int DeviceSystemId => 148;

    public override string Name => Telbetor.Devices.Products.Major.Properties.Resources.MPI51XCU;

    /// <summary>
    /// The charger board has no calibration or checking mode of its own.
    /// </summary>
    public override void EnterCalibration() => throw new NotSupportedException();

    /// <summary>
    /// Leaving those modes is rejected the same way. Both mode checks also throw instead of
    /// returning false, so callers must not use them to probe this board.
    /// </summary>
    public override void EnterUserMode() => throw new NotSupportedException();

    public override bool CheckCalibrationMode() => throw new NotSupportedException();

    public override bool CheckCheckingMode() => throw new NotSupportedException();

    /// <summary>
    /// The accumulator power line byte passes through to and from Realizer unchanged.
    /// </summary>
    public byte GetAccPwrLineStatus() => Realizer.GetAccPwrLineStatus();

    public void SetAccPwrLine(byte bLinesStatus) => Realizer.SetAccPwrLine(bLinesStatus);

    /// <summary>
    /// The virtual flag is stored only on Realizer; this property holds no state of its own.
    /// </summary>
    public bool VirtualModule { get => Realizer.VirtualModule; set => Realizer.VirtualModule = value; }

    /// <summary>
    /// Does nothing and never contacts the device.
    /// </summary>
    public void UnSetAllRelay() { }

    /// <summary>
    /// Reports success without contacting the board.
    /// </summary>
    public bool CheckCommunicationAfterUpgrade()
    {
        return true;
    }

    /// <summary>
    /// There is no instruction text; callers get an empty string, not null.
    /// </summary>
    public string GetUpgradeInstruction()
    {
        return string.Empty;
    }

    /// <summary>
    /// Both start delays come from the MIC2511 charger board constants, not from MPI-51X values.
    /// </summary>
    public int GetTimeToDelayStartAfterUpdate()
    {
        return EepromProductUpgrade.MIC2511.ChargerUsbBoard.MIC2511ChargerUsbBoardUpgradeConsts.GetTimeToDelayStartAfterUpdate;
    }

    public int GetTimeToStartAfterUpdate()
    {
        return EepromProductUpgrade.MIC2511.ChargerUsbBoard.MIC2511ChargerUsbBoardUpgradeConsts.GetTimeToStartAfterUpdate;
    }

    /// <summary>
    /// The RC4 key, both RC4 index values and the XOR key below are MIC2511 charger board
    /// constants, returned as given.
    /// </summary>
    public byte[] GetUpgradeKeyValueRC4()
    {
        return  EepromProductUpgrade.MIC2511.ChargerUsbBoard.MIC2511ChargerUsbBoardUpgradeConsts.GetConstKeyValueRC4;
    }

    public int GetUpgradeRC4IndexRandomValue1()
    {
        return EepromProductUpgrade.MIC2511.ChargerUsbBoard.MIC2511ChargerUsbBoardUpgradeConsts.GetUpgradeRC4IndexRandomValue1;
    }

    public int GetUpgradeRC4IndexRandomValue2()
    {
        return EepromProductUpgrade.MIC2511.ChargerUsbBoard.MIC2511ChargerUsbBoardUpgradeConsts.GetUpgradeRC4IndexRandomValue2;
    }

    public byte[] GetUpgradeKeyXor()
    {
        return EepromProductUpgrade.MIC2511.ChargerUsbBoard.MIC2511ChargerUsbBoardUpgradeConsts.GetConstKeyXor;
    }

    /// <summary>
    /// The three upgrade steps forward straight to Realizer with their arguments unchanged. Each
    /// UpgradeSendPage call carries one quarter page together with its page number.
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
        // Routed through VirtualModuleExecutor with false as its second argument, unlike the
        // direct Realizer calls elsewhere in this class.
        return this.VirtualModuleExecutor(() => Realizer.CheckBootloaderMode(), false);
    }

    /// <summary>
    /// The default, LF and CR flash content bytes are also MIC2511 constants.
    /// </summary>
    public byte GetFlashContentCharDefaultValue()
    {
        return EepromProductUpgrade.MIC2511.ChargerUsbBoard.MIC2511ChargerUsbBoardUpgradeConsts.GetFlashContentCharDefaultValue;
    }

    public byte GetFlashContentCharLF()
    {
        return EepromProductUpgrade.MIC2511.ChargerUsbBoard.MIC2511ChargerUsbBoardUpgradeConsts.GetFlashContentCharLF;
    }

    public byte GetFlashContentCharCR()
    {
        return EepromProductUpgrade.MIC2511.ChargerUsbBoard.MIC2511ChargerUsbBoardUpgradeConsts.GetFlashContentCharCR;
    }

    public string GetFirmwareFileName(string deviceType)
    {
        // The name is fixed and deviceType is ignored, so every device type gets the same firmware
        // file.
        return "MPI-51X_CU_Firmware.hex";
    }

    /// <summary>
    /// The firmware start and end positions are MIC2511 constants as well.
    /// </summary>
    public uint GetFirmwarePositionStart()
    {
        return EepromProductUpgrade.MIC2511.ChargerUsbBoard.MIC2511ChargerUsbBoardUpgradeConsts.GetFirmwarePositionStart;
    }

    public uint GetFirmwarePositionEnd()
    {
        return EepromProductUpgrade.MIC2511.ChargerUsbBoard.MIC2511ChargerUsbBoardUpgradeConsts.GetFirmwarePositionEnd;
    }

    public ushort GetUpgradePacketLength()
    {
        return EepromProductUpgrade.MIC2511.ChargerUsbBoard.MIC2511ChargerUsbBoardUpgradeConsts.GetUpgradePacketLength;
    }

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
        // Routed through VirtualModuleExecutor with "FAKE" as its second argument.
        return this.VirtualModuleExecutor(() => Realizer.ObtainDeviceType(), "FAKE");
    }

    public FirmwareVerificationType GetFirmwareVerificationType()
    {
        // This board declares no firmware verification.
        return FirmwareVerificationType.No;
    }

    /// <summary>
    /// Measurements, events and the remote trigger forward to Realizer without changes.
    /// </summary>
    public MeasurementsContainer GetMeasurments()
    {
        return Realizer.GetMeasurmentsContainer();
    }

    public void SetEvent(EventContainer eventContainer)
    {
        Realizer.SetEvent(eventContainer);
    }

    public void CuBoardRemoteTrigger()
    {
        Realizer.CuBoardRemoteTrigger();
    }
}
