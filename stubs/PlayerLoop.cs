// Stand-in of the Unity engine (no Unity here): the frame loop that the example drives. One frame is
// 1/30 s scaled by Time.timeScale: physics, then Awake, Start and Update, then coroutines and invokes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public const float FrameTime = 1f / 30f;
        const double Late = 1e-6;
        internal static List<GameObject> Objects = new List<GameObject>();
        static List<Routine> routines = new List<Routine>();
        static List<Repeat> repeats = new List<Repeat>();
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        class Routine
        {
            public IEnumerator Body;
            public double ResumeAt;
            public int Frame;
        }

        class Repeat
        {
            public MonoBehaviour Owner;
            public string Method;
            public double NextAt;
            public float Rate;
        }

        /// <summary>
        /// Runs one frame. A load asked for by the last click or frame takes effect first.
        /// </summary>
        public static void Frame()
        {
            SceneManager.LoadPending();
            Time.frameCount++;
            // Each frame lasts a fixed 1/30 s before scaling, whereas Unity measures the real time
            // between frames.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.now += Time.deltaTime;
            if (Time.timeScale > 0)
            {
                foreach (NavMeshAgent agent in Object.FindObjectsOfType<NavMeshAgent>())
                {
                    agent.Step(Time.deltaTime);
                }
                Physics.Contacts();
            }
            Awake();
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (behaviour.awoken && !behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (behaviour.started)
                {
                    Send(behaviour, "Update");
                }
            }
            RunRoutines();
            RunRepeats();
            SceneManager.LoadPending();
        }

        internal static void Awake()
        {
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
            }
        }

        internal static void Clear()
        {
            Objects.Clear();
            routines.Clear();
            repeats.Clear();
            Physics.Clear();
        }

        /// <summary>
        /// Calls the message by name, public or private, if the behaviour has it.
        /// </summary>
        internal static void Send(MonoBehaviour target, string message, object argument = null)
        {
            (Type, string) key = (target.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[key] = method;
            }
            if (method != null)
            {
                Guard(() => method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument }));
            }
        }

        /// <summary>
        /// An exception from a script is printed, as Unity logs it, and the frame goes on.
        /// </summary>
        internal static bool Guard(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e)
            {
                Exception cause = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Console.WriteLine("error: " + cause.GetType().Name + ": " + cause.Message);
                return false;
            }
        }

        /// <summary>
        /// Coroutines here belong to no behaviour, so deactivating or destroying the object that
        /// started one does not stop it, as it does in Unity.
        /// </summary>
        internal static void StartCoroutine(IEnumerator body)
        {
            Routine routine = new Routine { Body = body };
            routines.Add(routine);
            Step(routine);
        }

        internal static void InvokeRepeating(MonoBehaviour owner, string method, float time, float rate)
        {
            repeats.Add(new Repeat { Owner = owner, Method = method, NextAt = Time.now + time, Rate = rate });
        }

        static void Step(Routine routine)
        {
            routine.Frame = Time.frameCount;
            bool more = false;
            if (!Guard(() => more = routine.Body.MoveNext()) || !more)
            {
                routines.Remove(routine);
                return;
            }
            WaitForSeconds wait = routine.Body.Current as WaitForSeconds;
            // Any yielded value other than WaitForSeconds, a nested coroutine included, waits just
            // one frame here, whereas Unity waits for a nested coroutine to finish.
            routine.ResumeAt = Time.now + (wait == null ? 0 : wait.Seconds);
        }

        static void RunRoutines()
        {
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.Frame < Time.frameCount && Time.now >= routine.ResumeAt - Late)
                {
                    Step(routine);
                }
            }
        }

        static void RunRepeats()
        {
            foreach (Repeat repeat in repeats.ToArray())
            {
                if (Time.now >= repeat.NextAt - Late)
                {
                    repeat.NextAt += repeat.Rate;
                    Send(repeat.Owner, repeat.Method);
                }
            }
        }
    }
}
