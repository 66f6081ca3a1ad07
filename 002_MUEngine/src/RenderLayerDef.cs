/*
 * Fixed Unity layer numbers from 8 to 31. Unity allows layers 0 to 31, and a mask for one layer is
 * 1 << value, so RL_ACTOR 28 gives 0x10000000.
 */
namespace MUEngine
{
    public static class RenderLayerDef
    {
        public const int RL_SCN_OBJ = 8;
        public const int RL_HeightMap = 13;
        public const int RL_TERRAIN = 14;
        public const int RL_UI = 15;
        public const int RL_3DUI = 16;
        public const int RL_UI_MODEL = 17;
        public const int RL_MAIN_PLAYER = 21;
        public const int RL_COLLIDER = 22;
        public const int RL_LIGHT_FACE = 23;
        public const int RL_WALK_SURFACE = 24;
        public const int Shadow_Light_Face = 25;
        public const int RL_FAKE_SHADOW = 27;
        public const int RL_ACTOR = 28;
        public const int RL_EFFECT = 29;
        public const int RL_CAMERA_COLLIDER = 30;   //摄像机碰撞检测layer
        /// <summary>
        /// Blade_Light is the top layer, so 1 &lt;&lt; Blade_Light sets the int sign bit and reads
        /// as negative.
        /// </summary>
        public const int Blade_Light = 31;
    }
}
