/*
 * Numbers the letter classes from 1, with 0 meaning no letter.
 */
namespace Telbetor.Devices.Specialized.DeepLearningComputerVision.Jetson.Px
{
    public enum TextSymbols
    {
        None = 0,
        e = 1,
        r = 2,
        l = 3,
        c = 4,
        o = 5,
        n = 6,
        t = 7
    }
}
