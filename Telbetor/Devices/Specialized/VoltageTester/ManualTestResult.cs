using Telbetor.Devices.Specialized.VoltageTester.GWINSTEKGPT9802;

namespace Telbetor.Devices.Specialized.VoltageTester;

/// <summary>
/// Manual test result class. It contains the result and test parameters.
/// </summary>
public class ManualTestResult
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ManualTestResult"/> class.
    /// </summary>
    /// <param name="manualTestType">Manual test type - AC or DC.</param>
    /// <param name="testResult">Test pased or not.</param>
    /// <param name="testVoltage">Test voltage.</param>
    /// <param name="testCurrent">Test current.</param>
    /// <param name="testTime">Test time.</param>
    public ManualTestResult(ManualTestTypes manualTestType, bool testResult, double testVoltage, double testCurrent,
        double testTime)
    {
        // Values are stored exactly as passed; no range check is made here, unlike the checks in
        // the frame builder.
        ManualTestType = manualTestType;
        TestResult = testResult;
        TestVoltage = testVoltage;
        TestCurrent = testCurrent;
        TestTime = testTime;
    }

    /// <summary>
    /// Every property keeps its default here (false, 0, and the enum's zero value), and the private
    /// setters stop outside code from setting them later.
    /// </summary>
    public ManualTestResult()
    {
    }

    /// <summary>
    /// Gets the manual test type - AC or DC.
    /// </summary>
    public ManualTestTypes ManualTestType { get; private set; }

    /// <summary>
    /// Gets the result os the test.
    /// </summary>
    public bool TestResult { get; private set; }

    /// <summary>
    /// Gets the test voltage.
    /// </summary>
    public double TestVoltage { get; private set; }

    /// <summary>
    /// Gets the test current.
    /// </summary>
    public double TestCurrent { get; private set; }

    /// <summary>
    /// Gets the test time.
    /// </summary>
    public double TestTime { get; private set; }
}
