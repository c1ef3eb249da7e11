namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511
{
    /// <summary>
    /// Fixed timeouts for board operations on MIC2511 and AUTOISO2511. Upgrade and calibration
    /// allow much longer than a link check.
    /// </summary>
    public static class MIC2511CommunicationTimeouts
    {
        /// <summary>
        /// Проверка связи для MIC2511 (по измерительной части - rev 011)
        /// </summary>
        public static uint MIC2511MeasBoardCommunicationTimeout
        {
            get
            {
                return 100;
            }
        }

        /// <summary>
        /// Калибровка для MIC2511 (по измерительной части - rev 011)
        /// </summary>
        public static uint MIC2511MeasBoardCalibrationTimeout
        {
            get
            {
                return 2000;
            }
        }

        /// <summary>
        /// Обновление для MIC2511 (по измерительной части - rev 011)
        /// </summary>
        public static uint MIC2511MeasBoardUpgradeTimeout
        {
            get
            {
                return 2500;
            }
        }

        /// <summary>
        /// Проверка связи для MIC2511 (по измерительной части - rev 012)
        /// </summary>
        public static uint MIC2511ChargerUsbBoardCommunicationTimeout
        {
            get
            {
                return 170;
            }
        }

        /// <summary>
        /// Обновление для MIC2511 (по измерительной части - rev 012)
        /// </summary>
        public static uint MIC2511ChargerUsbBoardUpgradeTimeout
        {
            get
            {
                return 2500;
            }
        }

        /// <summary>
        /// Проверка связи для AUTOISO2511 (по измерительной части - rev 011)
        /// </summary>
        public static uint AUTOISO2511CommunicationTimeout
        {
            get
            {
                return 150;
            }
        }

        /// <summary>
        /// Обновление для AUTOISO2511 (по измерительной части - rev 011)
        /// </summary>
        public static uint AUTOISO2511UpgradeTimeout
        {
            get
            {
                return 2500;
            }
        }
    }
}
