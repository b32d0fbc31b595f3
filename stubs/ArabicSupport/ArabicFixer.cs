// Stand-in for the ArabicSupport plug-in, written from its callers: shapes Arabic text into
// presentation forms and reverses it into visual order for a left-to-right text renderer.
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
	public class ArabicFixer
	{
		// Letter, then its isolated, final[, initial, medial] forms. Two forms: joins only to the
		// letter before it; one form: joins to nothing.
		static readonly string[] FormTable =
		{
			"\u0621\uFE80", "\u0622\uFE81\uFE82", "\u0623\uFE83\uFE84", "\u0624\uFE85\uFE86",
			"\u0625\uFE87\uFE88", "\u0626\uFE89\uFE8A\uFE8B\uFE8C", "\u0627\uFE8D\uFE8E",
			"\u0628\uFE8F\uFE90\uFE91\uFE92", "\u0629\uFE93\uFE94", "\u062A\uFE95\uFE96\uFE97\uFE98",
			"\u062B\uFE99\uFE9A\uFE9B\uFE9C", "\u062C\uFE9D\uFE9E\uFE9F\uFEA0", "\u062D\uFEA1\uFEA2\uFEA3\uFEA4",
			"\u062E\uFEA5\uFEA6\uFEA7\uFEA8", "\u062F\uFEA9\uFEAA", "\u0630\uFEAB\uFEAC", "\u0631\uFEAD\uFEAE",
			"\u0632\uFEAF\uFEB0", "\u0633\uFEB1\uFEB2\uFEB3\uFEB4", "\u0634\uFEB5\uFEB6\uFEB7\uFEB8",
			"\u0635\uFEB9\uFEBA\uFEBB\uFEBC", "\u0636\uFEBD\uFEBE\uFEBF\uFEC0", "\u0637\uFEC1\uFEC2\uFEC3\uFEC4",
			"\u0638\uFEC5\uFEC6\uFEC7\uFEC8", "\u0639\uFEC9\uFECA\uFECB\uFECC", "\u063A\uFECD\uFECE\uFECF\uFED0",
			"\u0641\uFED1\uFED2\uFED3\uFED4", "\u0642\uFED5\uFED6\uFED7\uFED8", "\u0643\uFED9\uFEDA\uFEDB\uFEDC",
			"\u0644\uFEDD\uFEDE\uFEDF\uFEE0", "\u0645\uFEE1\uFEE2\uFEE3\uFEE4", "\u0646\uFEE5\uFEE6\uFEE7\uFEE8",
			"\u0647\uFEE9\uFEEA\uFEEB\uFEEC", "\u0648\uFEED\uFEEE", "\u0649\uFEEF\uFEF0", "\u064A\uFEF1\uFEF2\uFEF3\uFEF4",
		};
		static readonly Dictionary<char, string> Forms = new Dictionary<char, string>();
		// Alef variant -> isolated lam-alef ligature (the final form is the next code point).
		static readonly Dictionary<char, char> LamAlef = new Dictionary<char, char>
		{
			{ '\u0622', '\uFEF5' }, { '\u0623', '\uFEF7' }, { '\u0625', '\uFEF9' }, { '\u0627', '\uFEFB' },
		};

		static ArabicFixer()
		{
			foreach (string f in FormTable) Forms[f[0]] = f.Substring(1);
		}

		public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
		{
			if (string.IsNullOrEmpty(str)) return str;
			bool arabic = false;
			foreach (char c in str) arabic |= IsArabicLetter(c);
			if (!arabic) return str;
			var chars = new List<char>();
			foreach (char c in str) if (!IsMark(c)) chars.Add(c);

			// Shape, in logical order, into units: one character each, a lam-alef ligature for two.
			var units = new List<char>();
			int swallowed = -1;
			for (int i = 0; i < chars.Count; i++)
			{
				char c = chars[i];
				if (i == swallowed) continue;
				int p = i - 1, n = i + 1;
				bool joinsPrev = p >= 0 && JoinsNext(chars[p]) && JoinsPrev(c);
				char ligature;
				if (c == '\u0644' && n < chars.Count && LamAlef.TryGetValue(chars[n], out ligature))
				{
					units.Add((char)(ligature + (joinsPrev ? 1 : 0)));
					swallowed = n;
					continue;
				}
				bool joinsNext = n < chars.Count && JoinsNext(c) && JoinsPrev(chars[n]);
				if (Forms.ContainsKey(c)) c = Forms[c][joinsPrev ? (joinsNext ? 3 : 1) : (joinsNext ? 2 : 0)];
				units.Add(c);
			}

			// Units in a left-to-right run: Latin letters, digits, and neutrals lying between two of them.
			var ltr = new bool[units.Count];
			for (int i = 0; i < units.Count; i++) ltr[i] = Kind(units[i]) == 'L';
			for (int i = 0; i < units.Count; i++)
			{
				if (Kind(units[i]) != 'N') continue;
				int a = i - 1, b = i + 1;
				while (a >= 0 && Kind(units[a]) == 'N') a--;
				while (b < units.Count && Kind(units[b]) == 'N') b++;
				ltr[i] = a >= 0 && b < units.Count && ltr[a] && ltr[b];
			}

			// Visual order: reverse everything, but keep each left-to-right run in its own order.
			var sb = new StringBuilder(str.Length);
			for (int i = units.Count - 1; i >= 0; )
			{
				if (!ltr[i]) { sb.Append(units[i]); i--; continue; }
				int j = i;
				while (j > 0 && ltr[j - 1]) j--;
				for (int k = j; k <= i; k++) sb.Append(units[k]);
				i = j - 1;
			}
			return sb.ToString();
		}

		static bool JoinsPrev(char c)
		{
			return Forms.ContainsKey(c) && Forms[c].Length > 1;
		}

		static bool JoinsNext(char c)
		{
			return Forms.ContainsKey(c) && Forms[c].Length > 2;
		}

		// Harakat and other Arabic combining marks.
		static bool IsMark(char c)
		{
			return c >= '\u064B' && c <= '\u065F' || c == '\u0670' || c >= '\u0610' && c <= '\u061A'
				|| c >= '\u06D6' && c <= '\u06DC' || c >= '\u06DF' && c <= '\u06E4' || c == '\u06E7' || c == '\u06E8'
				|| c >= '\u06EA' && c <= '\u06ED';
		}

		static bool IsArabicLetter(char c)
		{
			return char.IsLetter(c) && (c >= '\u0600' && c <= '\u06FF' || c >= '\u0750' && c <= '\u077F'
				|| c >= '\uFB50' && c <= '\uFDFF' || c >= '\uFE70' && c <= '\uFEFF');
		}

		// 'R' for Arabic letters, 'L' for other letters and all digits, 'N' otherwise.
		static char Kind(char unit)
		{
			if (IsArabicLetter(unit)) return 'R';
			return char.IsLetterOrDigit(unit) ? 'L' : 'N';
		}
	}
}
