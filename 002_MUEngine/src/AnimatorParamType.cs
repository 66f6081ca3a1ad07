namespace MUEngine
{
    /// <summary>
    /// One value per setter on IGOEActorAnimPlayer: SetAnimatorBool, SetAnimatorInt and
    /// SetAnimatorFloat.
    /// </summary>
    public enum AnimatorParamType
    {
        TypeBool = 0,   //bool 类型
        TypeInt = 1,    //int 类型
        TypeFloat = 2   //float 类型
    };
}
