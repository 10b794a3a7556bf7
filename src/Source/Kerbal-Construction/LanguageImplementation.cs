using System.Collections.Generic;

/// <summary>
/// The texts of one language by identifier. A table row holds the identifier in its first column
/// and the text in its second; "\n" in a text stands for a line break.
/// </summary>
public class LanguageImplementation
{
	private Dictionary<string, string> _texts = new Dictionary<string, string>();

	public string id { get; private set; }

	public LanguageImplementation(string languageID)
	{
		id = languageID;
	}

	public void LoadTextsFromTabDelimitedTable(string table)
	{
		TabDelimitedTableReader reader = new TabDelimitedTableReader(table);
		for(int row = 0; row < reader.rowCount; row++)
		{
			string[] columns = reader.GetRow(row);
			if(columns.Length < 2 || columns[0].Trim().Length == 0)
				continue;
			_texts[columns[0].Trim()] = columns[1].Replace("\\n", "\n");
		}
	}

	public bool TryGetText(string textID, out string text)
	{
		return _texts.TryGetValue(textID, out text);
	}
}
