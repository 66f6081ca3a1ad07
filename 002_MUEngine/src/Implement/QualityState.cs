/*
 * Values are explicit: Easy is 2 and Hard is 1, so they do not follow declaration order.
 */
namespace MUEngine.Implement
{
    public enum QualityState
    {
        SaveState = 0,
        EasyState = 2,
        HardState = 1,
        CommonState = 3
    }
}
