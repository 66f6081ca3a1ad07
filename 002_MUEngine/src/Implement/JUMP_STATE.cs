/*
 * Internal jump phase: none is 0, followed by up and then down.
 */
namespace MUEngine.Implement
{
    enum JUMP_STATE
    {
        JUMP_NO = 0,
        JUMP_UP,
        JUMP_DOWN,
    }
}
