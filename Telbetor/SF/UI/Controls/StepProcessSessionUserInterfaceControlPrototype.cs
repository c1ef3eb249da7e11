using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Telbetor.ComponentModel;
using Telbetor.UI;
using Telbetor.Devices;
using Telbetor.Data;
using Telbetor.Enums;
using Telbetor.Security;
using Telbetor.SF.Specialized;
using SF = Telbetor.SF.Properties.Resources;
using System.Drawing;
using System.Windows.Forms.VisualStyles;
using Timer = System.Windows.Forms.Timer;

namespace Telbetor.SF.UI.Controls
{
    /// <summary>
    /// Базовый класс для всех процедур-обработчиков, 
    /// выполняющий их взаимодействие с пользователем.
    /// </summary>
    /// <remarks>
    /// Во-первых, он предоставляет для пользователя 
    /// стандартное представление состояния процесса измерения.
    /// Во-вторых, обеспечивает взаимодействие с пользователем 
    /// в блокирующем (модальном) режиме.
    /// В-третьих, поддерживает отображение схемы.
    /// </remarks>
    public abstract class StepProcessSessionUserInterfaceControlPrototype :
        UserControl, IDeviceControllerUserInterface, IInfoBox, IInputBox, ISchemaDisplay,
        IBackgroundProcedureController, ICultureDependent, ILogger
    {


        /// <summary>
        /// Отображает изображение.
        /// </summary>
        /// <param name="image">Изображение, подлежащее отображению.</param>
        public abstract void DisplaySchema(Image image);


        /// <summary>
        /// Отображает диалоговое окно ввода числового значения (Double).
        /// </summary>
        /// <param name="decimalValidationRule">Правило проверки значения (<see cref="Telbetor.Security.ValidateDecimal"/>).</param>
        /// <param name="showCancel">Флаг отображения кнопки "Cancel" диалогового окна.</param>
        /// <param name="message">Сообщение, для выдачи в поле 
        /// "Caption" диалогового окна (Header of InputBox). 
        /// Текст, выдаваемый в этом поле показывает пользователю какое значение и с какой целью он должен ввести.</param>
        /// <param name="invalidDataText">Текст, выдаваемый в случае отказа пользователя от введения скорректированных данных в диалоге ввода.</param>
        /// <returns>Возвращает результат работы диалога ввода (<see cref="Telbetor.UI.InputBoxResult"/>) как флаг нажатия 
        /// пользователем кнопки "OK" или "Cancel" диалога.</returns>
        public abstract InputBoxResult GetDouble(ValidateDecimal decimalValidationRule, bool showCancel, [System.ComponentModel.Localizable(true)] string message, [System.ComponentModel.Localizable(true)] string invalidDataText);


        /// <summary>
        /// Отображает диалоговое окно ввода числового значения (Double) с ограниченным временем жизни.
        /// </summary>
        /// <param name="decimalValidationRule">Правило проверки значения (<see cref="Telbetor.Security.ValidateDecimal"/>).</param>
        /// <param name="showCancel">Флаг отображения кнопки "Cancel" диалогового окна.</param>
        /// <param name="message">Сообщение, для выдачи в поле 
        /// "Caption" диалогового окна (Header of InputBox). 
        /// Текст, выдаваемый в этом поле показывает пользователю какое значение и с какой целью он должен ввести.</param>
        /// <param name="invalidDataText">Текст, выдаваемый в случае отказа пользователя от введения скорректированных данных в диалоге ввода.</param>
        /// <param name="leftTime">Время жизни диалогового окна ввода в секундах. 
        /// Время 0 - диалоговое окно будет существовать бесконечно долго.</param>
        /// <returns>Возвращает результат работы диалога ввода (<see cref="Telbetor.UI.InputBoxResult"/>) как флаг нажатия 
        /// пользователем кнопки "OK" или "Cancel" диалога.</returns>
        public abstract InputBoxResult GetDouble(ValidateDecimal decimalValidationRule, bool showCancel, [System.ComponentModel.Localizable(true)] string message, [System.ComponentModel.Localizable(true)] string invalidDataText, uint leftTime);


        /// <summary>
        /// Отображает диалоговое окно ввода списка нескольких числовых значений (Double).
        /// </summary>
        /// <param name="decimalEntryParameters">Список целевых числовых значений с их правилами проверки 
        /// и соответствующими надписями, для внесения в диалоговое окно ввода 
        /// параметра (<see cref="Telbetor.Data.IncomparablePair<string, ValidateDecimal>"/>).</param>
        /// <param name="defaultValues">Список числовых значений для инициализации полей ввода.</param>
        /// <param name="showCancel">Флаг отображения кнопки "Cancel" диалогового окна.</param>
        /// <param name="message">Сообщение, для выдачи в поле 
        /// "Caption" диалогового окна (Header of InputBox). 
        /// Текст, выдаваемый в этом поле показывает пользователю какие значения и с какой целью он должен ввести.</param>
        /// <param name="invalidDataText">Текст, выдаваемый в случае отказа пользователя от введения скорректированных данных 
        /// в диалоге ввода.</param>
        /// <returns>Возвращает результат работы диалога ввода (<see cref="Telbetor.UI.InputBoxResult"/>) как флаг нажатия 
        /// пользователем кнопки "OK" или "Cancel" диалога.</returns>
        public abstract InputBoxResult GetDoubles(IncomparablePair<string, ValidateDecimal>[] decimalEntryParameters, double[] defaultValues, bool showCancel, [System.ComponentModel.Localizable(true)] string message, [System.ComponentModel.Localizable(true)] string invalidDataText);


        /// <summary>
        /// Отображает диалоговое окно ввода списка нескольких числовых значений (Double).
        /// </summary>
        /// <param name="decimalEntryParameters">Список пар: целевое числовое значение с его правилом проверки 
        /// и соответствующей надписью, структур для внесения в диалоговое окно ввода 
        /// параметра (<see cref="Telbetor.Data.IncomparablePair<string, ValidateDecimal>"/>).</param>
        /// <param name="showCancel">Флаг отображения кнопки "Cancel" диалогового окна.</param>
        /// <param name="message">Сообщение, для выдачи в поле 
        /// "Caption" диалогового окна (Header of InputBox). 
        /// Текст, выдаваемый в этом поле показывает пользователю какие значения и с какой целью он должен ввести.</param>
        /// <param name="invalidDataText">Текст, выдаваемый в случае отказа пользователя от введения скорректированных данных 
        /// в диалоге ввода.</param>
        /// <returns>Возвращает результат работы диалога ввода (<see cref="Telbetor.UI.InputBoxResult"/>) как флаг нажатия 
        /// пользователем кнопки "OK" или "Cancel" диалога.</returns>
        public abstract InputBoxResult GetDoubles(IncomparablePair<string, ValidateDecimal>[] decimalEntryParameters, bool showCancel, [System.ComponentModel.Localizable(true)] string message, [System.ComponentModel.Localizable(true)] string invalidDataText);


        /// <summary>
        /// Отображает диалоговое окно ввода целочисленного значения (Int32).
        /// </summary>
        /// <param name="intValidationRule">Правило проверки значения (<see cref="Telbetor.Security.ValidateInt"/>).</param>
        /// <param name="showCancel">Флаг отображения кнопки "Cancel" диалогового окна.</param>
        /// <param name="message">Сообщение, для выдачи в поле 
        /// "Caption" диалогового окна (Header of InputBox). 
        /// Текст, выдаваемый в этом поле показывает пользователю какое значение и с какой целью он должен ввести.</param>
        /// <param name="invalidDataText">Текст, выдаваемый в случае отказа пользователя от введения скорректированных данных в диалоге ввода.</param>
        /// <returns>Возвращает результат работы диалога ввода (<see cref="Telbetor.UI.InputBoxResult"/>) как флаг нажатия 
        /// пользователем кнопки "OK" или "Cancel" диалога.</returns>
        public abstract InputBoxResult GetInt(ValidateInt intValidationRule, bool showCancel, [System.ComponentModel.Localizable(true)] string message, [System.ComponentModel.Localizable(true)] string invalidDataText);


        /// <summary>
        /// Отображает диалоговое окно ввода целочисленного значения (Int32) с ограниченным временем жизни.
        /// </summary>
        /// <param name="intValidationRule">Правило проверки значения (<see cref="Telbetor.Security.ValidateInt"/>).</param>
        /// <param name="showCancel">Флаг отображения кнопки "Cancel" диалогового окна.</param>
        /// <param name="message">Сообщение, для выдачи в поле 
        /// "Caption" диалогового окна (Header of InputBox). 
        /// Текст, выдаваемый в этом поле показывает пользователю какое значение и с какой целью он должен ввести.</param>
        /// <param name="invalidDataText">Текст, выдаваемый в случае отказа пользователя от введения скорректированных данных в диалоге ввода.</param>
        /// <param name="leftTime">Время жизни диалогового окна ввода в секундах. 
        /// Время 0 - диалоговое окно будет существовать бесконечно долго.</param>
        /// <returns>Возвращает результат работы диалога ввода (<see cref="Telbetor.UI.InputBoxResult"/>) как флаг нажатия 
        /// пользователем кнопки "OK" или "Cancel" диалога.</returns>
        public abstract InputBoxResult GetInt(ValidateInt intValidationRule, bool showCancel, [System.ComponentModel.Localizable(true)] string message, [System.ComponentModel.Localizable(true)] string invalidDataText, uint leftTime);


        /// <summary>
        /// Отображает диалоговое окно ввода строкового значения.
        /// </summary>
        /// <param name="stringValidationRule">Правило строковой проверки значения (<see cref="Telbetor.Security.ValidateString"/>).</param>
        /// <param name="charValidationRule">Правило символной проверки значения (<see cref="Telbetor.Security.ValidateChar"/>)
        /// для форматирования ввода.</param>
        /// <param name="showCancel">Флаг отображения кнопки "Cancel" диалогового окна.</param>
        /// <param name="message">Сообщение, для выдачи в поле 
        /// "Caption" диалогового окна (Header of InputBox). 
        /// Текст, выдаваемый в этом поле показывает пользователю какие значения и с какой целью он должен ввести.</param>
        /// <param name="invalidDataText">Текст, выдаваемый в случае отказа пользователя 
        /// от введения скорректированных данных в диалоге ввода.</param>
        /// <param name="maxLength">Максимальная длина строки.</param>
        /// <returns>Возвращает результат работы диалога ввода (<see cref="Telbetor.UI.InputBoxResult"/>) 
        /// как флаг нажатия пользователем кнопки "OK" или "Cancel" диалога.</returns>
        public abstract InputBoxResult GetString(ValidateString stringValidationRule, ValidateChar charValidationRule, bool showCancel, [System.ComponentModel.Localizable(true)] string message, [System.ComponentModel.Localizable(true)] string invalidDataText, int maxLength);


        /// <summary>
        /// Выполняет процедуру, отображая сообщение.
        /// </summary>
        /// <param name="backgroundProcedure">Исполняемая процедура.</param>
        /// <param name="message">Выводимое на экран сообщение.</param>
        public abstract void Run(BackgroundProcedure backgroundProcedure, [System.ComponentModel.Localizable(true)] string message);


        /// <summary>
        /// Выполняет процедуру, обмениваясь информацией через <see cref="BackgroundProcedureMessenger"/>.
        /// </summary>
        /// <param name="backgroundProcedure">Исполняемая процедура.</param>
        /// <param name="messenger"><see cref="BackgroundProcedureMessenger"/>.</param>
        public abstract void Run(BackgroundProcedure backgroundProcedure, BackgroundProcedureMessenger messenger);


        /// <summary>
        /// Выполняет процедуру <see cref="Telbetor.ComponentModel.BackgroundProcedure"/> с отображением прогресса
        /// её хода в полосе прогресса, выдавая она значения (в процентах) прогресса.
        /// </summary>
        /// <param name="backgroundProcedure">Исполняемая процедура, выдающая при завершении прогресс в процентах.</param>
        /// <param name="message">Выводимое поверх полосы прогресса сообщение.</param>
        public abstract void RunWithProgress(Telbetor.ComponentModel.BackgroundProcedureWithProgress backgroundProcedure, string message);


        /// <summary>
        /// Выполняет процедуру <see cref="Telbetor.ComponentModel.BackgroundProcedure"/> с отображением прогресса
        /// её хода в полосе прогресса с обмениваясь информацией через <see cref="BackgroundProcedureMessenger"/>.
        /// </summary>
        /// <param name="backgroundProcedure">Исполняемая процедура.</param>
        /// <param name="messenger"><see cref="BackgroundProcedureMessenger"/>.</param>
        public abstract void RunWithProgress(Telbetor.ComponentModel.BackgroundProcedureWithProgress backgroundProcedure, Telbetor.ComponentModel.BackgroundProcedureMessenger messenger);


        /// <summary>
        /// Отображает диалог выбора одного из заданных значений.
        /// </summary>
        /// <param name="values">Список отображаемых значений.</param>
        /// <param name="showCancel">Флаг отображения кнопки "Cancel".</param>
        /// <param name="message">Сообщение, отображаемое в области заголовка диалога. </param>
        /// <param name="defaultSelectIndex">Значение индекса по умолчанию.
        /// Если указанный индекс выходит за границы массива, то подсвечивается первое значение из этого перечня.
        /// </param>
        /// <returns>Возвращает результат работы диалога выбора (<see cref="Telbetor.UI.InputBoxResult"/>).
        /// </returns>
        public abstract InputBoxResult SelectOne(string[] values, bool showCancel, [System.ComponentModel.Localizable(true)] string message, int defaultSelectIndex);


        /// <summary>
        /// Выводит на экран информацию с параметрами <see cref="Telbetor.Enums.MessageBoxButtonsCross"/> 
        /// и <see cref="Telbetor.Enums.SystemIconsCross"/>.
        /// </summary>
        /// <param name="info">Текст, выводимый в информационном сообщении.</param>
        /// <param name="buttons">Перечень кнопок в информационном сообщении (<see cref="Telbetor.Enums.MessageBoxButtonsCross"/>).</param>
        /// <param name="icon">Пиктограмма в информационном сообщении (<see cref="Telbetor.Enums.SystemIconsCross"/>).</param>
        /// <returns>Результат отображения (<see cref="Telbetor.Enums.DialogResultCross"/>).</returns>
        public abstract DialogResultCross ShowInfo([System.ComponentModel.Localizable(true)] string info, MessageBoxButtonsCross buttons, SystemIconsCross icon, bool confirmation = true);


        /// <summary>
        /// Возвращает ссылку на объект, используемый для управления работой процедуры.
        /// </summary>
        public virtual Telbetor.SF.Specialized.StepProcessSession<StepProcessSessionInfo, ProductSessionSettings, object> Session
        {
            // Virtual auto-property that derived controls may override. This class never assigns
            // it, so it stays null until a caller or an override supplies the session. Code that
            // reads it must not assume a value.
            get;
            // The setter is public and does no checks. Assigning null, or replacing the session,
            // is not prevented here.
            set;
        }


        /// <summary>
        /// Объект задержки.
        /// </summary>
        public virtual Timer Timer1ms
        {
            // Get-only auto-property with no initializer, so this base implementation always
            // returns null. With only System.Windows.Forms imported, the type is the Windows Forms
            // timer, whose Tick event runs on the UI thread. A derived control that uses the delay
            // timer has to override this property and return its own instance.
            get;
        }


        /// <summary>
        /// Ссылка на интерфейс без дополнительных кнопок.
        /// </summary>
        public virtual InfoBox InfoBox
        {
            // Same pattern as Timer1ms: there is no initializer and no setter, so the base always
            // returns null. A derived control must override it before anything uses the info box.
            get;
        }


        /// <summary>
        /// Ссылка на интерфейс с тремя дополнительными кнопками.
        /// </summary>
        public virtual InputBox InputBox
        {
            // Returns null in the base for the same reason. Derived controls that rely on an input
            // box must override it with their own instance.
            get;
        }


        /// <summary>
        /// Обновление ресурсов интерфейса для установленной локализации.
        /// </summary>
        public abstract void UpdateCultureSpecificResources();

        /// <summary>
        /// Writes a line part to the session log in the given colour.
        /// </summary>
        public abstract void Log(string info, Color color, bool newLine, bool bold);

        public void Log(string info, Color color, bool newLine)
        {
            Log(info, color, newLine, false);
        }

        public void Log(string info, bool newLine)
        {
            Log(info, Color.Black, newLine, false);
        }

        public void Log(string info)
        {
            Log(info, Color.Black, true, false);
        }

        /// <summary>
        /// Asks the operator to read the device display (<see cref="IInputBox.ReadUserInterface{TEnumFlags}"/>).
        /// </summary>
        public abstract UIModel<TEnumFlags> ReadUserInterface<TEnumFlags>((TEnumFlags, SymbolExpected, bool)[] expectedSymbols, string presetText) where TEnumFlags : struct, System.Enum;

        /// <summary>
        /// Shows what the operator must prepare before a step (messages and schema) and returns
        /// the operator's answer.
        /// </summary>
        public abstract DialogResultCross ShowRequirement(Requirement requirement, bool force);

        /// <summary>
        /// Получить идентификатор вида проверки из списка доступных
        /// </summary>
        /// <returns>Имя выбранного вида провкрки</returns>
        public abstract string GetSelectedCheckingVariantName();

        /// <summary>
        /// Установить список доступных видов проверки, запоминат признак видимости 
        /// видимости отключенных при создании процесса в SService.
        /// </summary>
        /// <param name="checkingVariants">Словарь с данными о видах проверки</param>
        public abstract void SetAvailableCheckingVariants(List<KeyValuePair<string, bool>> checkingVariants);
    }


