
/*
 * Defines a test parameter exchange: send parameters, receive them back as a typed result, fetch
 * the last results as floats, and start or stop a test.
 */
namespace Telbetor.Devices.Specialized.Testers.TesterPx.Interfaces
{
    public interface ITesterPxTestParameters<TTesterPxTestParameters>
        where TTesterPxTestParameters : TesterPxTestParameters, new()
    {
        void SendTestParamaters(TesterPxTestParameters testParameters);
        TesterPxTestParametersResult<TTesterPxTestParameters> ReceiveTestParamaters();

        float[] ReceiveLastTestResults();

        void StartTest();
        void StopTest();
    }
}
