using UnityEngine;

namespace MUEngine.Editor.MUEngine.util
{
    /// <summary>
    /// One push: its definition and where it comes from and goes to.
    /// </summary>
    public class Force
    {
        public PhysicsForce def;
        public Vector3 src_position;
        public Vector3 dst_position;
    }
}
