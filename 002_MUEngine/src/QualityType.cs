/*
 * Quality tiers rising from Low 0 to Perfect 3.
 */
namespace MUEngine
{
    public enum QualityType
    {
        Low = 0,
        Mid,
        High,
        Perfect,
    }
}
