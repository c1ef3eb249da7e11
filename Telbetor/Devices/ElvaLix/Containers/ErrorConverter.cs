/*
 * Turns a MeasurementsContainer's error ids and its program error code into text lines, each
 * prefixed with the device name in brackets. ConvertErrors first stores the split program code in
 * the static fields. It then formats each error id and appends at most one program-error line
 * built from those fields.
 */
using System.Collections.Generic;

namespace Telbetor.Devices.ElvaLix.Containers
{
    public static class ErrorConverter
    {
        /// <summary>
        /// These fields hold the values from the latest ConvertErrors call. ConvertErrorProgram
        /// reads them, so it only gives meaningful text after they are set.
        /// </summary>
        private static uint? ErrorProgramValue;

        private static ushort? ErrorProgramFile;

        private static ushort? ErrorProgramLine;

        private static bool IsSmsContainersError;

        public static List<string> ConvertErrors(string deviceName, MeasurementsContainer container, bool onlyProgramErrorValue = true)
        {
            var errorProgramContainer = new ErrorProgramContainer(container.ErrorProgram);
            ErrorProgramValue = errorProgramContainer.ErrorProgramValue;
            ErrorProgramFile = errorProgramContainer.ErrorProgramFile;
            ErrorProgramLine = errorProgramContainer.ErrorProgramLine;
            IsSmsContainersError = errorProgramContainer.IsSmsContainersError;

            var errors = new List<string>();
            container.Errors.ForEach(error => errors.Add(ConvertError(deviceName, error, container.GetValue<byte>(error))));

            var errorProgram = ErrorProgramValue.HasValue
                ? ConvertErrorProgram(deviceName, onlyProgramErrorValue)
                : default;
            if (errorProgram != null)
            {
                errors.Add(errorProgram);
            }

            return errors;
        }

        private static string ConvertErrorProgram(string deviceName, bool onlyErrorValue)
        {
            var header = IsSmsContainersError ? "ErrorSmsContainers" : "ErrorProgram";
            return onlyErrorValue
                ? $"[{deviceName}] [{header}] {ErrorProgramValue}"
                : $"[{deviceName}] [{header}]: file {ErrorProgramFile}, line {ErrorProgramLine}";
        }

        private static string ConvertError(string deviceName, IdValueEnum id, byte errorValue)
        {
            // A zero value is left out, so a byte of 4 gives "[dev] id 4" and a byte of 0 gives
            // just "[dev] id".
            return $"[{deviceName}] {id}" + (errorValue != 0 ? $" {errorValue}" : string.Empty);
        }
    }
}
