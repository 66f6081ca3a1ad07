/*
 * Animator layers numbered explicitly, from Base 0 to WholeOverLayer 3.
 */
namespace MUEngine
{
    public enum AnimatorLayerType
    {
        Base = 0,
        Up = 1,
        Over = 2,
        WholeOverLayer = 3
    };
}
