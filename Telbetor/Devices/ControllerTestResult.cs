namespace Telbetor.Devices
{
    /// <summary>
    /// Class that defines the controller test result
    /// </summary>
    public class ControllerTestResult
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ControllerTestResult()
        {
            // Starts as a failed result with no message until a test fills it in.
            this.TestMessage = string.Empty;
            this.TestResult = false;
        }

        /// <summary>
        /// Get or sets the resulted message
        /// </summary>
        public string TestMessage { get; set; }

        /// <summary>
        /// Get or sets the result
        /// </summary>
        public bool TestResult { get; set; }
    }
}
