// Stand-in for the Unity engine (UnityEngine.MonoBehaviour, Coroutine and the yield instructions):
// coroutines run their first step at once, then once a frame, after a time, or at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Coroutines keep a stack of enumerators. step advances the top one until something that waits
    /// is yielded, pushing yielded enumerators and popping finished ones. ready then tells the
    /// runner's two passes each frame, before and after LateUpdate, whether that wait is over.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine);
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                c.done = true;
                return c;
            }
            SceneRunner.start(c);
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            System.Reflection.MethodInfo m = SceneRunner.find_method(GetType(), methodName, value);
            IEnumerator routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
            Coroutine c = StartCoroutine(routine);
            c.method_name = methodName;
            return c;
        }

        public void StopCoroutine(string methodName) { SceneRunner.stop_coroutines(this, methodName); }
        public void StopAllCoroutines() { SceneRunner.stop_coroutines(this, null); }

        public void Invoke(string methodName, float time) { SceneRunner.add_invoke(this, methodName, time); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal int waiting_since_frame;
        internal float resume_time;
        internal bool done;
        internal string method_name;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        // Runs until the next yield that waits; nested IEnumerators run in place.
        internal void step()
        {
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (!moved) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                waiting = y;
                waiting_since_frame = Time.frameCount;
                WaitForSeconds w = y as WaitForSeconds;
                if (w != null) resume_time = Time.time + w.seconds;
                return;
            }
            done = true;
        }

        internal bool ready(bool end_of_frame)
        {
            if (waiting is WaitForEndOfFrame) return end_of_frame;
            if (end_of_frame) return false;
            if (waiting is WaitForSeconds) return Time.time >= resume_time - 1e-5f;
            if (waiting is Coroutine) return ((Coroutine)waiting).done;
            if (waiting is WWW) return ((WWW)waiting).isDone;
            return Time.frameCount > waiting_since_frame;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
