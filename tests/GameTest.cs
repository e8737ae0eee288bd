using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs the game as the start does, through the example's host and scenes, with fresh saved
    /// data in a folder of its own and the log kept for the test.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string DataDirectory = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        protected readonly GameHost Host;
        protected readonly List<string> Log = new List<string>();

        protected GameTest()
        {
            Host = new GameHost(DataDirectory);
            Engine.Log = Log.Add;
        }

        protected void Open(string scene, int seed = 1)
        {
            Host.Start(scene);
            UnityEngine.Random.InitState(seed);
        }

        protected static T Find<T>() where T : UnityEngine.Object
        {
            return UnityEngine.Object.FindObjectOfType<T>();
        }

        /// <summary>
        /// An inspector field as the scene set it.
        /// </summary>
        protected static T Field<T>(object target, string name)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
                if (field != null) return (T)field.GetValue(target);
            }
            throw new ArgumentException(name);
        }

        protected static string TextOf(string name)
        {
            var text = GameHost.Find<Text>(name);
            return text == null ? null : text.text;
        }

        protected static bool IsShown(string name)
        {
            return Engine.SceneObjects().Any(g => g.name == name && g.activeInHierarchy);
        }

        protected void Click(string name)
        {
            Assert.True(Host.Click(name), "no active button " + name);
        }

        /// <summary>
        /// A drag that makes a shot leave at the given angle (degrees above the horizontal,
        /// towards +x when rightwards) with the given drag length.
        /// </summary>
        protected void DragShot(Vector2 from, float angle, float length, bool rightwards = true)
        {
            var rad = angle * Mathf.Deg2Rad;
            var direction = new Vector2(Mathf.Cos(rad) * (rightwards ? 1 : -1), Mathf.Sin(rad));
            Host.Drag(from, from - direction * length);
        }

        public void Dispose()
        {
            Engine.Reset(DataDirectory);
            Engine.Log = Console.WriteLine;
            Directory.Delete(DataDirectory, true);
        }
    }
}
