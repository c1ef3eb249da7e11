/*
 * Gives each concrete parameter set a 240-byte buffer and rejects sets with more than 30 named
 * values; the generic result class holds one instance of a chosen set, created through its
 * parameterless constructor.
 */
using System;

namespace Telbetor.Devices.Specialized.Testers.TesterPx
{
    /// <summary>
    /// Базовый класс для параметров тестирования
    /// </summary>
    public abstract class TesterPxTestParameters
    {
        public TesterPxTestParameters()
        {
            // This runs the derived Array setter and GetNames getter before the derived
            // constructor body, so those overrides must work on a partly built object; 240 bytes
            // matches the 8 × 30 block that ReceiveTestParamaters returns.
            Array = new byte[240];

            if (ValuesCount > 30)
            {
                throw new System.ArgumentOutOfRangeException();
            }
        }
        /// <summary>
        /// коллекция с массивом байт
        /// </summary>
        public abstract Byte[] Array { get; set; }

        /// <summary>
        /// Возвращает названия
        /// </summary>
        public abstract string[] GetNames { get; }

        /// <summary>
        /// Возвращает единицы измерения
        /// </summary>
        public abstract string[] GetUnits { get; }

        public abstract string[] GetInfo { get; }

        public abstract string[] ValuesMinText { get; set; }

        public abstract string[] ValuesMaxText { get; set; }

        public int ValuesCount
        {
            get { return GetNames.Length; }
        }
        
    }

    /// <summary>
    /// Параметры тестирования
    /// </summary>
    public class TesterPxTestParametersResult<TTesterPxTestParameters> where TTesterPxTestParameters : TesterPxTestParameters, new()
    {
        public TesterPxTestParametersResult()
        {
            TestParameters = new TTesterPxTestParameters();
        }

        public TTesterPxTestParameters TestParameters { get; set; }
    }
}
