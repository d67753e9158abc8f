// Stands in for Unity's UnityEngine: only the members that the launcher's scripts, its start and its tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace UnityEngine
{
    public class GameObject
    {
        private List<MonoBehaviour> components = new List<MonoBehaviour>();

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : MonoBehaviour
        {
            foreach (MonoBehaviour component in components)
            {
                if (component is T)
                {
                    return (T)component;
                }
            }
            return null;
        }
    }

    public class MonoBehaviour
    {
        public bool enabled = true;

        // Runs the coroutine to its end here and now, waiting out each WaitForSeconds.
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                if (wait != null)
                {
                    Thread.Sleep((int)(wait.seconds * 1000));
                }
            }
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public static class Screen
    {
        // There is no window here.
        public static void SetResolution(int width, int height, bool fullscreen)
        {
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static string dataPath
        {
            // Gives the working directory, unlike Unity, where dataPath is the game's data folder.
            get { return Directory.GetCurrentDirectory(); }
        }

        public static void Quit()
        {
            // Only raises quitting; unlike Unity's Quit, it does not end the program.
            if (quitting != null)
            {
                quitting();
            }
        }
    }
}
