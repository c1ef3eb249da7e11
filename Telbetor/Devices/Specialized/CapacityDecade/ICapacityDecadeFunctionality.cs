/*
 * Declares setting capacitance and a voltage limit, both by reference, and discharging the object.
 */
namespace Telbetor.Devices.Specialized.CapacityDecade
{
    public interface ICapacityDecadeFunctionality
    {
        void SetCapacity(ref double Capacity, ref double Umax);
        void DischargeObject();
    }
}
