using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The game's texts in English and Russian, read from Resources/dictionary: a line an entry,
/// index, English and Russian separated by tabs.
/// </summary>
public class ReadDictionary : MonoBehaviour {

	public class Entry {
		public int Index;
		public string English, Russian;
	}

	public static ReadDictionary dictionary;

	public List<GameObject> toTranslate = new List<GameObject>();
	Dictionary<int, Entry> entries = new Dictionary<int, Entry>();

	bool isRussian {
		get { return Application.systemLanguage == SystemLanguage.Russian; }
	}

	void Awake () {
		dictionary = this;
		TextAsset data = Resources.Load("dictionary", typeof(TextAsset)) as TextAsset;
		foreach (string line in data.text.Split('\n')) {
			string[] parts = line.TrimEnd('\r').Split('\t');
			if (parts.Length < 3) continue;
			Entry e = new Entry { Index = int.Parse(parts[0]), English = parts[1], Russian = parts[2] };
			entries[e.Index] = e;
		}
	}

	/// <summary>
	/// Entry i in the player's language; empty where there is none.
	/// </summary>
	public string GetbyIndex(int i) {
		Entry e;
		if (!entries.TryGetValue(i, out e)) return string.Empty;
		return isRussian ? e.Russian : e.English;
	}

	public Entry FindEnglish(string text) {
		foreach (Entry e in entries.Values) {
			if (e.English == text) return e;
		}
		return null;
	}

	public void TranslateAll() {
		if (!isRussian) return;
		foreach (GameObject go in toTranslate) {
			Entry e = FindEnglish(go.GetComponent<Text>().text);
			if (e != null) go.GetComponent<Text>().text = e.Russian;
		}
	}
}
