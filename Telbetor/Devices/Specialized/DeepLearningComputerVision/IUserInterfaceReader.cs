/*
 * Declares reading a UI model whose flags come from an enum type chosen by the caller.
 */
using Telbetor.Data;
using System;

namespace Telbetor.Devices.Specialized.DeepLearningComputerVision
{
    public interface IUserInterfaceReader<TEnumFlags> where TEnumFlags : struct, Enum
    {
        UIModel<TEnumFlags> GetUIModel();
    }
}
