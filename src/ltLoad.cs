using System;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// The game's texts by key. They ship as Resources/english.txt beside the game, one key=text a
/// line; the table is read once, before any script asks for a text.
/// </summary>
public class ltLoad {
	public static ltLoad ltl = new ltLoad();

	private Dictionary<string, string> texts = new Dictionary<string, string>();

	public ltLoad () {
		string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "english.txt");
		foreach (string line in File.ReadAllLines(path)) {
			int split = line.IndexOf('=');
			if (split > 0) {
				texts[line.Substring(0, split)] = line.Substring(split + 1);
			}
		}
	}

	/// <summary>
	/// A key without a text comes back as the key itself.
	/// </summary>
	public string fcGT (string key) {
		string text;
		if (texts.TryGetValue(key, out text)) {
			return text;
		}
		return key;
	}
}
