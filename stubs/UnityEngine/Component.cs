// Stand-in for the Unity engine (UnityEngine): Component, Behaviour, MonoBehaviour with its
// coroutines and Invokes, and the yield instructions. Not Unity's code: written from the scripts'
// calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        internal bool awoken;
        internal bool started;
        internal bool enabledState;     // OnEnable delivered and no OnDisable since

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (value == enabledValue)
                    return;
                enabledValue = value;
                if (value && gameObject.activeInHierarchy)
                    Host.Enable(this);
                else if (!value)
                    Host.Disable(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine up to its first yield at once, as the engine does; an inactive object
        /// starts none.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Unity logs an error when a coroutine is started on an inactive object; this stub
            // returns null without logging anything.
            if (!gameObject.activeInHierarchy)
                return null;
            var coroutine = new Coroutine(this, routine);
            Host.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Host.coroutines)
            {
                if (c.owner == this)
                    c.done = true;
            }
        }

        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add(new Host.Invocation { owner = this, methodName = methodName, time = Time.time + time });
        }

        public void CancelInvoke(string methodName)
        {
            Host.invokes.RemoveAll(i => i.owner == this && i.methodName == methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return Host.invokes.Exists(i => i.owner == this && i.methodName == methodName);
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        object wait;
        float resumeTime;
        int yieldFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Step()
        {
            if (done || owner.destroyed || !routine.MoveNext())
            {
                done = true;
                return;
            }
            wait = routine.Current;
            yieldFrame = Time.frameCount;
            if (wait is WaitForSeconds w)
                resumeTime = Time.time + w.seconds;
            else if (wait is WaitForSecondsRealtime r)
                resumeTime = Time.unscaledTime + r.seconds;
        }

        /// <summary>
        /// Resumes in a later frame than the yield: null and WaitUntil each frame, the waits when
        /// their time has come, WaitForFixedUpdate after a physics step.
        /// </summary>
        internal void Resume(bool fixedStep)
        {
            if (done || Time.frameCount == yieldFrame && !fixedStep)
                return;
            if (wait is WaitForFixedUpdate != fixedStep)
                return;
            if (wait is WaitForSeconds && Time.time < resumeTime)
                return;
            if (wait is WaitForSecondsRealtime && Time.unscaledTime < resumeTime)
                return;
            if (wait is WaitUntil until && !until.predicate())
                return;
            // Any other yielded value, a Coroutine included, resumes the next frame here, whereas
            // Unity waits for a yielded Coroutine to finish.
            Step();
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitUntil : YieldInstruction
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }
}