    /*
     * Конвертер перечислений со стороны System.* и Telbetor.Enums.
     */
    static public class WindowsFormsConverter
    {
        /// <summary>
        /// Maps a Windows Forms dialog result to the DialogResultCross member of the same name, not
        /// the same numeric value, so the two enums may number their members differently. Only the
        /// eight members listed have a case. DialogResult.TryAgain, DialogResult.Continue and any
        /// integer cast to DialogResult outside these cases throw ArgumentOutOfRangeException.
        /// </summary>
        static public DialogResultCross Convert(DialogResult dialog)
        {
            switch(dialog)
            {
                case DialogResult.Abort:
                    return DialogResultCross.Abort;
                case DialogResult.Cancel:
                    return DialogResultCross.Cancel;
                case DialogResult.Ignore:
                    return DialogResultCross.Ignore;
                case DialogResult.No:
                    return DialogResultCross.No;
                // None converts to None rather than throwing, so a dialog closed without a result
                // still maps cleanly.
                case DialogResult.None:
                    return DialogResultCross.None;
                case DialogResult.OK:
                    return DialogResultCross.OK;
                case DialogResult.Retry:
                    return DialogResultCross.Retry;
                case DialogResult.Yes:
                    return DialogResultCross.Yes;
                // Reached for any value without an explicit case. The exception names the
                // parameter "dialog", the same as in all four Convert overloads.
                default:
                    throw new System.ArgumentOutOfRangeException("dialog");
            }
        }
        /// <summary>
        /// Reverse of the method above. For the eight shared members a round trip returns the
        /// starting value, e.g. Convert(Convert(DialogResult.Retry)) gives DialogResult.Retry. A
        /// member added to DialogResultCross needs a case here and in the other direction, or
        /// converting it throws.
        /// </summary>
        static public DialogResult Convert(DialogResultCross dialog)
        {
            switch (dialog)
            {
                case DialogResultCross.Abort:
                    return DialogResult.Abort;
                case DialogResultCross.Cancel:
                    return DialogResult.Cancel;
                case DialogResultCross.Ignore:
                    return DialogResult.Ignore;
                case DialogResultCross.No:
                    return DialogResult.No;
                case DialogResultCross.None:
                    return DialogResult.None;
                case DialogResultCross.OK:
                    return DialogResult.OK;
                case DialogResultCross.Retry:
                    return DialogResult.Retry;
                case DialogResultCross.Yes:
                    return DialogResult.Yes;
                default:
                    throw new System.ArgumentOutOfRangeException("dialog");
            }
        }
        /// <summary>
        /// Maps the six button sets listed, by name. MessageBoxButtons.CancelTryContinue has no
        /// case and throws ArgumentOutOfRangeException, so there is no fallback set for it.
        /// </summary>
        static public MessageBoxButtonsCross Convert(MessageBoxButtons dialog)
        {
            switch (dialog)
            {
                case MessageBoxButtons.AbortRetryIgnore:
                    return MessageBoxButtonsCross.AbortRetryIgnore;
                case MessageBoxButtons.OK:
                    return MessageBoxButtonsCross.OK;
                case MessageBoxButtons.OKCancel:
                    return MessageBoxButtonsCross.OKCancel;
                case MessageBoxButtons.RetryCancel:
                    return MessageBoxButtonsCross.RetryCancel;
                case MessageBoxButtons.YesNo:
                    return MessageBoxButtonsCross.YesNo;
                case MessageBoxButtons.YesNoCancel:
                    return MessageBoxButtonsCross.YesNoCancel;
                default:
                    throw new System.ArgumentOutOfRangeException("dialog");
            }
        }
        /// <summary>
        /// Reverse of the method above, over the same six members. All four methods share the name
        /// Convert, so the static type of the argument decides the direction of conversion.
        /// </summary>
        static public MessageBoxButtons Convert(MessageBoxButtonsCross dialog)
        {
            switch (dialog)
            {
                case MessageBoxButtonsCross.AbortRetryIgnore:
                    return MessageBoxButtons.AbortRetryIgnore;
                case MessageBoxButtonsCross.OK:
                    return MessageBoxButtons.OK;
                case MessageBoxButtonsCross.OKCancel:
                    return MessageBoxButtons.OKCancel;
                case MessageBoxButtonsCross.RetryCancel:
                    return MessageBoxButtons.RetryCancel;
                case MessageBoxButtonsCross.YesNo:
                    return MessageBoxButtons.YesNo;
                case MessageBoxButtonsCross.YesNoCancel:
                    return MessageBoxButtons.YesNoCancel;
                default:
                    throw new System.ArgumentOutOfRangeException("dialog");
            }
        }
    }
}
