// Stand-in for Unity's remote settings service (UnityEngine.RemoteSettings) and the device id of
// UnityEngine.SystemInfo. The "server" is the JSON object in
// <data directory>/remote-settings.json, read on every call; a missing file or key gives the
// default.
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class RemoteSettings
    {
        public static string GetString(string key, string defaultValue = "")
        {
            var path = Path.Combine(UnityHost.Engine.DataDirectory, "remote-settings.json");
            if (!File.Exists(path))
            {
                return defaultValue;
            }
            using (var document = JsonDocument.Parse(File.ReadAllText(path)))
            {
                JsonElement value;
                return document.RootElement.TryGetProperty(key, out value) ? value.ToString() : defaultValue;
            }
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get { return System.Environment.MachineName + "-" + System.Environment.UserName; }
        }
    }
}
