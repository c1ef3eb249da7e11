/*
 * Pairs a clearing action with string getters for one instruction and an array of progress lines.
 */
namespace Telbetor.Devices.Products.Major.Others.PVM.Interfaces;

public interface IClearCriticalErrors
{
    void ClearCriticalErrors();
    string GetInstructionForClearErrors();
    string[] GetAdditionalProgressInfo();
}
