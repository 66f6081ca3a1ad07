/*
 * Shader priorities spaced by ten: default 0, temp 10, buff 20.
 */
namespace MUEngine
{
    public enum EShaderPriority
    {
        DefaultShader = 0,
        TempShader = 10,
        BuffShader = 20
    };
}
