/*
 * Drives firmware upgrade and rollback of a device through the ILightUpgrade bootloader interface
 * and reports progress as a percentage. An upgrade tests the connection, reads and prepares the
 * file, and checks the packet length. It then enters upgrade mode, sends the image in numbered
 * packets and reloads the firmware. When the interface asks for it, the code waits until the
 * device answers discovery again. Rollback uses the same wait after reverting.
 */
using Telbetor.Devices.Interfaces;
using System;
using System.IO;
using System.Threading;

namespace Telbetor.Devices;

/// <summary>
/// Класс LightUpgrade.
/// </summary>
public class LightUpgrade
{
    private readonly ILightUpgrade _upgrade;
    /// <summary>
    /// Packet size reported by the device for the current upgrade; UpgradeFirmware sets it before
    /// any packet is sent.
    /// </summary>
    private ushort _upgradePacketLength;

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="upgrade">Интерфейс для обновления через загрузчик.</param>
    public LightUpgrade(ILightUpgrade upgrade)
    {
        _upgrade = upgrade;
    }

    /// <summary>
    /// Gets the progress.
    /// </summary>
    /// <value>
    /// The progress.
    /// </value>
    public decimal Progress { get; private set; }

    /// <summary>
    /// Откат на предыдущую версию встроенного ПО.
    /// </summary>
    public void RevertToPreviousFirmware()
    {
        _upgrade.EnterUpgradeMode();
        _upgrade.RevertToPreviousFirmware();

        // When required, the code sleeps for the fixed restart time and then polls discovery
        // without pause until it succeeds. It throws TimeoutException once the response time limit
        // has passed.
        if (_upgrade.CheckCommunicationAfterUpgrade())
        {
            Thread.Sleep(_upgrade.GetTimeToWaitOnRestartAfterUpdateInSeconds() * 1000);

            var startTime = DateTime.Now;
            while (!_upgrade.ObtainDeviceDiscoveryParameters().OperationResult)
            {
                if (DateTime.Now - startTime > new TimeSpan(0, 0, _upgrade.GetTimeToResponseAfterRestartInSeconds()))
                {
                    throw new TimeoutException(string.Format(Properties.Resources.M_MeterDidNotStart,
                        _upgrade.GetTimeToResponseAfterRestartInSeconds().ToString()));
                }
            }
        }
    }

    /// <summary>
    /// Обновление встроенной программы прибора через интерфейс загрузчика.
    /// </summary>
    /// <param name="fs">Файл обновления.</param>
    public void UpgradeFirmware(FileStream fs)
    {
        try
        {
            Progress = 0;
            var testResult = _upgrade.TestOpenedController();
            if (!testResult.TestResult)
            {
                throw new Exception(testResult.TestMessage);
            }

            // The stream is read whole and closed before preparation, and the catch block closes
            // it on any failure. The caller therefore does not own the stream after this call.
            var length = (int)fs.Length;
            var picture = new byte[length];
            fs.Read(picture, 0, length);
            fs.Close();

            int fileLength;
            // Preparation returns the image to send and, in fileLength, the frame length stated in
            // the file. That length must equal the device's packet length.
            picture = _upgrade.UpgradeFilePreparation(picture, out fileLength);
            Progress = 5;
            _upgradePacketLength = _upgrade.GetUpgradePacketLength();
            if (_upgradePacketLength != fileLength)
            {
                throw new ArgumentOutOfRangeException(
                    $"Declared upgrade frame length ({_upgradePacketLength}) does not equal length read from file ({fileLength})");
            }

            _upgrade.EnterUpgradeMode();

            ushort packetNumber;
            for (packetNumber = 0; packetNumber * _upgradePacketLength < picture.Length; packetNumber++)
            {
                // Progress starts at 10 and grows with the packets, scaled by the original file
                // length and computed in integers. For a 1000-byte file and 100-byte packets,
                // packet 5 gives 10 + 5*100*90/1000 = 55.
                Progress = 10 + packetNumber * _upgradePacketLength * 90 / length;

                var bytes4Send = new byte[_upgradePacketLength];

                // The last packet takes only the bytes that remain. A 1050-byte image with
                // 100-byte packets sends ten full packets and a final one of 50.
                if (picture.Length - packetNumber * _upgradePacketLength < _upgradePacketLength)
                {
                    bytes4Send = new byte[picture.Length - packetNumber * _upgradePacketLength];
                }

                Array.Copy(picture, packetNumber * _upgradePacketLength, bytes4Send, 0,
                    bytes4Send.Length);

                _upgrade.SendUpgradePacket(packetNumber, bytes4Send);
            }

            Progress = 95;
            _upgrade.ReloadFirmwareAfterUpgrade();

            Progress = 100;
            if (_upgrade.CheckCommunicationAfterUpgrade())
            {
                Thread.Sleep(_upgrade.GetTimeToWaitOnRestartAfterUpdateInSeconds() * 1000);

                var startTime = DateTime.Now;
                while (!_upgrade.ObtainDeviceDiscoveryParameters().OperationResult)
                {
                    if (DateTime.Now - startTime > new TimeSpan(0, 0, _upgrade.GetTimeToResponseAfterRestartInSeconds()))
                    {
                        throw new TimeoutException(string.Format(Properties.Resources.M_MeterDidNotStart,
                            _upgrade.GetTimeToResponseAfterRestartInSeconds().ToString()));
                    }
                }
            }
        }
        catch
        {
            // Closes the stream on every failure path, then rethrows the original exception.
            fs.Close();
            throw;
        }
    }

    /// <summary>
    /// Обновление встроенной программы прибора через интерфейс загрузчика.
    /// </summary>
    /// <param name="filePath">Путь к папке с файлами обновлений.</param>
    public void UpgradeFirmware(string filePath)
    {
        // The device's name lets the interface pick the matching firmware file in the given
        // folder. The opened stream is then owned and closed by the stream overload.
        var deviceName = _upgrade.ObtainDeviceDiscoveryParameters().DeviceName;
        var fs = new FileStream(Path.Combine(filePath, _upgrade.GetFirmwareFileName(deviceName)), FileMode.Open,
            FileAccess.Read);
        UpgradeFirmware(fs);
    }

    /// <summary>
    /// Возвращает файл обновлений (без разрешения) для текущего прибора.
    /// </summary>
    public string GetFirmwareFileName()
    {
        // Unlike the folder overload, this sends no discovery request to the device.
        return _upgrade.GetFirmwareFileName(string.Empty);
    }
}
