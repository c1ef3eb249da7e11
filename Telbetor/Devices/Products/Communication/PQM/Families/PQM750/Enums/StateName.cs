/*
 * Numbers the calibration state sets from 0x01 to 0x0A, and XmlSerializer writes each one under
 * its XmlEnum Name text. No member has the value 0, so default(StateName) has no XML name.
 */
using System;
using System.Xml.Serialization;

namespace Telbetor.Devices.Products.Communication.PQM.Families.PQM750.Enums
{
    [Serializable]
    public enum StateName
    {
        /// <summary>
        /// Stored XML holds the Name text, not the member name. Changing the text therefore stops
        /// older files from matching this member.
        /// </summary>
        [XmlEnum(Name = "Состояние потенциометров")]
        Potentiometers = 0x01,

        [XmlEnum(Name = "Состояние смещений нуля для измерительных входов напряжений	")]
        VoltageOffset = 0x02,

        [XmlEnum(Name = "Состояние коэффициентов масштабирования для входного тракта токового измерительного блока	")]
        Voltage = 0x03,
        [XmlEnum(Name = "Состояние смещений нуля для входных цепей измерительных входов токового измерительного блока")]
        CurrentOffset = 0x04,

        [XmlEnum(Name = "Состояние коэффициентов масштабирования для входного тракта токового измерительного блока")]
        Current = 0x05,

        [XmlEnum(Name = "Состояние угла компенсирующего фазового сдвига между фазным напряжением и сигналом с датчика тока")]
        CurrentPhaseShift = 0x06,

        /// <summary>
        /// VoltageHV_refE (0x07) and VoltageHV_refN (0x08) are the same kind of state and differ
        /// only by reference point: their texts name PE and neutral.
        /// </summary>
        [XmlEnum(Name = "Состояние коэффициентов масштабирования для входного тракта токового измерительного блока в режиме измерения ВЧ компоонент относительно потенциала РЕ")]
        VoltageHV_refE = 0x07,

        [XmlEnum(Name = "Состояние коэффициентов масштабирования для входного тракта токового измерительного блока в режиме измерения ВЧ компоонент относительно нейтрали")]
        VoltageHV_refN = 0x08,

        #region <- состояния регистратора переходных процессов (сравнения с напряжением) ->
        /// <summary>
        /// The two transient-recorder states end the range, so 0x0A is the highest code.
        /// </summary>
        [XmlEnum(Name = "Состояние сдвига нуля для входного тракта регистратора переходных процессов (сравнения с напряжением)")]
        TransientOffset = 0x09,
        [XmlEnum(Name = "Состояние коэффициентов масштабирования для входного тракта регистратора переходных процессов (сравнения с напряжением)")]
        Transient = 0x0A,
        #endregion <- состояния регистратора переходных процессов (сравнения с напряжением) ->
    }
}
