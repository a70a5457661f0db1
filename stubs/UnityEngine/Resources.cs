// stand-in for the Unity engine: prefab assets by path, and scenes by build index
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();

        // host-only: makes the object a prefab asset at the path; it takes no part in the scene
        public static void Add(string path, GameObject prefab)
        {
            prefab.asset = true;
            assets[path] = prefab;
        }

        // the asset, or for a component type its component of that type, or null
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!assets.TryGetValue(path, out GameObject prefab)) return null;
            return systemTypeInstance == typeof(GameObject) ? prefab : prefab.GetComponent(systemTypeInstance);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static Action pending;

        // host-only: the builder that makes the scene of a build index
        public static void Register(int sceneBuildIndex, Action build)
        {
            builders[sceneBuildIndex] = build;
        }

        // destroys every scene object and builds the scene; inside a frame, at its end
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            pending = builders[sceneBuildIndex];
            if (!Engine.inFrame) loadPending();
        }

        internal static void loadPending()
        {
            Action build = pending;
            pending = null;
            if (build != null) Engine.loadScene(build);
        }
    }
}
