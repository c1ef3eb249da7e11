/*
 * Numbers the minus, digit and dot classes from 1, with 0 meaning no symbol, so d0 is 2 rather
 * than 0.
 */
namespace Telbetor.Devices.Specialized.DeepLearningComputerVision.Jetson.Px
{
    public enum NumericSymbols
    {
        None = 0,
        minus = 1,
        d0 = 2,
        d1 = 3,
        d2 = 4,
        d3 = 5,
        d4 = 6,
        d5 = 7,
        d6 = 8,
        d7 = 9,
        d8 = 10,
        d9 = 11,
        dot = 12
    }
}
