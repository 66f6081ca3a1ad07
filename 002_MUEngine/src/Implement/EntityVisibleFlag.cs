/*
 * Internal visibility sources numbered 0 to 5 as plain indices, not bits.
 */
namespace MUEngine.Implement
{
    enum EntityVisibleFlag
    {
        Custom = 0,
        Logic = 1,
        ACT = 2,
        PlrCompCreateVisible = 3,
        CompParentVisible = 4,
        PlrComp = 5
    }
}
