namespace FaceMaker
{
    /// <summary>
    /// The face part a shaping value applies to. Lua hands the types in as numbers
    /// ((FaceType)(-1) means "no part being edited"); only the eyes have a name the engine tests.
    /// </summary>
    public enum FaceType
    {
        Eye = 0,
    }
}
