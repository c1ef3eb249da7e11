namespace Telbetor.Devices.Specialized.AutoIsoTester.Manual
{
    #region Using


    using Telbetor.Devices;
    using Telbetor.SF;
    using Telbetor.UI;
    using Properties;
    using System;

    #endregion Using

    /// <summary>
    /// Класс предоставляющий минимальный функционал для ручного управления стендом и струтурирующий выполнения всех операций с ним.
    /// </summary>
    [Telbetor.ComponentModel.ComponentDataStoragePlaceAttribute("AutoIsoTester\\AutoIso2500")]
    [Telbetor.ComponentModel.ComponentDescription("CID_AutoIso2500TesterController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Manual)]
    internal class AutoIso2500Tester : AutoIsoManualTester
    {
        /// <summary>
        /// This model does not ask the operator. NaN means no connection resistance is known, so
        /// callers must test for NaN rather than for zero.
        /// </summary>
        public override double ConnectResistance(string connectors)
        {
            return double.NaN;
        }
    }


    /// <summary>
    /// Класс предоставляющий минимальный функционал для ручного управления стендом и струтурирующий выполнения всех операций с ним.
    /// </summary>
    [Telbetor.ComponentModel.ComponentDataStoragePlaceAttribute("AutoIsoTester\\AutoIso2511")]
    [Telbetor.ComponentModel.ComponentDescription("CID_AutoIso2511TesterController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Manual)]
    internal class AutoIso2511Tester : AutoIsoManualTester
    {
        /// <summary>
        /// Same as the 2500 model: no dialog, and NaN stands for an unknown resistance.
        /// </summary>
        public override double ConnectResistance(string connectors)
        {
            return double.NaN;
        }
    }

    /// <summary>
    /// Класс предоставляющий минимальный функционал для ручного управления стендом и струтурирующий выполнения всех операций с ним.
    /// </summary>
    [Telbetor.ComponentModel.ComponentDataStoragePlaceAttribute("AutoIsoTester\\Manual")]
    [Telbetor.ComponentModel.ComponentDescription("CID_AutoIsoManualTesterController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Manual)]
    public class AutoIsoManualTester : ManualDeviceController<ManualSimpleControllerSettings>, IAutoIsoTesterFunctionality
    {
        #region Public Methods

        /// <summary>
        /// Всегда возвращает поумолчанию значение true.
        /// </summary>
        /// <returns>Всегда true.</returns>
        public override bool ApplySettings()
        {
            // The manual bench has no settings to send, so applying them always succeeds.
            return true;
        }

        /// <summary>
        /// Функция запрашивает с отображением диалога сопротивление подключения тестируемого аппарата.
        /// </summary>
        /// <returns>Введенное сопротивление подключения тестируемого аппарата.</returns>
        public virtual double ConnectResistance(string connectors)
        {
            // The connector names are put into the prompt so the operator knows which connection
            // to measure.
            InputBoxResult ibr = GetDouble(string.Format(Resources.M_GetResistanceConnectedTo, connectors));
            if (ibr.DialogResult == Enums.DialogResultCross.OK)
            {
                return ibr.DoubleValue;
            }
            else
            {
                // Any way of closing the dialog other than OK/Enter aborts the caller's operation,
                // rather than returning a default resistance.
                throw new OperationCanceledException();
            }
        }


        #endregion Public Methods


    }
}
