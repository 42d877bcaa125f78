/*
 * Stand-in for UnityEngine.SceneManagement: the scenes are built in code by the player, which
 * registers a builder for each name; a load takes effect at the frame's end.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string active;
        static string pending;

        public static void Register(string name, Action builder)
        {
            scenes[name] = builder;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = active };
        }

        /// <summary> An unknown name logs an error and nothing changes </summary>
        public static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pending = name;
        }

        internal static void Build(string name)
        {
            pending = null;
            active = name;
            Engine.Build(scenes[name]);
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            active = pending;
            pending = null;
            Engine.Load(scenes[active]);
        }
    }
}
