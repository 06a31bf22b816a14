// Stand-in for UnityEngine.Bounds and Mesh (Unity engine): an axis-aligned box, and a mesh reduced to its
// bounds, which are in the mesh's local space as in Unity (no vertices: nothing is drawn).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Bounds
    {
        private Vector3 m_Center;
        private Vector3 m_Extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            m_Center = center;
            m_Extents = size * 0.5f;
        }

        public Vector3 center => m_Center;

        public Vector3 min => m_Center - m_Extents;

        public Vector3 max => m_Center + m_Extents;
    }

    public sealed class Mesh : Object
    {
        /// <summary>The box around the vertices, in the mesh's local space; the host sets it.</summary>
        public Bounds bounds { get; set; }
    }
}
