using System;
using System.ComponentModel;

using NationalInstruments.VisaNS;

namespace Telbetor.Devices
{
    /// <summary>
    /// Конвертер <see cref="TypeConverter"/>, используемый при описании устройств измерений с VISA интерфейсом. 
    /// </summary>
    public class VisaIdentityPathConverter : TypeConverter
    {
        /// <summary>
        /// Возвращает значение, указывающие, что объект <see cref="VisaIdentityPathConverter"/> поддерживает заданное окружение.
        /// </summary>
        /// <param name="context">Указывает контекст типа форматирования.</param>
        /// <returns>Возвращает значение, указывающий, что объект конвертера поддерживает заданное окружение. 
        /// Возвращаемое значение равно <see langword="true"/> в случае поддержки; иначе <see langword="false"/>.</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Возвращает значение, указывающие, что вид значений объекта <see cref="VisaIdentityPathConverter"/>
        /// соответствуют точным значениям формата.
        /// </summary>
        /// <param name="context">Указывает контекст типа форматирования.</param>
        /// <returns>Возвращает значение, указывающие, что вид значений объекта конвертера соответствуют точным значениям формата.</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive values make the property grid offer a drop-down only, with no free text,
            // so a path not currently found cannot be typed in.
            return true;
        }

        /// <summary>
        /// Возвращает коллекцию стандартых значений формата, которые поддерживает объект <see cref="VisaIdentityPathConverter"/>.
        /// </summary>
        /// <param name="context">Указывает контекст типа форматирования.</param>
        /// <returns>Возвращает объект <see cref="TypeConverter.StandardValuesCollection"/>, который содержит коллекцию
        /// стандартых значений формата, которые поддерживает объект.</returns>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            string[] availabelResources;

            try
            {
                // Same bus filter as VisaControllerSettings.SetDefault; keep the two patterns in
                // step so the default is always one of the listed values.
                availabelResources = ResourceManager.GetLocalManager().FindResources("(USB|GPIB|TCPIP)?*INSTR");
            }
            catch (Exception)
            {
                // When VISA is missing or the search fails, the list is empty rather than throwing
                // in the property grid.
                availabelResources = new string[] { };
            }

            return new StandardValuesCollection(availabelResources);
        }
    }
}
