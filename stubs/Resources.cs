// Stands in for the engine's Resources folder (files beside the binaries under Resources/), TextAsset and PlayerPrefs (a file under persistentDataPath).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public partial class TextAsset : Object
	{
		/// <summary>
		/// Resources.Load here reads files from the Resources folder beside the binaries, turning
		/// each into a bare asset by its extension and caching it per file.
		/// </summary>
		byte[] data;

		internal TextAsset(byte[] bytes) { data = bytes; name = ""; }

		public string text { get { return Encoding.UTF8.GetString(data); } }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		static Dictionary<string, List<string>> files;
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		static List<string> Files(string path)
		{
			if (files == null) {
				files = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
				if (Directory.Exists(Root))
					foreach (string f in Directory.GetFiles(Root, "*", SearchOption.AllDirectories)) {
						string rel = Path.GetRelativePath(Root, f).Replace('\\', '/');
						string key = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
						List<string> list;
						if (!files.TryGetValue(key, out list)) files[key] = list = new List<string>();
						list.Add(f);
					}
			}
			List<string> found;
			return files.TryGetValue(path.Replace('\\', '/').Trim('/'), out found) ? found : new List<string>();
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			foreach (string file in Files(path)) {
				Object asset;
				if (!loaded.TryGetValue(file, out asset) || asset == null) {
					asset = LoadFile(file);
					if (asset == null) continue;
					loaded[file] = asset;
				}
				if (systemTypeInstance.IsInstanceOfType(asset)) return asset;
			}
			return null;
		}

		static Object LoadFile(string file)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			byte[] bytes = File.ReadAllBytes(file);
			Object asset;
			switch (Path.GetExtension(file).ToLowerInvariant()) {
				case ".txt": case ".bytes": case ".json": case ".xml": case ".csv":
					asset = new TextAsset(bytes);
					break;
				case ".mat":
					// The file's contents are ignored, so a loaded material is a blank Standard
					// material with no set values, unlike Unity's material asset.
					asset = new Material(Shader.Find("Standard"));
					break;
				case ".png": case ".jpg":
					Texture2D tex = new Texture2D(0, 0);
					// Only a PNG header gives a size; a JPEG loads as a 0 by 0 texture, where
					// Unity reports the image's real size.
					if (bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G') {
						tex.width = BigEndian(bytes, 16);
						tex.height = BigEndian(bytes, 20);
					}
					asset = tex;
					break;
				case ".wav": case ".mp3": case ".ogg":
					// Only WAV data is measured, so an MP3 or Ogg file always loads as a
					// one-second clip, where Unity gives the sound's real length.
					asset = new AudioClip(name, WavLength(bytes));
					break;
				case ".prefab":
					return LoadPrefab(name, Encoding.UTF8.GetString(bytes));
				default:
					return null;
			}
			asset.name = name;
			return asset;
		}

		static int BigEndian(byte[] b, int i) { return (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3]; }

		// Seconds of sound in a RIFF/WAVE file; 1 s when the file has no such header (a blank placeholder).
		static float WavLength(byte[] b)
		{
			if (b.Length < 12 || Encoding.ASCII.GetString(b, 0, 4) != "RIFF" || Encoding.ASCII.GetString(b, 8, 4) != "WAVE") return 1f;
			int byteRate = 0;
			for (int i = 12; i + 8 <= b.Length;) {
				string id = Encoding.ASCII.GetString(b, i, 4);
				int size = BitConverter.ToInt32(b, i + 4);
				if (id == "fmt " && i + 20 <= b.Length) byteRate = BitConverter.ToInt32(b, i + 16);
				if (id == "data" && byteRate > 0) return (float)size / byteRate;
				if (size < 0) break;
				i += 8 + size + (size & 1);
			}
			return 1f;
		}

		// A prefab file lists its root object's component type names, one a line.
		static GameObject LoadPrefab(string name, string text)
		{
			GameObject go = new GameObject(name);
			Engine.MakeAsset(go);
			foreach (string raw in text.Split('\n')) {
				string typeName = raw.Trim();
				if (typeName == "" || typeName.StartsWith("#")) continue;
				Type t = FindType(typeName);
				if (t == null) Debug.LogError("Resources: unknown component type " + typeName + " in prefab " + name);
				else if (t != typeof(Transform)) go.AddComponent(t);
			}
			return go;
		}

		internal static Type FindType(string typeName)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type t = a.GetType(typeName) ?? a.GetType("UnityEngine." + typeName);
				if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
			}
			return null;
		}
	}

	// Kept as lines "kind<TAB>key<TAB>value" (kind f, i or s; tab, newline and backslash escaped) in
	// <persistentDataPath>/PlayerPrefs.txt; read on first use, written on Save.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Prefs {
			get {
				if (prefs != null && loadedFrom == FilePath) return prefs;
				prefs = new Dictionary<string, object>();
				loadedFrom = FilePath;
				if (!File.Exists(loadedFrom)) return prefs;
				foreach (string line in File.ReadAllLines(loadedFrom)) {
					string[] p = line.Split('\t');
					if (p.Length != 3) continue;
					string key = Unescape(p[1]), v = Unescape(p[2]);
					if (p[0] == "f") prefs[key] = float.Parse(v, CultureInfo.InvariantCulture);
					else if (p[0] == "i") prefs[key] = int.Parse(v, CultureInfo.InvariantCulture);
					else prefs[key] = v;
				}
				return prefs;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}

		public static void SetString(string key, string value) { Prefs[key] = value ?? ""; }

		public static string GetString(string key, string defaultValue = "") { object v; return Prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteAll() { Prefs.Clear(); }

		public static void Save()
		{
			StringBuilder b = new StringBuilder();
			foreach (var kv in Prefs) {
				string kind = kv.Value is float ? "f" : kv.Value is int ? "i" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				b.Append(kind).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
			}
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, b.ToString());
		}
	}
}
