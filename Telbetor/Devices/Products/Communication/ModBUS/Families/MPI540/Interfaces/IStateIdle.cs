/*
 * Declares one operation that puts the implementer into its idle state.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI540.Interfaces;

public interface IStateIdle
{
	void SetIdleState();
}
