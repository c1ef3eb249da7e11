namespace Telbetor.Devices.Products.Major.MIC.MIC5010
{
    public class DeviceMIC50xxInfo
    {
        /// <summary>
        /// Проверка наличия ISO6 у прибора
        /// </summary>
        /// <param name="serialNumber">Серийный номер устройства</param>
        /// <returns>Есть или нет ISO6 на плате</returns>
        public static bool IsRiso6mA(string serialNumber)
        {
            // Contains matches a code anywhere in the serial number, not only at a fixed position,
            // and is case-sensitive. A null serial number throws before any code is checked.
            if (serialNumber.Contains("JN") || serialNumber.Contains("KH") ||
                serialNumber.Contains("KI") || serialNumber.Contains("LZ") ||
                serialNumber.Contains("M1") || serialNumber.Contains("MC")) return true;

            return false;
        }
        /// <summary>
        /// Проверка наличия RLOW у прибора
        /// </summary>
        /// <param name="serialNumber">Серийный номер устройства</param>
        /// <returns>Есть или нет RLOW на плате</returns>
        public static bool IsRcont(string serialNumber)
        {
            if (serialNumber.Contains("B4") || serialNumber.Contains("B3") ||
                serialNumber.Contains("CA") || serialNumber.Contains("B2") ||
                serialNumber.Contains("DP") || serialNumber.Contains("DC") ||
                serialNumber.Contains("LY") || serialNumber.Contains("M2")) return true;

            return false;
        }

        /// <summary>
        /// Проверка необходимости вручную выбирать наличие RLOW - с 3-м RLOW не получается однозначно его определить
        /// </summary>
        /// <param name="serialNumber">Серийный номер устройства</param>
        /// <returns></returns>
        public static bool UserMustDecideIsRcont(string serialNumber)
        {
            // B4 and B3 are also on the IsRcont list, so whenever this returns true, IsRcont
            // returns true as well.
            if (serialNumber.Contains("B4") || serialNumber.Contains("B3")) return true;

            return false;
        }

        /// <summary>
        /// Проверка наличия варистора у прибора
        /// </summary>
        /// <param name="serialNumber">серийный номер устройства</param>
        /// <returns></returns>
        public static bool IsVaristor(string serialNumber)
        {
            // This list is inverted: the codes below mean no varistor. Any other serial number,
            // including an empty one, returns true.
            if (serialNumber.Contains("B1") || 
                serialNumber.Contains("LX") || 
                serialNumber.Contains("B2") || 
                serialNumber.Contains("LY") || 
                serialNumber.Contains("DP") || 
                serialNumber.Contains("B3") || 
                serialNumber.Contains("EO") ||
                serialNumber.Contains("KI") || 
                serialNumber.Contains("B4") ||
                serialNumber.Contains("EN") ||
                serialNumber.Contains("JN") || 
                serialNumber.Contains("JP") || 
                serialNumber.Contains("KH") ||
                serialNumber.Contains("JN") || 
                serialNumber.Contains("JP") || 
                serialNumber.Contains("KH") ||
                serialNumber.Contains("J5") ||
                serialNumber.Contains("M3"))
            {
                return false;
            }

            return true;
        }
    }
}
