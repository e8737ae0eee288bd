// Does Unity's part for the game and no more: project settings (layers and the layer collision
// matrix), the scenes, frames and input. Shared by the console start and the tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;

namespace Example
{
    public class GameHost
    {
        public static readonly string[] Layers = { "PlayerA", "PlayerB", "Enemy", "ArrowA", "ArrowB", "ArrowEnemy", "Item" };

        private readonly string dataDirectory;

        public GameHost(string dataDirectory)
        {
            this.dataDirectory = dataDirectory;
        }

        public bool Quit
        {
            get { return Engine.QuitRequested; }
        }

        public void Start(string scene)
        {
            Engine.Reset(dataDirectory);
            for (int i = 0; i < Layers.Length; i++)
            {
                Engine.SetLayerName(8 + i, Layers[i]);
            }
            // A unit's own arrows pass through it.
            Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("ArrowA"), LayerMask.NameToLayer("PlayerA"));
            Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("ArrowB"), LayerMask.NameToLayer("PlayerB"));
            Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("ArrowEnemy"), LayerMask.NameToLayer("Enemy"));
            Scenes.Register();
            Engine.LoadScene(scene);
            Engine.Step();
        }

        public string Run(string line)
        {
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : float.NaN).ToArray();
            switch (words[0])
            {
                case "wait" when numbers.Length == 1 && !float.IsNaN(numbers[0]):
                    Wait(numbers[0]);
                    return string.Empty;
                case "drag" when (numbers.Length == 4 || numbers.Length == 5) && !numbers.Any(float.IsNaN):
                    Drag(new Vector2(numbers[0], numbers[1]), new Vector2(numbers[2], numbers[3]), numbers.Length == 5 ? numbers[4] : 0.5f);
                    return string.Empty;
                case "click" when words.Length == 2:
                    return Click(words[1]) ? string.Empty : "No active button called " + words[1];
                case "type" when words.Length >= 3:
                    return Type(words[1], string.Join(" ", words.Skip(2))) ? string.Empty : "No active input field called " + words[1];
                case "key" when words.Length == 2:
                    KeyCode key;
                    if (!Enum.TryParse(words[1], out key)) return "Unknown key " + words[1];
                    Key(key);
                    return string.Empty;
                case "show":
                    return Show();
                default:
                    return "Unknown command: " + line.Trim();
            }
        }

        public void Wait(float seconds)
        {
            Engine.Run(seconds);
        }

        /// <summary>
        /// Presses the mouse at a world point, moves it to another over the given time and
        /// releases it there.
        /// </summary>
        public void Drag(Vector2 from, Vector2 to, float seconds = 0.5f)
        {
            Engine.SetMouse(Camera.main.WorldToScreenPoint(from));
            Engine.SetMouseButton(true);
            Engine.Step();
            var frames = Mathf.Max(1, Mathf.RoundToInt(seconds / 0.02f));
            for (int i = 1; i <= frames; i++)
            {
                Engine.SetMouse(Camera.main.WorldToScreenPoint(Vector2.Lerp(from, to, (float)i / frames)));
                Engine.Step();
            }
            Engine.SetMouseButton(false);
            Engine.Step();
        }

        public bool Click(string name)
        {
            var button = Find<Button>(name);
            if (button == null || !button.interactable) return false;
            button.onClick.Invoke();
            Engine.Step();
            return true;
        }

        public bool Type(string name, string text)
        {
            var field = Find<InputField>(name);
            if (field == null) return false;
            field.text = text;
            Engine.Step();
            return true;
        }

        public void Key(KeyCode key)
        {
            Engine.PressKey(key);
            Engine.Step();
        }

        /// <summary>
        /// The scene's name, every active text as "object name: text", the active buttons and the
        /// gold.
        /// </summary>
        public string Show()
        {
            var lines = new List<string> { "Scene: " + Engine.ActiveSceneName };
            lines.AddRange(Active<Text>().Select(t => t.name + ": " + t.text));
            lines.Add("Buttons: " + string.Join(", ", Active<Button>().Select(b => b.name)));
            lines.Add("Gold: " + Game.Gold);
            return string.Join(Environment.NewLine, lines);
        }

        public static IEnumerable<T> Active<T>() where T : Behaviour
        {
            return Engine.SceneObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c != null && c.enabled);
        }

        public static T Find<T>(string name) where T : Behaviour
        {
            return Active<T>().FirstOrDefault(c => c.name == name);
        }
    }
}
