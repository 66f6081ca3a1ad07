// Stand-in for Unity's UnityEngine.Camera (host engine API): plain state and real projection maths, nothing is drawn. Own code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public delegate void CameraCallback(Camera cam);

        internal static CameraCallback onPreCull;
        internal static CameraCallback onPreRender;
        public static CameraCallback onPostRender;

        private static Camera s_Current;

        // A new camera's view, as the host starts it.
        private float m_FieldOfView = 60f;
        private float m_Near = 0.3f;
        private float m_Far = 1000f;
        private float m_Aspect = -1f;
        private Rect m_Rect = new Rect(0f, 0f, 1f, 1f);
        private bool m_CustomProjection;
        private Matrix4x4 m_Projection = Matrix4x4.identity;
        private bool m_CustomWorldToCamera;
        private Matrix4x4 m_WorldToCamera = Matrix4x4.identity;
        private Shader m_ReplacementShader;
        private string m_ReplacementTag;

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Object o in FindObjectsOfType(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public float fieldOfView
        {
            get { return m_FieldOfView; }
            set { m_FieldOfView = value; }
        }

        public float nearClipPlane
        {
            get { return m_Near; }
            set { m_Near = value; }
        }

        public float farClipPlane
        {
            get { return m_Far; }
            set { m_Far = value; }
        }

        public bool orthographic { get; set; }

        public float orthographicSize { get; set; }

        // Follows the pixel size of the view until set; ResetAspect goes back to that.
        public float aspect
        {
            get
            {
                if (m_Aspect > 0f)
                {
                    return m_Aspect;
                }
                Rect r = pixelRect;
                return r.height > 0f ? r.width / r.height : 1f;
            }
            set { m_Aspect = value; }
        }

        public float depth { get; set; }

        public int cullingMask { get; set; } = -1;

        public CameraClearFlags clearFlags { get; set; }

        public Color backgroundColor { get; set; }

        public RenderTexture targetTexture { get; set; }

        public DepthTextureMode depthTextureMode { get; set; }

        public bool allowHDR { get; set; }

        public bool allowMSAA { get; set; }

        public bool useOcclusionCulling { get; set; }

        public Rect pixelRect
        {
            get
            {
                float w = TargetWidth;
                float h = TargetHeight;
                float xMin = Mathf.Clamp01(m_Rect.xMin);
                float yMin = Mathf.Clamp01(m_Rect.yMin);
                float xMax = Mathf.Clamp01(m_Rect.xMax);
                float yMax = Mathf.Clamp01(m_Rect.yMax);
                return new Rect(xMin * w, yMin * h, Math.Max(0f, xMax - xMin) * w, Math.Max(0f, yMax - yMin) * h);
            }
            set
            {
                float w = TargetWidth;
                float h = TargetHeight;
                if (w > 0f && h > 0f)
                {
                    m_Rect = new Rect(value.x / w, value.y / h, value.width / w, value.height / h);
                }
            }
        }

        public int pixelWidth
        {
            get { return (int)Math.Round(pixelRect.width); }
        }

        public int pixelHeight
        {
            get { return (int)Math.Round(pixelRect.height); }
        }

        private float TargetWidth
        {
            get { return targetTexture != null ? targetTexture.width : Screen.width; }
        }

        private float TargetHeight
        {
            get { return targetTexture != null ? targetTexture.height : Screen.height; }
        }

        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (m_CustomProjection)
                {
                    return m_Projection;
                }
                if (orthographic)
                {
                    float halfH = orthographicSize;
                    float halfW = halfH * aspect;
                    return Matrix4x4.Ortho(-halfW, halfW, -halfH, halfH, m_Near, m_Far);
                }
                return Matrix4x4.Perspective(m_FieldOfView, aspect, m_Near, m_Far);
            }
            set
            {
                m_Projection = value;
                m_CustomProjection = true;
            }
        }

        // Camera space looks down -z, as in OpenGL.
        public Matrix4x4 worldToCameraMatrix
        {
            get
            {
                if (m_CustomWorldToCamera)
                {
                    return m_WorldToCamera;
                }
                Transform t = transform;
                Matrix4x4 camToWorld = t == null ? Matrix4x4.identity : Matrix4x4.TRS(t.position, t.rotation, Vector3.one);
                return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * camToWorld.inverse;
            }
            set
            {
                m_WorldToCamera = value;
                m_CustomWorldToCamera = true;
            }
        }

        public Matrix4x4 cameraToWorldMatrix
        {
            get { return worldToCameraMatrix.inverse; }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 cam = worldToCameraMatrix.MultiplyPoint(position);
            Vector4 clip = projectionMatrix * new Vector4(cam.x, cam.y, cam.z, 1f);
            float w = clip.w == 0f ? 1e-7f : clip.w;
            return new Vector3((clip.x / w + 1f) * 0.5f, (clip.y / w + 1f) * 0.5f, -cam.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(position));
        }

        internal Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            float x = r.width == 0f ? 0f : (position.x - r.x) / r.width;
            float y = r.height == 0f ? 0f : (position.y - r.y) / r.height;
            return new Vector3(x, y, position.z);
        }

        internal Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }

        // The ray starts on the near plane and points through the given viewport position.
        internal Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 near;
            Vector3 far;
            ViewportLine(position, out near, out far);
            Matrix4x4 toWorld = cameraToWorldMatrix;
            Vector3 origin = toWorld.MultiplyPoint(near);
            Vector3 end = toWorld.MultiplyPoint(far);
            return new Ray(origin, (end - origin).normalized);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(ScreenToViewportPoint(position));
        }

        // The camera-space points on the near and far planes under a viewport position.
        private void ViewportLine(Vector3 viewport, out Vector3 near, out Vector3 far)
        {
            Matrix4x4 inv = projectionMatrix.inverse;
            float nx = viewport.x * 2f - 1f;
            float ny = viewport.y * 2f - 1f;
            Vector4 n = inv * new Vector4(nx, ny, -1f, 1f);
            Vector4 f = inv * new Vector4(nx, ny, 1f, 1f);
            near = new Vector3(n.x / n.w, n.y / n.w, n.z / n.w);
            far = new Vector3(f.x / f.w, f.y / f.w, f.z / f.w);
        }

        // Nothing is drawn: the camera's render callbacks run, and image effects pass a blank frame to the target.
        public void Render()
        {
            RenderOnce();
        }

        /// <summary>
        /// The shader and tag are only held in fields while the callbacks and image effects run,
        /// and no object is drawn with them; Unity renders the scene with the replacement shader.
        /// </summary>
        public void RenderWithShader(Shader shader, string replacementTag)
        {
            Shader keptShader = m_ReplacementShader;
            string keptTag = m_ReplacementTag;
            m_ReplacementShader = shader;
            m_ReplacementTag = replacementTag;
            try
            {
                RenderOnce();
            }
            finally
            {
                m_ReplacementShader = keptShader;
                m_ReplacementTag = keptTag;
            }
        }

        private void RenderOnce()
        {
            Camera previous = s_Current;
            s_Current = this;
            try
            {
                if (onPreCull != null)
                {
                    onPreCull(this);
                }
                SendToScripts("OnPreCull");
                if (onPreRender != null)
                {
                    onPreRender(this);
                }
                SendToScripts("OnPreRender");
                // Image effects run here, ahead of OnPostRender and the onPostRender callback.
                // Unity's documented order calls OnPostRender first and OnRenderImage after it.
                RunImageEffects();
                SendToScripts("OnPostRender");
                if (onPostRender != null)
                {
                    onPostRender(this);
                }
            }
            finally
            {
                s_Current = previous;
            }
        }

        private List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> result = new List<MonoBehaviour>();
            if (gameObject == null)
            {
                return result;
            }
            foreach (MonoBehaviour mb in gameObject.GetComponents<MonoBehaviour>())
            {
                if (mb != null && mb.enabled)
                {
                    result.Add(mb);
                }
            }
            return result;
        }

        private void SendToScripts(string message)
        {
            foreach (MonoBehaviour mb in Scripts())
            {
                EngineLoop.CallMessage(mb, message, null);
            }
        }

        private void RunImageEffects()
        {
            List<KeyValuePair<MonoBehaviour, MethodInfo>> effects = new List<KeyValuePair<MonoBehaviour, MethodInfo>>();
            foreach (MonoBehaviour mb in Scripts())
            {
                MethodInfo m = FindRenderImage(mb.GetType());
                if (m != null)
                {
                    effects.Add(new KeyValuePair<MonoBehaviour, MethodInfo>(mb, m));
                }
            }
            if (effects.Count == 0)
            {
                return;
            }
            int w = Math.Max(1, pixelWidth);
            int h = Math.Max(1, pixelHeight);
            RenderTexture source = RenderTexture.GetTemporary(w, h, 24);
            for (int i = 0; i < effects.Count; i++)
            {
                bool last = i == effects.Count - 1;
                RenderTexture destination = last ? targetTexture : RenderTexture.GetTemporary(w, h, 24);
                try
                {
                    effects[i].Value.Invoke(effects[i].Key, new object[] { source, destination });
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
                RenderTexture.ReleaseTemporary(source);
                source = destination;
            }
        }

        private static MethodInfo FindRenderImage(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod("OnRenderImage", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, new Type[] { typeof(RenderTexture), typeof(RenderTexture) }, null);
                if (m != null)
                {
                    return m;
                }
            }
            return null;
        }

        // Copies the other camera's settings, and its placement and layer.
        public void CopyFrom(Camera other)
        {
            if (other == null)
            {
                return;
            }
            m_FieldOfView = other.m_FieldOfView;
            m_Near = other.m_Near;
            m_Far = other.m_Far;
            m_Aspect = other.m_Aspect;
            m_Rect = other.m_Rect;
            m_CustomProjection = other.m_CustomProjection;
            m_Projection = other.m_Projection;
            m_CustomWorldToCamera = other.m_CustomWorldToCamera;
            m_WorldToCamera = other.m_WorldToCamera;
            m_ReplacementShader = other.m_ReplacementShader;
            m_ReplacementTag = other.m_ReplacementTag;
            orthographic = other.orthographic;
            orthographicSize = other.orthographicSize;
            depth = other.depth;
            cullingMask = other.cullingMask;
            clearFlags = other.clearFlags;
            backgroundColor = other.backgroundColor;
            targetTexture = other.targetTexture;
            depthTextureMode = other.depthTextureMode;
            allowHDR = other.allowHDR;
            allowMSAA = other.allowMSAA;
            useOcclusionCulling = other.useOcclusionCulling;
            if (transform != null && other.transform != null)
            {
                transform.position = other.transform.position;
                transform.rotation = other.transform.rotation;
                gameObject.layer = other.gameObject.layer;
            }
        }
    }
}
