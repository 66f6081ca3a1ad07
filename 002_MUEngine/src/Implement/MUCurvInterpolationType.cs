/*
 * Curve segment interpolation: constant, linear or Bezier, valued 0 to 2.
 */
namespace MUEngine.Implement
{
    public enum MUCurvInterpolationType
    {
        Const,
        Linear,
        Bezier
    }
}
