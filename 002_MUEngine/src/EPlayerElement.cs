namespace MUEngine
{
    /// <summary>
    /// Parts run 0 to 9 and Count is 10; DefaultElement = -1 falls outside that range.
    /// </summary>
    public enum EPlayerElement
    {
        DefaultElement = -1,
        /// <summary>
        /// 头发
        /// </summary>
        HairElement = 0,
        /// <summary>
        /// 脸
        /// </summary>
        FaceElement,

        BodyElement=2,

        /// <summary>
        /// 后背
        /// </summary>
        BackElement,
        /// <summary>
        /// 武器
        /// </summary>
        WeaponElement,

        /// <summary>
        /// Other names the story code uses for the weapon in hand and the back slot.
        /// </summary>
        HAND = WeaponElement,
        GUNBACK = BackElement,

        WingElement=5,
        LeftWeaponElement=6,
        Leg = 7,
        Dart = 8,
        Xianqi = 9,

        /// <summary>
        /// Count must stay last so it equals the number of parts.
        /// </summary>
        Count
    }
}
