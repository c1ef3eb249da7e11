namespace Telbetor.Devices.ElvaLix.Containers
{
    public class ErrorProgramContainer
    {
        /// <summary>
        /// A null input leaves ErrorProgramValue, ErrorProgramFile and ErrorProgramLine null, and
        /// the flag false.
        /// </summary>
        public ErrorProgramContainer(uint? errorProgram)
        {
            ErrorProgramValue = errorProgram;
            // The upper 16 bits hold the file and the lower 16 bits the line. For 0x00030015 that
            // gives file 3 and line 21.
            ErrorProgramFile = (ushort?)(errorProgram >> ErrorProgramOffsetFileId);
            ErrorProgramLine = (ushort?)(errorProgram & ErrorProgramMaskLineId);
            // The flag is set only when all upper 16 bits are set, meaning the file part equals
            // 0xFFFF.
            IsSmsContainersError = (ErrorProgramValue & ErrorProgramSmsContainersMask) == ErrorProgramSmsContainersMask;
        }

        public readonly uint? ErrorProgramValue;
        public readonly ushort? ErrorProgramFile;
        public readonly ushort? ErrorProgramLine;
        public readonly bool IsSmsContainersError;

        private const int ErrorProgramOffsetFileId = 0x10;
        private const int ErrorProgramMaskLineId = 0xFFFF;
        private const uint ErrorProgramSmsContainersMask = 0xFFFF0000;
    }
}
