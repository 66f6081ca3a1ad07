/*
 * Switches an actor's child rigidbodies and colliders between active physics and frozen, and
 * applies knockback impulses or ragdoll forces. EnablePhysics and EnableCollid store the wanted
 * state and apply it to every child component when a GameObject exists. OnLoadGameObject applies
 * the stored state again after a load, scaling masses by Weight first. The force methods add a
 * rigidbody, a box collider or a ragdoll and set mDestroyPhysics. DeletePhysics does nothing until
 * that flag is set, then strips those components.
 */
using UnityEngine;
using MUEngine.Editor.MUEngine.util;

namespace MUEngine.Implement
{
    internal class MUEntityPhysicsComponent : MUEntityComponent
    {
        bool mEnableCollid = false;
        bool mEnablePhysics = false;
        /// <summary>
        /// Set only by the force methods; DeletePhysics checks it and never clears it.
        /// </summary>
        bool mDestroyPhysics = false;
        MeshCollider mMeshCollider = null;

        /// <summary>
        /// float.Epsilon is the smallest positive float, not zero. This class only stores and
        /// returns the value.
        /// </summary>
        float mCollisionRadius = float.Epsilon; //碰撞半径
        /// <summary>
        /// Weight is a percentage of mass: 100 leaves masses unchanged.
        /// </summary>
        float mWeight = 100f;
        public float Weight
        {
            get { return mWeight; }
            set { mWeight = value; }
        }

        public float CollisionRadius
        {
            get { return mCollisionRadius; }
            set { mCollisionRadius = value; }
        }

        public bool EnableCollid
        {
            get { return mEnableCollid; }
            set
            {
                // The setters act only on a change, but SetCollid and SetPhysics are public and
                // apply again even when the value is the same.
                if (mEnableCollid != value)
                {
                    SetCollid(value);
                }
            }
        }

        public MeshCollider Collider
        {
            get { return mMeshCollider; }
        }

        public bool EnablePhysics
        {
            get { return mEnablePhysics; }
            set
            {
                if (mEnablePhysics != value)
                {
                    SetPhysics(value);
                }
            }
        }

        internal override void OnLoadGameObject()
        {
            if (mEnablePhysics)
            {
                // SetWeight multiplies the current masses, so it runs just once per load and
                // before physics is switched on.
                SetWeight();
                SetPhysics(mEnablePhysics);
            }

            if (mEnableCollid)
            {
                SetCollid(mEnableCollid);
            }
        }

        void OnEnablePhysics(bool enable)
        {
            GameObject go = Entity.GameObject;
            if (go != null)
            {
                // Assumes the entity is an MUActorEntity; the as-cast is dereferenced without a
                // check.
                Animator ac = (Entity as MUActorEntity).Animator;
                if (ac != null)
                {
                    // AnimatePhysics makes the Animator step in the physics loop, in time with the
                    // rigidbodies.
                    ac.updateMode = enable ? AnimatorUpdateMode.AnimatePhysics : AnimatorUpdateMode.Normal;
                }

                // Colliders follow the physics switch here without changing mEnableCollid, so that
                // flag can differ from the colliders' real state.
                OnEnableCollid(enable);

                // Passing true includes inactive children.
                Rigidbody[] rbs = go.GetComponentsInChildren<Rigidbody>(true);
                foreach (Rigidbody rb in rbs)
                {
                    if (!enable)
                    {
                        rb.detectCollisions = false;
                        // Disabling freezes every axis, drops gravity and puts the body to sleep,
                        // so ragdoll parts hold still.
                        rb.constraints = RigidbodyConstraints.FreezeAll;
                        rb.useGravity = false;
                        rb.Sleep();
                    }
                    else
                    {
                        rb.detectCollisions = true;
                        rb.constraints = RigidbodyConstraints.None;
                        rb.useGravity = true;
                        rb.collisionDetectionMode = CollisionDetectionMode.Discrete;
                        rb.WakeUp();
                    }
                }
            }
        }

        public void SetPhysics(bool enable)
        {
            mEnablePhysics = enable;
            // With no GameObject, the value is only stored, and OnLoadGameObject applies it later.
            if (Entity.GameObject == null)
            {
                return;
            }

            OnEnablePhysics(enable);
        }

        public void SetCollid(bool enable)
        {
            mEnableCollid = enable;

            if (Entity.GameObject == null)
            {
                return;
            }

            OnEnableCollid(enable);
        }

        void OnEnableCollid(bool enable)
        {
            GameObject go = Entity.GameObject;
            // There is no null check on go here. Both callers check Entity.GameObject first.
            Collider[] colList = go.GetComponentsInChildren<Collider>(true);
            foreach (Collider c in colList)
            {
                c.enabled = enable;
            }
        }

