// A replacement for the ArabicSupport library, written for this project: it joins Arabic letters into their
// contextual presentation forms and orders each line for left-to-right display.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace ArabicSupport
{
	public static class ArabicFixer
	{
		// Rows of: letter, its first presentation form, how many forms there are (isolated, final, initial, medial).
		// 4 joins on both sides, 2 joins only to the letter before it, 1 never joins.
		// ى and ں have no initial or medial form in the presentation blocks; they end words, so they count as 2.
		static readonly int[] Letters = {
			0x0621, 0xFE80, 1, 0x0622, 0xFE81, 2, 0x0623, 0xFE83, 2, 0x0624, 0xFE85, 2,
			0x0625, 0xFE87, 2, 0x0626, 0xFE89, 4, 0x0627, 0xFE8D, 2, 0x0628, 0xFE8F, 4,
			0x0629, 0xFE93, 2, 0x062A, 0xFE95, 4, 0x062B, 0xFE99, 4, 0x062C, 0xFE9D, 4,
			0x062D, 0xFEA1, 4, 0x062E, 0xFEA5, 4, 0x062F, 0xFEA9, 2, 0x0630, 0xFEAB, 2,
			0x0631, 0xFEAD, 2, 0x0632, 0xFEAF, 2, 0x0633, 0xFEB1, 4, 0x0634, 0xFEB5, 4,
			0x0635, 0xFEB9, 4, 0x0636, 0xFEBD, 4, 0x0637, 0xFEC1, 4, 0x0638, 0xFEC5, 4,
			0x0639, 0xFEC9, 4, 0x063A, 0xFECD, 4, 0x0641, 0xFED1, 4, 0x0642, 0xFED5, 4,
			0x0643, 0xFED9, 4, 0x0644, 0xFEDD, 4, 0x0645, 0xFEE1, 4, 0x0646, 0xFEE5, 4,
			0x0647, 0xFEE9, 4, 0x0648, 0xFEED, 2, 0x0649, 0xFEEF, 2, 0x064A, 0xFEF1, 4,
			// Persian and Urdu letters, from Presentation Forms-A
			0x0671, 0xFB50, 2, 0x0679, 0xFB66, 4, 0x067E, 0xFB56, 4, 0x0686, 0xFB7A, 4,
			0x0688, 0xFB88, 2, 0x0691, 0xFB8C, 2, 0x0698, 0xFB8A, 2, 0x06A9, 0xFB8E, 4,
			0x06AF, 0xFB92, 4, 0x06BA, 0xFB9E, 2, 0x06BE, 0xFBAA, 4, 0x06C0, 0xFBA4, 2,
			0x06C1, 0xFBA6, 4, 0x06CC, 0xFBFC, 4, 0x06D2, 0xFBAE, 2, 0x06D3, 0xFBB0, 2,
		};
		// Alefs that make a ligature after lam, each followed by the ligature's isolated form (final is one more).
		static readonly int[] LamAlefs = { 0x0622, 0xFEF5, 0x0623, 0xFEF7, 0x0625, 0xFEF9, 0x0627, 0xFEFB };
		const string Mirrored = "()[]{}<>«»";
		static readonly Dictionary<char, int> Rows = new Dictionary<char, int>();

		// Bidi classes used below.
		const int L = 0, R = 1, Num = 2, Neutral = 3, Mark = 4;

		static ArabicFixer()
		{
			for (int i = 0; i < Letters.Length; i += 3)
				Rows[(char)Letters[i]] = i;
		}

		public static string Fix(string str)
		{
			return Fix(str, false, false);
		}

		public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
		{
			if (string.IsNullOrEmpty(str) || !HasArabic(str))
				return str;
			string[] lines = str.Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i];
				bool cr = line.EndsWith("\r");
				if (cr)
					line = line.Substring(0, line.Length - 1);
				if (!showTashkeel)
					line = DropTashkeel(line);
				line = Reorder(Shape(line));
				if (useHinduNumbers)
				{
					char[] chars = line.ToCharArray();
					for (int j = 0; j < chars.Length; j++)
						if (chars[j] >= '0' && chars[j] <= '9')
							chars[j] = (char)(chars[j] - '0' + 0x0660);
					line = new string(chars);
				}
				lines[i] = cr ? line + "\r" : line;
			}
			return string.Join("\n", lines);
		}

		static bool IsTashkeel(char c)
		{
			return (c >= '\u064B' && c <= '\u065F') || c == '\u0670';
		}

		static bool HasArabic(string s)
		{
			foreach (char c in s)
				if (char.IsLetter(c) && ((c >= '\u0600' && c <= '\u06FF') || (c >= '\u0750' && c <= '\u077F')
					|| (c >= '\u08A0' && c <= '\u08FF') || (c >= '\uFB50' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFC')))
					return true;
			return false;
		}

		static string DropTashkeel(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			foreach (char c in s)
				if (!IsTashkeel(c))
					sb.Append(c);
			return sb.ToString();
		}

		// Joining type: 'D' both sides, 'R' right only, 'C' joins both but keeps its shape (tatweel, ZWJ),
		// 'T' transparent (marks), 'U' none.
		static char JoinType(char c)
		{
			if (c == '\u0640' || c == '\u200D')
				return 'C';
			if (CharUnicodeInfo.GetUnicodeCategory(c) == UnicodeCategory.NonSpacingMark)
				return 'T';
			int row;
			if (!Rows.TryGetValue(c, out row))
				return 'U';
			int count = Letters[row + 2];
			return count == 4 ? 'D' : count == 2 ? 'R' : 'U';
		}

		// The index of the nearest character before or after i that is not a transparent mark, or -1.
		static int Neighbour(string s, int i, int step)
		{
			for (i += step; i >= 0 && i < s.Length; i += step)
				if (JoinType(s[i]) != 'T')
					return i;
			return -1;
		}

		static int LamAlef(char c)
		{
			for (int i = 0; i < LamAlefs.Length; i += 2)
				if (LamAlefs[i] == c)
					return LamAlefs[i + 1];
			return 0;
		}

		// Replaces each letter by its isolated, final, initial or medial form, and lam with alef by their ligature.
		static string Shape(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				int row;
				if (!Rows.TryGetValue(c, out row))
				{
					sb.Append(c);
					continue;
				}
				int p = Neighbour(s, i, -1), n = Neighbour(s, i, 1);
				char pt = p < 0 ? 'U' : JoinType(s[p]), nt = n < 0 ? 'U' : JoinType(s[n]);
				bool joinsBefore = (pt == 'D' || pt == 'C') && Letters[row + 2] > 1;
				bool joinsAfter = (nt == 'D' || nt == 'R' || nt == 'C') && Letters[row + 2] == 4;
				if (c == '\u0644' && n >= 0 && LamAlef(s[n]) != 0)
				{
					// Marks between lam and alef follow the ligature.
					sb.Append((char)(LamAlef(s[n]) + (joinsBefore ? 1 : 0)));
					sb.Append(s, i + 1, n - i - 1);
					i = n;
					continue;
				}
				int form = joinsBefore && joinsAfter ? 3 : joinsAfter ? 2 : joinsBefore ? 1 : 0;
				sb.Append((char)(Letters[row + 1] + form));
			}
			return sb.ToString();
		}

		static int BidiClass(char c)
		{
			if (char.IsLetter(c) && ((c >= '\u0590' && c <= '\u08FF') || (c >= '\uFB1D' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFC')))
				return R;
			if ((c >= '0' && c <= '9') || (c >= '\u0660' && c <= '\u0669') || (c >= '\u06F0' && c <= '\u06F9'))
				return Num;
			if (char.IsLetter(c))
				return L;
			UnicodeCategory cat = CharUnicodeInfo.GetUnicodeCategory(c);
			if (cat == UnicodeCategory.NonSpacingMark || cat == UnicodeCategory.EnclosingMark || char.IsLowSurrogate(c))
				return Mark;
			return Neutral;
		}

		// A simple run-based bidi: the line's direction is that of its first strong letter; Arabic runs are
		// reversed, Latin words and numbers keep their own order, spaces and punctuation go with their neighbours.
		static string Reorder(string s)
		{
			int len = s.Length;
			int[] t = new int[len];
			for (int i = 0; i < len; i++)
				t[i] = BidiClass(s[i]);
			// A single separator between digits belongs to the number; a mark takes its base's class.
			for (int i = 1; i < len - 1; i++)
				if (t[i] == Neutral && ".,:".IndexOf(s[i]) >= 0 && t[i - 1] == Num && t[i + 1] == Num)
					t[i] = Num;
			for (int i = 0; i < len; i++)
				if (t[i] == Mark)
					t[i] = i == 0 ? Neutral : t[i - 1];
			int dir = L;
			for (int i = 0; i < len; i++)
				if (t[i] == L || t[i] == R)
				{
					dir = t[i];
					break;
				}
			// A number after Latin text (or at the start of a left-to-right line) is part of the Latin text.
			int last = dir;
			for (int i = 0; i < len; i++)
				if (t[i] == L || t[i] == R)
					last = t[i];
				else if (t[i] == Num && last == L)
					t[i] = L;
			// Neutrals between two sides of the same direction take it, else the line's direction; numbers count as R.
			for (int i = 0; i < len; i++)
			{
				if (t[i] != Neutral)
					continue;
				int end = i;
				while (end < len && t[end] == Neutral)
					end++;
				int before = i == 0 ? dir : Math.Min(t[i - 1], R), after = end == len ? dir : Math.Min(t[end], R);
				for (int j = i; j < end; j++)
					t[j] = before == after ? before : dir;
				i = end - 1;
			}
			// Levels: 0 left-to-right, 1 right-to-left, 2 numbers and Latin inside right-to-left text.
			int[] level = new int[len];
			for (int i = 0; i < len; i++)
				level[i] = dir == L ? t[i] : (t[i] == R ? 1 : 2);
			// Clusters (a letter with its marks) move as one; reverse runs from the highest level down.
			List<int> starts = new List<int>();
			for (int i = 0; i < len; i++)
				if (i == 0 || BidiClass(s[i]) != Mark)
					starts.Add(i);
			for (int lv = 2; lv >= 1; lv--)
				for (int a = 0; a < starts.Count; a++)
				{
					if (level[starts[a]] < lv)
						continue;
					int b = a;
					while (b + 1 < starts.Count && level[starts[b + 1]] >= lv)
						b++;
					starts.Reverse(a, b - a + 1);
					a = b;
				}
			StringBuilder sb = new StringBuilder(len);
			foreach (int st in starts)
			{
				int end = st + 1;
				while (end < len && BidiClass(s[end]) == Mark)
					end++;
				int m = Mirrored.IndexOf(s[st]);
				if (m >= 0 && level[st] % 2 == 1)
					sb.Append(Mirrored[m ^ 1]).Append(s, st + 1, end - st - 1);
				else
					sb.Append(s, st, end - st);
			}
			return sb.ToString();
		}
	}
}
