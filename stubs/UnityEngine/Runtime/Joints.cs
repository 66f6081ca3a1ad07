// Stand-in for Unity's UnityEngine.Joint, CharacterJoint and SoftJointLimit (host engine API): plain state, nothing is simulated. Own code.
namespace UnityEngine
{
    public struct SoftJointLimit
    {
        private float m_Limit;

        public float limit
        {
            get { return m_Limit; }
            set { m_Limit = value; }
        }
    }

    /// <summary>A joint's settings, stored; nothing is held together.</summary>
    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }
    }

    public class CharacterJoint : Joint
    {
        public CharacterJoint()
        {
            SoftJointLimit low = new SoftJointLimit();
            low.limit = -20f;
            lowTwistLimit = low;
            SoftJointLimit high = new SoftJointLimit();
            high.limit = 70f;
            highTwistLimit = high;
            SoftJointLimit swing = new SoftJointLimit();
            swing.limit = 40f;
            swing1Limit = swing;
            swing2Limit = swing;
        }

        public SoftJointLimit lowTwistLimit { get; set; }

        public SoftJointLimit highTwistLimit { get; set; }

        public SoftJointLimit swing1Limit { get; set; }

        public SoftJointLimit swing2Limit { get; set; }
    }
}
