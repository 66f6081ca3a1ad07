// Stand-in for Unity's UnityEngine.Joint, CharacterJoint and SoftJointLimit (host engine API): plain state, nothing is simulated. Own code.
namespace UnityEngine
{
    public struct SoftJointLimit
    {
        private float m_Limit;
        private float m_Bounciness;
        private float m_ContactDistance;

        public float limit
        {
            get { return m_Limit; }
            set { m_Limit = value; }
        }

        public float bounciness
        {
            get { return m_Bounciness; }
            set { m_Bounciness = value; }
        }

        public float contactDistance
        {
            get { return m_ContactDistance; }
            set { m_ContactDistance = value; }
        }
    }

    public struct SoftJointLimitSpring
    {
        private float m_Spring;
        private float m_Damper;

        public float spring
        {
            get { return m_Spring; }
            set { m_Spring = value; }
        }

        public float damper
        {
            get { return m_Damper; }
            set { m_Damper = value; }
        }
    }

    /// <summary>A joint's settings, stored; nothing is held together.</summary>
    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }

        public Vector3 axis { get; set; } = Vector3.right;

        public Vector3 anchor { get; set; }

        public Vector3 connectedAnchor { get; set; }

        public bool autoConfigureConnectedAnchor { get; set; } = true;

        public float breakForce { get; set; } = float.PositiveInfinity;

        public float breakTorque { get; set; } = float.PositiveInfinity;

        public bool enableCollision { get; set; }

        public bool enablePreprocessing { get; set; } = true;

        public float massScale { get; set; } = 1f;

        public float connectedMassScale { get; set; } = 1f;

        public Vector3 currentForce
        {
            get { return Vector3.zero; }
        }

        public Vector3 currentTorque
        {
            get { return Vector3.zero; }
        }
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

        public Vector3 swingAxis { get; set; } = Vector3.up;

        public SoftJointLimit lowTwistLimit { get; set; }

        public SoftJointLimit highTwistLimit { get; set; }

        public SoftJointLimit swing1Limit { get; set; }

        public SoftJointLimit swing2Limit { get; set; }

        public SoftJointLimitSpring twistLimitSpring { get; set; }

        public SoftJointLimitSpring swingLimitSpring { get; set; }

        public bool enableProjection { get; set; }

        public float projectionDistance { get; set; } = 0.1f;

        public float projectionAngle { get; set; } = 180f;
    }
}
