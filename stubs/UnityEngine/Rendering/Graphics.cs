// Stand-in for Unity's UnityEngine.Graphics and Gizmos (host engine API): Blit copies stored pixels, nothing is drawn. Own code.
namespace UnityEngine
{
    public static class Graphics
    {
        // The material's shader is not run: the destination receives the source pixels; a null destination is the screen.
        public static void Blit(Texture source, RenderTexture dest)
        {
            CopyPixels(source, dest);
        }

        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
            CopyPixels(source, dest);
        }

        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass)
        {
            CopyPixels(source, dest);
        }

        private static void CopyPixels(Texture source, RenderTexture dest)
        {
            RenderTexture.active = dest;
            if (source == null || dest == null)
            {
                return;
            }
            dest.CopyFrom(source);
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }

        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawIcon(Vector3 center, string name)
        {
        }
    }
}
