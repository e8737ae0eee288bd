// Stand-in for the Unity engine (UnityEngine): Application (quit, URLs, screenshots).
// Written from the game's calls and Unity's public API.
using System;
using System.IO;
using UnityHost;

namespace UnityEngine
{
    public static class Application
    {
        // A 1x1 transparent PNG.
        static readonly byte[] BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

        public static string identifier => "com.company.game";
        public static string version => "1.0";
        public static bool isEditor => false;

        public static void Quit()
        {
            Engine.QuitRequested = true;
            Debug.Log("Application.Quit");
        }

        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

        public static void CaptureScreenshot(string filename)
        {
            string directory = Path.GetDirectoryName(filename);
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }
            File.WriteAllBytes(filename, BlankPng);
        }
    }
}
