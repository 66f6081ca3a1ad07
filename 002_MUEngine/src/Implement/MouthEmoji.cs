using UnityEngine;

namespace MUEngine.Implement
{
    /// <summary>
    /// Mouth shapes of an actor's face: each named face is a texture shown on the mouth renderer.
    /// Index -1 goes back to the renderer's own texture. A face stays until the next call, so loop
    /// needs nothing more.
    /// </summary>
    public class MouthEmoji : MonoBehaviour
    {
        public Renderer MouthRender;
        public string[] FaceNames = new string[0];
        public Texture[] Faces = new Texture[0];

        private Texture mDefault;
        private bool mDefaultSaved = false;

        public void SetFaces(string name, bool loop)
        {
            SetFaces(System.Array.IndexOf(FaceNames, name), loop);
        }

        public void SetFaces(int index, bool loop)
        {
            if (MouthRender == null)
            {
                return;
            }
            if (!mDefaultSaved)
            {
                mDefault = MouthRender.sharedMaterial != null ? MouthRender.sharedMaterial.mainTexture : null;
                mDefaultSaved = true;
            }

            int face = (index >= 0 && index < Faces.Length) ? index : -1;
            if (MouthRender.sharedMaterial != null)
            {
                MouthRender.sharedMaterial.mainTexture = face >= 0 ? Faces[face] : mDefault;
            }
        }
    }
}
