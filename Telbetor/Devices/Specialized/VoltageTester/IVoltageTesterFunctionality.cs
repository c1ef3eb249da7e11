/*
 * Defines voltage tester control through numbered memories: store, load or read parameters and
 * results by memory number, run or abort tests, query process status and output voltage, and clear
 * or reset the device.
 */
namespace Telbetor.Devices.Specialized.VoltageTester;



public interface IVoltageTesterFunctionality

{

    void ExecuteTest();

    void AbortTest();



    void AddParameters(MemoryParameters parameters);



    void LoadFile(uint memoryNumber);



    MemoryParameters LoadParameters();

    MemoryParameters LoadParameters(uint memoryNumber);



    MemoryResult ReadMemoryResults(uint memoryNumber);



    RegisterResult CheckProcessStatus();

    void ClearRegisters();

    void ResetDevice();



    ManualTestResult GetTestResult();

    ManualTestResult GetTestResult(int testTime);



    double GetOutputVoltage();



    bool IsDcTester();

}
