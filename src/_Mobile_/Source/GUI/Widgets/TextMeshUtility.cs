using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Placing and word wrapping the texts of tk2dTextMeshes.
/// </summary>
public static class TextMeshUtility
{
	/// <summary>
	/// Centers the label on the background (x and y), moved by the offset.
	/// </summary>
	public static void CenterLabel(Transform background, tk2dTextMesh label, Vector3 offset)
	{
		label.anchor = TextAnchor.MiddleCenter;
		label.Commit();
		Vector3 position = background.position + offset;
		position.z = label.transform.position.z + offset.z;
		label.transform.position = position;
	}

	/// <summary>
	/// CenterLabel for a label mirrored by a negative x scale, whose anchor 2D Toolkit mirrors
	/// too: the label is centered with its scale made positive, then mirrored again.
	/// </summary>
	public static void CenterLabelWithScaleWorkaround(Transform background, tk2dTextMesh label, Vector3 offset)
	{
		Vector3 scale = label.scale;
		if(scale.x >= 0)
		{
			CenterLabel(background, label, offset);
			return;
		}
		label.scale = new Vector3(-scale.x, scale.y, scale.z);
		CenterLabel(background, label, offset);
		label.scale = scale;
		label.Commit();
	}

	/// <summary>
	/// Breaks the text into lines of at most lineWidth characters at the split characters
	/// (a space when none are given), keeping the text's own line breaks. A word longer
	/// than a line stands on a line of its own. A lineWidth below 1 leaves the text as it is.
	/// </summary>
	public static string GetWordWrappedTextExplicitLinebreaks(string text, int lineWidth, char[] splitChars)
	{
		if(text == null || lineWidth < 1)
			return text;
		if(splitChars == null || splitChars.Length == 0)
			splitChars = new char[] { ' ' };

		List<string> lines = new List<string>();
		foreach(string paragraph in text.Replace("\r\n", "\n").Split('\n'))
		{
			StringBuilder line = new StringBuilder();
			foreach(string word in paragraph.Split(splitChars, System.StringSplitOptions.RemoveEmptyEntries))
			{
				if(line.Length > 0 && line.Length + 1 + word.Length > lineWidth)
				{
					lines.Add(line.ToString());
					line.Length = 0;
				}
				if(line.Length > 0)
					line.Append(splitChars[0]);
				line.Append(word);
			}
			lines.Add(line.ToString());
		}
		return string.Join("\n", lines.ToArray());
	}
}
