// Stand-in for Unity's player loop: no engine runs here, so the start calls Frame() for each frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        // Each routine with the game time it waits for; 0 resumes it in the next frame.
        static List<(IEnumerator routine, float until)> routines = new List<(IEnumerator, float)>();

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            SceneManager.Advance();
            var waiting = routines;
            routines = waiting.FindAll(r => Time.time < r.until);
            foreach (var (routine, until) in waiting.FindAll(r => Time.time >= r.until))
            {
                Step(routine);
            }
            foreach (var behaviour in Behaviours().Where(b => b.gameObject.activeInHierarchy))
            {
                Send(behaviour, "Update");
            }
        }

        internal static void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((routine, routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0));
            }
        }

        // Drops the old scene's objects and routines, builds the new scene, then calls Awake and Start.
        internal static void Load(string sceneName)
        {
            objects.Clear();
            routines.Clear();
            SceneManager.sceneBuilders[sceneName]();
            var behaviours = Behaviours();
            behaviours.ForEach(b => Send(b, "Awake"));
            behaviours.ForEach(b => Send(b, "Start"));
        }

        internal static void Send(MonoBehaviour behaviour, string methodName) =>
            behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
    }
}
