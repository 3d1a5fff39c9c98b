// Stand-in for the Unity player's input: typed commands that click buttons, send pointer events,
// let time pass and list what is on screen.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace ConsolePlayer
{
    public static class Commands
    {
        public const string Help = "commands: click NAME | click Panel/NAME | down|drag|up NAME X Y [FINGER] | wait SECONDS | show | quit";

        /// <summary>
        /// Starts the game in the scene "Menu", build index 0.
        /// </summary>
        public static void Boot()
        {
            Engine.Reset();
            Engine.sceneNames = new List<string> { "Menu", "0", "1", "2", "3" };
            Engine.buildScene = Scenes.Build;
            Engine.LoadNow("Menu");
            Engine.Step();
        }

        public static List<string> Run(string line)
        {
            List<string> output = new List<string>();
            string[] words = line.Trim().Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return output;
            switch (words[0])
            {
                case "click" when words.Length == 2:
                    Button button = FindButton(words[1]);
                    if (button == null)
                        output.Add("no active button " + words[1]);
                    else
                        button.onClick.Invoke();
                    Engine.Step();
                    break;
                case "down" when words.Length == 4 || words.Length == 5:
                case "drag" when words.Length == 4 || words.Length == 5:
                case "up" when words.Length == 4 || words.Length == 5:
                    if (!Pointer(words[0], words[1], new Vector2(Number(words[2]), Number(words[3])), words.Length == 5 ? (int)Number(words[4]) : 0))
                        output.Add("no active handler on " + words[1]);
                    Engine.Step();
                    break;
                case "wait" when words.Length == 2:
                    for (int i = (int)System.Math.Round(Number(words[1]) / Engine.step); i > 0 && !Engine.quit; i--)
                        Engine.Step();
                    break;
                case "show":
                    Show(output);
                    break;
                default:
                    output.Add(Help);
                    break;
            }
            return output;
        }

        static float Number(string word)
        {
            return float.Parse(word, CultureInfo.InvariantCulture);
        }

        static IEnumerable<GameObject> Active()
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
                Walk(root.transform, found);
            return found;
        }

        static void Walk(Transform t, List<GameObject> found)
        {
            if (!t.gameObject.activeInHierarchy)
                return;
            found.Add(t.gameObject);
            for (int i = 0; i < t.childCount; i++)
                Walk(t.GetChild(i), found);
        }

        /// <summary>
        /// An active, interactable button named NAME, or NAME under an object named Panel.
        /// </summary>
        public static Button FindButton(string path)
        {
            string[] parts = path.Split('/');
            foreach (GameObject go in Active())
            {
                Button b = go.GetComponent<Button>();
                if (b != null && b.enabled && b.interactable && go.name == parts[parts.Length - 1]
                    && (parts.Length == 1 || Under(go.transform, parts[0])))
                    return b;
            }
            return null;
        }

        static bool Under(Transform t, string name)
        {
            for (Transform p = t.parent; p != null; p = p.parent)
            {
                if (p.name == name)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Sends the pointer event of finger pointerId to the first enabled handler on the object or its parents.
        /// </summary>
        static bool Pointer(string kind, string name, Vector2 position, int pointerId)
        {
            // The target is picked by name, not by a raycast at this position as Unity's
            // EventSystem does; the position is only passed on.
            PointerEventData data = new PointerEventData { position = position, pointerId = pointerId };
            foreach (GameObject go in Active())
            {
                if (go.name != name)
                    continue;
                for (Transform t = go.transform; t != null; t = t.parent)
                {
                    foreach (Behaviour b in t.GetComponents<Behaviour>())
                    {
                        if (!b.enabled)
                            continue;
                        if (kind == "down" && b is IPointerDownHandler down)
                            down.OnPointerDown(data);
                        else if (kind == "drag" && b is IDragHandler drag)
                            drag.OnDrag(data);
                        else if (kind == "up" && b is IPointerUpHandler up)
                            up.OnPointerUp(data);
                        else
                            continue;
                        return true;
                    }
                }
                return false;
            }
            return false;
        }

        static void Show(List<string> output)
        {
            List<string> images = new List<string>();
            List<string> buttons = new List<string>();
            foreach (GameObject go in Active())
            {
                Text text = go.GetComponent<Text>();
                if (text != null && text.text != "")
                    output.Add(go.name + ": " + text.text);
                Image image = go.GetComponent<Image>();
                if (image != null && image.enabled)
                    images.Add(image.fillAmount < 1 ? go.name + " " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : go.name);
                Button b = go.GetComponent<Button>();
                if (b != null)
                    buttons.Add(b.interactable ? go.name : go.name + "(off)");
            }
            output.Add("images: " + string.Join(" ", images));
            output.Add("buttons: " + string.Join(" ", buttons));
        }
    }
}
