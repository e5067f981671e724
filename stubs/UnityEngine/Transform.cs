// Stand-in for the Unity engine (UnityEngine.Transform): the hierarchy (parent, children, Find by path)
// and the placement values the scripts set and read. Positions ignore parent rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        Transform parent_transform;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parent_transform; }
            set
            {
                if (parent_transform == value) return;
                bool was_active = gameObject.activeInHierarchy;
                if (was_active && (value == null ? false : !value.gameObject.activeInHierarchy)) SceneRunner.deactivate_tree(gameObject);
                Vector3 world = position;
                detach();
                if (value != null) attach(value);
                else SceneRunner.add_root(gameObject);
                // Only the world position is restored after reparenting. Unity's parent setter
                // also keeps world rotation and scale.
                position = world;
                if (!was_active) gameObject.awaken_tree();
            }
        }

        internal void attach(Transform new_parent)
        {
            SceneRunner.roots.Remove(gameObject);
            parent_transform = new_parent;
            new_parent.children.Add(this);
            set_in_scene(new_parent.gameObject.in_scene);
        }

        void set_in_scene(bool value)
        {
            gameObject.in_scene = value;
            foreach (Transform child in children) child.set_in_scene(value);
        }

        internal void detach()
        {
            if (parent_transform != null) parent_transform.children.Remove(this);
            parent_transform = null;
        }

        internal void copy_from(Transform source)
        {
            localPosition = source.localPosition;
            localRotation = source.localRotation;
            localScale = source.localScale;
        }

        public Transform root { get { return parent_transform == null ? this : parent_transform.root; } }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Vector3 position
        {
            get { return parent_transform == null ? localPosition : parent_transform.position + localPosition; }
            set { localPosition = parent_transform == null ? value : value - parent_transform.position; }
        }

        public Quaternion rotation
        {
            get { return parent_transform == null ? localRotation : parent_transform.rotation * localRotation; }
            // Unlike Unity, which converts a world rotation into one relative to the parent, this
            // stub stores the value straight into localRotation, so under a rotated parent the
            // rotation read back is not the one set. LookAt and eulerAngles write through here and
            // share this behaviour.
            set { localRotation = value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 target) { rotation = Quaternion.LookRotation(target - position); }
        public void Rotate(Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler); }
        public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

        // A child by name or by path ("a/b"); under a blank placeholder a missing child is made.
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.name == part && !child.destroyed) { next = child; break; }
                }
                if (next == null && current.gameObject.placeholder)
                {
                    GameObject made = GameObject.make_placeholder(part);
                    made.transform.attach(current);
                    made.awaken_tree();
                    next = made.transform;
                }
                if (next == null) return null;
                current = next;
            }
            return current;
        }

        public Transform FindChild(string name) { return Find(name); }
    }
}
