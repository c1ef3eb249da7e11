/*
 * Defines manual voltage tester control: configure a DCW test, execute or abort it, read its
 * result, check for errors, clear registers, or reset the device.
 */
namespace Telbetor.Devices.Specialized.VoltageTester;



public interface IManualVoltageTesterFunctionality

{

    void ExecuteTest();

    void AbortTest();

    

    void CheckError();



    void SetTestDCW(double voltage,

                    double currentLimitHigh,

                    double currentLimitLow,

                    double rampTime,

                    double testTime);



    ManualTestResult GetTestResult();



    void ClearRegisters();

    void ResetDevice();

}