        public void DeletePhysics()
        {
            if (mDestroyPhysics == false)
            {
                return;
            }
            GameObject go = Entity.GameObject;

            if (go != null)
            {
                RagdollBuilder rb = go.GetComponent<RagdollBuilder>();
                if (rb != null)
                    GameObject.DestroyObject(rb);

                Collider[] c = go.GetComponentsInChildren<Collider>(true);
                for (int i = 0; i < c.Length; ++i)
                    GameObject.DestroyObject(c[i]);

                // Joints are destroyed before the rigidbodies they depend on.
                CharacterJoint[] joints = go.GetComponentsInChildren<CharacterJoint>(true);
                for (int i = 0; i < joints.Length; ++i)
                    GameObject.DestroyObject(joints[i]);

                 Rigidbody[] rbs = go.GetComponentsInChildren<Rigidbody>(true);
                 for (int i = 0; i < rbs.Length; ++i)
                     GameObject.DestroyObject(rbs[i]);

                BoxCollider[] bcs = go.GetComponentsInChildren<BoxCollider>(true);
                for (int i = 0; i < bcs.Length; ++i)
                    GameObject.DestroyObject(bcs[i]);


            }

        }

        //施加力
        public void ApplyForce(float vertical, float horizon, Vector3 localForceDir, float mass = 2f, float drag = 1.8f)
        {
            Rigidbody rb = addRigid();

            // Only the horizontal part of localForceDir sets the direction, and its y is
            // overwritten. Example: dir (3,5,4), vertical 2, horizon 10 normalizes (3,4) to
            // (0.6,0.8), giving the force (6,2,8). A direction with zero x and z normalizes to
            // zero, leaving only the vertical push.
            Vector2 forceAngle = new Vector2(localForceDir.x, localForceDir.z);
            forceAngle = forceAngle.normalized;
            localForceDir.y = vertical;
            localForceDir.x = forceAngle.x * horizon;
            localForceDir.z = forceAngle.y * horizon;

            rb.mass = mass;
            rb.drag = drag;
            // An impulse changes velocity by force divided by mass at once. With the default mass
            // of 2, the (6,2,8) example gives a velocity of (3,1,4), which drag then slows.
            rb.AddForce(localForceDir, ForceMode.Impulse);
            mDestroyPhysics = true;
        }

        public void ApplyExplosionForce(float force, Vector3 explosionPos, float explosionRadius, float upwardsModifier, float mass = 2f, float drag = 1.8f)
        {
            Rigidbody rb = addRigid();
            rb.mass = mass;
            rb.drag = drag;
            rb.AddExplosionForce(force, explosionPos, explosionRadius, upwardsModifier, ForceMode.Impulse);
            mDestroyPhysics = true;
        }

        private Rigidbody addRigid()
        {
            // The bind point must exist, because ChestRoot is used below without a null check.
            Transform ChestRoot = Entity.GetBindPoint("Bip001");

            Rigidbody rb = Entity.GameObject.GetComponent<Rigidbody>();
            if (rb == null)
            {
                rb = Entity.GameObject.AddComponent<Rigidbody>();
                // Frozen rotation and the box size are set only on components created here; ones
                // that already exist keep their settings.
                rb.freezeRotation = true;
            }

            BoxCollider bc = ChestRoot.gameObject.GetComponent<BoxCollider>();
            if (bc == null)
            {
                bc = ChestRoot.gameObject.AddComponent<BoxCollider>();
                bc.size = new Vector3(0.3f, 0.79f, 1.76f);
            }

            return rb;
        }


        void RagdollCleanUpImmediately()
        {
        }

        /// <summary>
        /// 碰撞体--这个是编辑器用的
        /// </summary>
        public void CalcPhysices()
        {
            // Colliders are computed only when this call adds the builder; an existing builder is
            // left unchanged.
            RagdollBuilder rb = Entity.GameObject.GetComponent<RagdollBuilder>();
            if (rb == null)
            {
                rb = Entity.GameObject.AddComponent<RagdollBuilder>();
                rb.RagdollCalcColliders();
            }
        }

