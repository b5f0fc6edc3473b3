/*
 * Keeps the chosen language in PlayerPrefs under "LanguageType" and looks texts up by id in the
 * Language text resource, read once on the first lookup. Changing the language raises
 * OnLanguageTypeChange so listeners can refresh their texts.
 */
using System;
using System.Collections.Generic;
using Knight.Core.LanguageMgr;
using UnityEngine;

public class LanguageManager
{
	public static LanguageManager Instance = new LanguageManager ();
	public event Action OnLanguageTypeChange;
	Dictionary<int, string[]> table;

	public LanguageType CurLanguageType
	{
		get { return (LanguageType) PlayerPrefs.GetInt ("LanguageType", 0); }
	}

	public void ChangeLanguageType (LanguageType type)
	{
		PlayerPrefs.SetInt ("LanguageType", (int) type);
		OnLanguageTypeChange?.Invoke ();
	}

	// Language.txt holds a line per id: the id, the English text and the Chinese text, split by tabs.
	public string GetValue (int id)
	{
		if (table == null)
		{
			table = new Dictionary<int, string[]> ();
			foreach (string line in Resources.Load<TextAsset> ("Language").text.Split ('\n'))
			{
				string[] columns = line.TrimEnd ('\r').Split ('\t');
				// Lines without exactly three columns, such as a blank last line, are skipped.
				if (columns.Length == 3)
				{
					table[Convert.ToInt32 (columns[0])] = columns;
				}
			}
		}
		// Column 0 is the id, so English (0) reads column 1 and Chinese (1) column 2; an id
		// missing from the file throws KeyNotFoundException.
		return table[id][(int) CurLanguageType + 1];
	}

	public string GetValueToFormat (int id, object arg)
	{
		return string.Format (GetValue (id), arg);
	}
}
