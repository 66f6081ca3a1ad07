/*
 * High to VeryLow are 0 to 2, LodCount is 3, and All is -1.
 */
namespace MUEngine
{
    public enum GOEActorElemLodLevel
    {
        High,
        Low,
        VeryLow,
        LodCount,

        All = -1,
    }
}