        public void AddPhysicsForce(Vector3 srcpos, float force, float force_adjust_y, float force_adjust_angle,
                            int force_type, int force_height, float force_if_top = 0.0f, float force_if_middle = 0.0f, float force_if_bottom = 0.0f)
        {
            //关闭动画机渲染  渲染主场景仅加物理效果
            Animator ac = (Entity as MUActorEntity).Animator;
            // The Animator is turned off so the ragdoll, not animation, drives the pose. An
            // existing builder is rebuilt in simplified form, and a new one gets the full build.
            ac.enabled = false;
            RagdollBuilder rb = Entity.GameObject.GetComponent<RagdollBuilder>();
            if (rb != null)
            {
                rb.RagdollBuildSimplify();
            }
            else
            {
                rb = Entity.GameObject.AddComponent<RagdollBuilder>();
                rb.RagdollBuild();
            }

            RigidbodyFull rbf = new RigidbodyFull(rb);

            Force force_object = new Force();
            force_object.def = new PhysicsForce();
            force_object.src_position = srcpos;
            force_object.dst_position = Entity.Position;

            // The ints are cast to the enums without a range check, so an unknown type value
            // reaches the default case.
            force_object.def.type = (ePhysicsForceType)force_type;              // 力度类型
            force_object.def.force = force;                                     // 力度
            force_object.def.force_adjust_y = force_adjust_y;                   // y轴方向浮动
            force_object.def.force_adjust_angle = force_adjust_angle;           // 沿力度方向偏移
            force_object.def.force_height = (ePhysicsForceHeight)force_height;  // 受力部分
            force_object.def.force_if_top = force_if_top;                       // up部分的比例,其余请参照代码
            force_object.def.force_if_middle = force_if_middle;
            force_object.def.force_if_bottom = force_if_bottom;

            switch (force_object.def.type)
            {
                case ePhysicsForceType.PHYSICS_FORCE_TYPE_TANGENT_LEFT:                 // 切线
                    {
                        // Crossing world up with the horizontal-ish line from source to body gives
                        // a sideways direction. Example: source at the origin and body at (0,0,1)
                        // gives cross((0,1,0),(0,0,10)) = (10,0,0), so left pushes toward (-1,0,0)
                        // and right toward (1,0,0).
                        Vector3 distance = rbf.position - srcpos;
                        Vector3 distance_norm = distance.normalized;

                        Vector3 up = rbf.position + new Vector3(0.0f, 1.0f, 0.0f);
                        Vector3 down = rbf.position + distance_norm * 10.0f;

                        Vector3 unity_vector = Vector3.Cross(up - rbf.position, down - rbf.position);
                        Vector3 force_direction = unity_vector.normalized;

                        Vector3 final_force_direction = -force_direction;
                        // force_adjust_y is added after normalizing, so a nonzero value makes the
                        // vector longer than 1 before it is scaled by force.
                        final_force_direction.y += force_adjust_y;

                        rbf.Apply(force_object, final_force_direction * force);
                        break;
                    }
                case ePhysicsForceType.PHYSICS_FORCE_TYPE_TANGENT_RIGHT:
                    {
                        Vector3 distance = rbf.position - srcpos;
                        Vector3 distance_norm = distance.normalized;

                        Vector3 up = rbf.position + new Vector3(0.0f, 1.0f, 0.0f);
                        Vector3 down = rbf.position + distance_norm * 10.0f;

                        Vector3 unity_vector = Vector3.Cross(up - rbf.position, down - rbf.position);
                        Vector3 force_direction = unity_vector.normalized;

                        Vector3 final_force_direction = force_direction;
                        final_force_direction.y += force_adjust_y;

                        rbf.Apply(force_object, final_force_direction * force);
                        break;
                    }
                case ePhysicsForceType.PHYSICS_FORCE_TYPE_DIRECTION:            // 方向力
                    {
                        Vector3 distance = rbf.position - srcpos;
                        Vector3 force_direction = distance.normalized;

                        force_direction.y += force_adjust_y;

                        // This rotates around world up by force_adjust_angle degrees after the y
                        // adjustment, so the added y is kept.
                        Quaternion rotation = Quaternion.AngleAxis(force_adjust_angle, Vector3.up);

                        force_direction = rotation * force_direction;

                        rbf.Apply(force_object, force_direction * force);
                        break;
                    }
                case ePhysicsForceType.PHYSICS_FORCE_TYPE_EXPLOSION:            // 爆炸力
                    {
                        // Here the direction runs from the entity's position, not from srcpos, to
                        // the ragdoll position.
                        Vector3 force_direction = (rbf.position - Entity.Position).normalized;
                        force_direction.y += force_adjust_y;

                        rbf.Apply(force_object, force_direction * force);
                        break;
                    }
                // An unknown type applies no force, but the Animator is already off and
                // mDestroyPhysics is still set.
                default:
                    {
                        break;
                    }
            }
            mDestroyPhysics = true;
        }

        void SetWeight()
        {
            Rigidbody[] rbody_arr = Entity.GameObject.GetComponentsInChildren<Rigidbody>(true);
            foreach (Rigidbody rbody in rbody_arr)
            {
                // Example: Weight 150 turns a mass of 2 into 3.
                rbody.mass *= Weight / 100f;
            }
        }
    }

}
