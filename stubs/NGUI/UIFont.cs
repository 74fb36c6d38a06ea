// Stand-in for NGUI's UIFont: the font asset labels use; wraps text by an estimate of glyph widths
// (half an em for ASCII, a whole em for wider characters such as CJK).
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIFont : MonoBehaviour
{
	/// <summary>Breaks the text into lines no wider than maxWidth (in ems, i.e. the label's line width over its
	/// scale), at spaces or after wide characters; keeps at most maxLineCount lines (0: any). With encoding,
	/// colour codes such as [ff0000] and [-] take no width and are never split.</summary>
	public string WrapText(string text, float maxWidth, int maxLineCount, bool encoding)
	{
		if (string.IsNullOrEmpty(text)) return "";
		List<string> lines = new List<string>();
		foreach (string para in text.Split('\n'))
		{
			StringBuilder line = new StringBuilder();
			float width = 0f, widthAtBreak = 0f;
			int breakAt = -1;
			for (int i = 0; i < para.Length; i++)
			{
				int code = encoding ? CodeLength(para, i) : 0;
				if (code > 0)
				{
					line.Append(para, i, code);
					i += code - 1;
					continue;
				}
				char c = para[i];
				float advance = c < 128 ? 0.5f : 1f;
				if (maxWidth > 0f && width + advance > maxWidth && line.Length > 0 && c != ' ')
				{
					if (breakAt > 0 && breakAt < line.Length)
					{
						lines.Add(line.ToString(0, breakAt).TrimEnd(' '));
						string rest = line.ToString(breakAt, line.Length - breakAt);
						line.Clear().Append(rest);
						width -= widthAtBreak;
					}
					else
					{
						lines.Add(line.ToString().TrimEnd(' '));
						line.Clear();
						width = 0f;
					}
					breakAt = -1;
				}
				line.Append(c);
				width += advance;
				if (c == ' ' || advance >= 1f)
				{
					breakAt = line.Length;
					widthAtBreak = width;
				}
			}
			lines.Add(line.ToString());
		}
		if (maxLineCount > 0 && lines.Count > maxLineCount) lines.RemoveRange(maxLineCount, lines.Count - maxLineCount);
		return string.Join("\n", lines);
	}

	// Length of the colour code starting at i ([rrggbb] or [-]), or 0.
	static int CodeLength(string s, int i)
	{
		if (s[i] != '[') return 0;
		if (i + 2 < s.Length && s[i + 1] == '-' && s[i + 2] == ']') return 3;
		if (i + 7 >= s.Length || s[i + 7] != ']') return 0;
		for (int k = 1; k < 7; k++)
			if (!System.Uri.IsHexDigit(s[k + i])) return 0;
		return 8;
	}
}
