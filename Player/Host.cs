// The Unity host's part: the scene table, the frame loop and the player's input, for the Player and the tests.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public class Host
    {
        /// <summary>
        /// Receives command output: the help line, the listing from show and not-found messages.
        /// </summary>
        readonly TextWriter m_out;

        public Host(TextWriter output)
        {
            m_out = output;
        }

        /// <summary>Fresh start: registers the scenes, loads scene main and runs its first frame (Start).</summary>
        public void Start()
        {
            // Order matters: the engine is reset, the scenes are registered so LoadScene can find
            // main, and Step then runs its first frame.
            Engine.Reset();
            SceneTable.Register();
            Engine.LoadScene("main");
            Engine.Step();
        }

        public void Execute(string line)
        {
            // Runs of spaces collapse: "type Name hello   world" gives the words type, Name,
            // hello, world, and the text becomes "hello world".
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            switch (words[0])
            {
                case "show": m_out.Write(Show()); break;
                // A command whose arguments are missing or not numbers fails its when clause and
                // falls to the help line, so "drag Baby 540 up" prints help.
                case "click" when words.Length > 1: Click(words[1]); break;
                case "drag" when words.Length > 3 && Number(words[2], out float x) && Number(words[3], out float y): Drag(words[1], x, y); break;
                // With no text after the name, Skip(2) is empty and the field is set to an empty
                // string.
                case "type" when words.Length > 1: Type(words[1], string.Join(" ", words.Skip(2))); break;
                case "wait" when words.Length > 1 && Number(words[1], out float seconds): Engine.Run(seconds); break;
                default: m_out.WriteLine("commands: show | click NAME | drag NAME X Y | type NAME TEXT | wait SECONDS | quit"); break;
            }
        }

        /// <summary>
        /// Invariant culture with thousands separators: "1,080.5" reads as 1080.5, and a comma
        /// never acts as a decimal point.
        /// </summary>
        static bool Number(string s, out float f) => float.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out f);

        GameObject Find(string name)
        {
            string[] at = name.Split('#'); // NAME#N: the N-th active object of that name, in the order show lists them
            // "Star#2" asks for the second active Star; "Star" or an unparsable "Star#x" asks for
            // the first.
            GameObject go = Engine.FindByName(at[0], false, at.Length > 1 && int.TryParse(at[1], out int n) ? n : 1);
            if (go == null) m_out.WriteLine("no active object " + name);
            return go;
        }

        /// <summary>The active scene and each active object, indented by depth, with what a person would see on it.</summary>
        public string Show()
        {
            var sb = new StringBuilder();
            sb.AppendLine("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            foreach (GameObject root in Engine.Roots) Show(root, 0, sb);
            return sb.ToString();
        }

        static void Show(GameObject go, int depth, StringBuilder sb)
        {
            // An inactive object returns before its children, so its whole subtree is left out.
            if (!go.activeSelf) return;
            sb.Append(' ', depth * 2).Append(go.name);
            foreach (Component c in go.GetComponents<Component>())
            {
                // The else-if chain gives each component at most one tag, tested in this order. A
                // Slider at 0.5 prints slider=0.5 and at 1 prints slider=1; a Collider prints its
                // world x,y rounded to whole units.
                if (c is Text text) sb.Append(" \"").Append(text.text).Append('"');
                else if (c is InputField input) sb.Append(" [input \"").Append(input.text).Append("\"]");
                else if (c is Image image && image.sprite != null) sb.Append(" <").Append(image.sprite.name).Append('>');
                else if (c is Slider slider) sb.Append(" slider=").Append(slider.value.ToString("0.##", CultureInfo.InvariantCulture));
                else if (c is CanvasGroup group) sb.Append(" alpha=").Append(group.alpha.ToString("0.00", CultureInfo.InvariantCulture));
                else if (c is Renderer r && r.material.mainTexture != null) sb.Append(" <").Append(r.material.mainTexture.name).Append('>');
                else if (c is Collider box) sb.Append(" at ").Append(Mathf.RoundToInt(box.transform.position.x)).Append(',').Append(Mathf.RoundToInt(box.transform.position.y));
                else if (c is Button button) sb.Append(button.interactable && button.enabled ? " [button]" : " [button off]");
            }
            sb.AppendLine();
            // Children go one level deeper, with two more spaces of indent.
            for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, depth + 1, sb);
        }

        /// <summary>Presses and releases on the object: its pointer handlers, its Button, and the mouse at its position.</summary>
        public void Click(string name)
        {
            GameObject go = Find(name);
            if (go == null) return;
            Vector3 p = go.transform.position;
            // Pointer positions are the object's world position as it stands.
            var data = new PointerEventData { position = p, pressPosition = p, pointerPress = go };
            Input.SetPointer(p, true);
            Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
            // One frame passes with the pointer held, so scripts that poll the pointer each frame
            // see the press before the release.
            Engine.Step();
            Input.SetPointer(p, false);
            Send<IPointerUpHandler>(go, h => h.OnPointerUp(data));
            Send<IPointerClickHandler>(go, h => h.OnPointerClick(data));
            // The Button is taken from the object or its nearest parent and invoked directly, only
            // when it is enabled and interactable.
            Button button = Handler<Button>(go);
            if (button != null && button.enabled && button.interactable) Safely(() => button.onClick.Invoke());
            // A last frame lets whatever the click started run once.
            Engine.Step();
        }

        /// <summary>Presses on the object, moves the pointer to world point x y over a few frames and releases there.</summary>
        public void Drag(string name, float x, float y)
        {
            GameObject go = Find(name);
            if (go == null) return;
            Vector3 from = go.transform.position, to = new Vector3(x, y, from.z);
            var data = new PointerEventData { position = from, pressPosition = from, pointerPress = go };
            Input.SetPointer(from, true);
            Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
            Engine.Step();
            // Six frames of movement: from x 540 to x 600 the pointer passes 550, 560, 570, 580,
            // 590 and 600, keeping the object's z.
            const int steps = 6;
            for (int i = 1; i <= steps; i++)
            {
                Input.SetPointer(Vector3.Lerp(from, to, (float)i / steps), true);
                Engine.Step();
            }
            data.position = to;
            Input.SetPointer(to, false);
            // Only down and up handlers are sent, and no click follows; the movement reaches
            // scripts only through the pointer state set with Input.SetPointer.
            Send<IPointerUpHandler>(go, h => h.OnPointerUp(data));
            Engine.Step();
        }

        /// <summary>Sets an input field's text, as typing into it and leaving it would.</summary>
        public void Type(string name, string text)
        {
            GameObject go = Find(name);
            // Only the object itself is searched for an InputField, not its parents.
            InputField field = go == null ? null : go.GetComponents<InputField>().FirstOrDefault();
            // Find has already reported a missing object, so only a found object without a field
            // gets this message.
            if (field == null) { if (go != null) m_out.WriteLine(name + " is no input field"); return; }
            // onEndEdit gets the same text that was just set, as leaving the field would pass it.
            Safely(() => { field.text = text; field.onEndEdit.Invoke(text); });
            Engine.Step();
        }

        /// <summary>The handler on the object, else on its nearest parent, as Unity's event system finds it.</summary>
        static T Handler<T>(GameObject go) where T : class
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                // Non-Behaviour components always count; a disabled Behaviour is passed over and
                // the search goes on to the parent. The result is null when no object up to the
                // root has one.
                T h = t.gameObject.GetComponents<T>().FirstOrDefault(c => !(c is Behaviour b) || b.enabled);
                if (h != null) return h;
            }
            return null;
        }

        static void Send<T>(GameObject go, Action<T> call) where T : class
        {
            T h = Handler<T>(go);
            if (h != null) Safely(() => call(h));
        }

        static void Safely(Action a)
        {
            // Exceptions are logged with type, message and stack only while
            // Engine.ThrowOnScriptErrors is false; otherwise they propagate to the caller.
            try { a(); }
            catch (Exception e) when (!Engine.ThrowOnScriptErrors) { Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
        }
    }
}
