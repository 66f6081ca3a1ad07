/*
 * Three quality test states: TestState 0, LowState 1, UpState 2.
 */
namespace MUEngine.Implement
{
    public enum QualityTestState
    {
        TestState,
        LowState,
        UpState
    }
}
