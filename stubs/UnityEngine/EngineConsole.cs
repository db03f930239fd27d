// Stand-in for the Unity engine: the screen and touch screen of the device, as typed commands:
// list, click PATH, call TYPE.METHOD [ARG...], set PATH VALUE, key NAME, wait SECONDS, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		public static string Command(string line)
		{
			line = line.Trim();
			if (line.Length == 0) return "";
			int sp = line.IndexOf(' ');
			string cmd = sp < 0 ? line : line.Substring(0, sp);
			string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
			try
			{
				switch (cmd)
				{
					case "list": return ListObjects();
					case "click": return Click(rest);
					case "call": return Call(rest);
					case "set": return Set(rest);
					case "key":
						KeyCode k;
						if (!Input.TryParse(rest, out k)) return "unknown key: " + rest;
						Input.Press(k);
						return "";
					case "wait":
						Paced(float.Parse(rest, CultureInfo.InvariantCulture), FrameRate());
						return "";
					case "quit":
						s_Quit = true;
						return "";
					default:
						return "unknown command: " + cmd + " (list, click PATH, call TYPE.METHOD [ARG...], set PATH VALUE, key NAME, wait SECONDS, quit)";
				}
			}
			catch (Exception e)
			{
				return "error: " + e.Message;
			}
		}

		internal static string PathOf(GameObject go)
		{
			string p = go.name;
			for (Transform t = go.m_Transform.m_Parent; t != null; t = t.m_Parent) p = t.m_GameObject.name + "/" + p;
			return p;
		}

		// The path with each name that active siblings share told apart by its place among them: name#1, name#2...
		static string NumberedPathOf(GameObject go)
		{
			string p = null;
			for (Transform t = go.m_Transform; t != null; t = t.m_Parent)
			{
				string name = t.m_GameObject.name;
				int n = 0, k = 0;
				foreach (Transform s in t.m_Parent != null ? t.m_Parent.m_Children : Roots())
				{
					if (!s.m_GameObject.m_ActiveSelf || s.m_GameObject.m_Destroyed || s.m_GameObject.name != name) continue;
					n++;
					if (s == t) k = n;
				}
				if (n > 1) name += "#" + k;
				p = p == null ? name : name + "/" + p;
			}
			return p;
		}

		static List<Transform> Roots()
		{
			List<Transform> r = new List<Transform>();
			foreach (GameObject go in LiveGameObjects())
				if (go.m_Transform.m_Parent == null) r.Add(go.m_Transform);
			return r;
		}

		static GameObject Resolve(string path, out string problem)
		{
			problem = null;
			List<GameObject> byName = new List<GameObject>();
			foreach (GameObject go in LiveGameObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (PathOf(go) == path) return go;
				string numbered = path.IndexOf('#') < 0 ? null : NumberedPathOf(go);
				if (numbered == path) return go;
				if (go.name == path || (numbered != null && numbered.EndsWith("/" + path))) byName.Add(go);
			}
			if (byName.Count == 1) return byName[0];
			problem = byName.Count == 0 ? "no active object: " + path : "more than one active object named " + path + ": give its path";
			return null;
		}

		static string Quote(string s) { return "\"" + (s ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "") + "\""; }

		static string ListObjects()
		{
			StringBuilder sb = new StringBuilder();
			foreach (GameObject go in LiveGameObjects())
				if (go.m_Transform.m_Parent == null && go.m_ActiveSelf) ListObject(go, 0, sb);
			return sb.ToString().TrimEnd('\n');
		}

		static void ListObject(GameObject go, int depth, StringBuilder sb)
		{
			sb.Append(' ', depth * 2).Append(NumberedPathOf(go));
			List<string> names = new List<string>();
			StringBuilder values = new StringBuilder();
			foreach (Component c in go.m_Components)
			{
				if (c is Transform) continue;
				names.Add(c.GetType().Name);
				if (c is Text) values.Append(" text=").Append(Quote(((Text)c).text));
				else if (c is InputField) values.Append(" input=").Append(Quote(((InputField)c).text));
				else if (c is Toggle) values.Append(" isOn=").Append(((Toggle)c).isOn);
				else if (c is Slider) values.Append(" value=").Append(((Slider)c).value.ToString(CultureInfo.InvariantCulture));
				else if (c is Scrollbar) values.Append(" value=").Append(((Scrollbar)c).value.ToString(CultureInfo.InvariantCulture));
				else if (c is Dropdown)
				{
					Dropdown d = (Dropdown)c;
					values.Append(" value=").Append(d.value);
					if (d.value >= 0 && d.value < d.options.Count) values.Append(' ').Append(Quote(d.options[d.value].text));
				}
				if (c is Selectable && !((Selectable)c).interactable) values.Append(" interactable=False");
			}
			if (names.Count > 0) sb.Append(" [").Append(string.Join(", ", names)).Append(']');
			sb.Append(values).Append('\n');
			foreach (Transform child in go.m_Transform.m_Children)
				if (child.m_GameObject.m_ActiveSelf) ListObject(child.m_GameObject, depth + 1, sb);
		}

		static string Click(string path)
		{
			string problem;
			GameObject go = Resolve(path, out problem);
			if (go == null) return problem;
			Button b = go.GetComponent<Button>();
			if (b == null)
			{
				UnityEngine.EventSystems.IPointerDownHandler h = go.GetComponent<UnityEngine.EventSystems.IPointerDownHandler>();
				if (h == null) return "no Button on " + PathOf(go);
				// Only a pointer-down event is sent here, whereas a real tap through Unity's event
				// system also sends pointer-up and click.
				Guarded(() => h.OnPointerDown(new UnityEngine.EventSystems.PointerEventData { button = UnityEngine.EventSystems.PointerEventData.InputButton.Left }));
				return "";
			}
			if (!b.isActiveAndEnabled || !b.interactable) return "not interactable: " + PathOf(go);
			Guarded(() => b.onClick.Invoke());
			return "";
		}

		// A script's exception in what a touch triggers is logged, as the engine's event system does.
		static void Guarded(Action a)
		{
			try { a(); }
			catch (Exception e) { Debug.LogError(e.ToString()); }
		}

		static List<string> Tokens(string s)
		{
			List<string> r = new List<string>();
			StringBuilder cur = null;
			bool quoted = false;
			foreach (char ch in s)
			{
				if (ch == '"') { quoted = !quoted; if (cur == null) cur = new StringBuilder(); continue; }
				if (char.IsWhiteSpace(ch) && !quoted)
				{
					if (cur != null) { r.Add(cur.ToString()); cur = null; }
					continue;
				}
				if (cur == null) cur = new StringBuilder();
				cur.Append(ch);
			}
			if (cur != null) r.Add(cur.ToString());
			return r;
		}

		static object Convert(string s, Type t)
		{
			if (t == typeof(string)) return s;
			if (t.IsEnum) return Enum.Parse(t, s, true);
			if (t == typeof(bool)) return s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase) || string.Equals(s, "on", StringComparison.OrdinalIgnoreCase);
			// A button bound in a scene may pass an object (a list item): given by its PATH, as `click` takes it.
			if (typeof(GameObject) == t || typeof(Component).IsAssignableFrom(t))
			{
				string problem;
				GameObject go = Resolve(s, out problem);
				if (go == null) throw new ArgumentException(problem);
				return t == typeof(GameObject) ? (object)go : go.Get(t);
			}
			// A vector is given as x,y,z (Vector3) or x,y (Vector2).
			if (t == typeof(Vector3) || t == typeof(Vector2))
			{
				string[] xyz = s.Split(',');
				if (xyz.Length != (t == typeof(Vector3) ? 3 : 2)) throw new ArgumentException("a " + t.Name + " is given as " + (t == typeof(Vector3) ? "x,y,z" : "x,y") + ": " + s);
				float x = float.Parse(xyz[0], CultureInfo.InvariantCulture), y = float.Parse(xyz[1], CultureInfo.InvariantCulture);
				return t == typeof(Vector2) ? (object)new Vector2(x, y) : new Vector3(x, y, float.Parse(xyz[2], CultureInfo.InvariantCulture));
			}
			return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
		}

		static string Call(string rest)
		{
			List<string> tok = Tokens(rest);
			if (tok.Count == 0 || tok[0].LastIndexOf('.') < 0) return "usage: call TYPE.METHOD [ARG...]";
			string typeName = tok[0].Substring(0, tok[0].LastIndexOf('.'));
			string methodName = tok[0].Substring(tok[0].LastIndexOf('.') + 1);
			Component target = null;
			foreach (Object o in FindLive(typeof(Component)))
				if (o.GetType().Name == typeName || o.GetType().FullName == typeName) { target = (Component)o; break; }
			if (target == null) return "no active " + typeName;
			MethodInfo m = null;
			foreach (MethodInfo mi in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
				if (mi.Name == methodName && mi.GetParameters().Length == tok.Count - 1) { m = mi; break; }
			if (m == null) return "no public method " + typeName + "." + methodName + " taking " + (tok.Count - 1) + " argument(s)";
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++) args[i] = Convert(tok[i + 1], ps[i].ParameterType);
			object result;
			try { result = m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e)
			{
				Debug.LogError(e.ToString());
				return "";
			}
			return m.ReturnType == typeof(void) || result == null ? "" : result.ToString();
		}

		static string Set(string rest)
		{
			string problem = "usage: set PATH VALUE";
			for (int i = rest.Length; i > 0; i--)
			{
				if (i < rest.Length && rest[i] != ' ') continue;
				string path = rest.Substring(0, i).Trim();
				string value = i < rest.Length ? rest.Substring(i + 1) : "";
				string p;
				GameObject go = Resolve(path, out p);
				if (go == null) { if (problem == "usage: set PATH VALUE") problem = p; continue; }
				InputField input = go.GetComponent<InputField>();
				Toggle toggle = go.GetComponent<Toggle>();
				Slider slider = go.GetComponent<Slider>();
				Dropdown dropdown = go.GetComponent<Dropdown>();
				Scrollbar scrollbar = go.GetComponent<Scrollbar>();
				if (input != null) Guarded(() => { input.text = value; input.onEndEdit.Invoke(value); });
				else if (toggle != null) { bool on = (bool)Convert(value.Trim(), typeof(bool)); Guarded(() => toggle.isOn = on); }
				else if (slider != null) { float f = float.Parse(value.Trim(), CultureInfo.InvariantCulture); Guarded(() => slider.value = f); }
				else if (dropdown != null) { int i2 = int.Parse(value.Trim(), CultureInfo.InvariantCulture); Guarded(() => dropdown.value = i2); }
				else if (scrollbar != null) { float f = float.Parse(value.Trim(), CultureInfo.InvariantCulture); Guarded(() => scrollbar.value = f); }
				else return "no InputField, Toggle, Slider, Dropdown or Scrollbar on " + PathOf(go);
				return "";
			}
			return problem;
		}
	}
}
