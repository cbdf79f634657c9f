// Stand-in of the Unity engine: Camera (main = the one tagged MainCamera; plain projection math, draws nothing).
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        float m_Aspect = -1f;

        public static Camera main
        {
            get
            {
                foreach (var go in Engine.LiveObjects())
                    if (go.CompareTag("MainCamera") && go.activeInHierarchy)
                    {
                        var c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }

        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float depth { get; set; }
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public float aspect { get => m_Aspect > 0f ? m_Aspect : (float)Screen.width / Screen.height; set => m_Aspect = value; }

        float HalfHeight(float z) => orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5 * Math.PI / 180.0) * z;

        /// <summary>
        /// Maps over the whole screen and ignores rect, unlike Unity, which maps within the
        /// camera's pixel rect.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float h = HalfHeight(s.z);
            var l = new Vector3((s.x / Screen.width * 2f - 1f) * h * aspect, (s.y / Screen.height * 2f - 1f) * h, s.z);
            return transform.position + transform.rotation * l;
        }
    }
}
