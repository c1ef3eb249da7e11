using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1020.Enums;
using System;

namespace Telbetor.Devices.Products.Major.Others.PVM
{
    /// <summary>
    /// Шаблон контроллера управления последовательным портом для устройства PVM1020
    /// </summary>
    /// <remarks>
    /// Данный класс является шаблоном контроллера управления последовательным портом 
    /// для устройства PVM1020. Так же используется для его наследников.
    /// </remarks>
    public class PVM1020PatternSerialController : Communication.Eeprom.Families.PVM1020.PVM1020SerialController<
       Communication.Eeprom.Families.PVM1020.PVM1020SerialPortCommunication<Communication.Eeprom.Families.PVM1020.PVM1020FrameBuilder>, Communication.Eeprom.Families.PVM1020.PVM1020FrameBuilder>
    {
        #region Конструктор

        /// <summary>
        /// Создание экземпляра
        /// </summary>
        public PVM1020PatternSerialController()
            : base()
        {
            // Each Coefficients member is registered under its own name, with its numeric value
            // used as the memory address. Adding an enum member adds an address, and two members
            // with the same name would make Add throw.
            ControllerVisibleSettingsType = ControllerVisibleSettingsTypes.NotDefined;

            //Координаты ячеек памяти в устройстве
            foreach (Coefficients coefficient in Enum.GetValues(typeof(Coefficients)))
                DeviceParameterMemoryLocation.Add(coefficient.ToString(), (ushort)coefficient);
        }

        #endregion
    }
}
