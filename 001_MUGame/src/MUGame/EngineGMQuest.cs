/*
 * Graphics helpers: two methods set global shader colours by property name, and a holder creates a
 * GameObject carrying a mesh filter and renderer.
 */
using UnityEngine;
namespace MUGame
{
    public static class EngineGMQuest
    {
        public static void SetUIMainLightColor(float r, float g, float b)
        {
            // Alpha is fixed at 1, and the colour reaches every shader that reads this global
            // property.
            Shader.SetGlobalColor("_mLightColor", new Color(r,g,b,1));
        }
        public static void SetUIAmbientColor(float r, float g, float b)
        {
            Shader.SetGlobalColor("_CustomAmbient", new Color(r, g, b, 1));
        }
    }
    public class FanshapeMeshItem
    {
        public GameObject gameObjce;
        public MeshFilter meshFilter;
        public MeshRenderer meshRender;
        public Mesh mesh;
        public FanshapeMeshItem()
        {
            gameObjce = new GameObject();
            meshFilter = gameObjce.AddComponent<MeshFilter>();
            meshRender = gameObjce.AddComponent<MeshRenderer>();
            mesh = meshFilter.mesh;
        }
    }
}
