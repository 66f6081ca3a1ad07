// Stand-in for Unity's UnityEngine.Joint and CharacterJoint (host engine API): plain state, nothing is simulated. Own code.
namespace UnityEngine
{
    /// <summary>A joint's settings, stored; nothing is held together.</summary>
    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }
    }

    public class CharacterJoint : Joint
    {
    }
}
