/*
 * Three animator mask choices with explicit values 0 to 2.
 */
namespace MUEngine
{
    public enum AnimatorMaskType
    {
        none = 0,
        up = 1,
        over = 2
    };
}
