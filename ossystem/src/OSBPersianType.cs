/*
 * Turns logical-order Persian and Arabic text into the form a left-to-right renderer that does no
 * shaping needs. Text splits the input at newlines. For each line, Shape first picks every
 * letter's joined presentation form from the forms table, looking only at its immediate neighbours
 * and merging lam with a following alef into one ligature; Reverse then flips the shaped line run
 * by run. Shaping must come first because it reads neighbours in logical order. Characters missing
 * from forms pass through shaping unchanged.
 */
using System.Collections.Generic;
using System.Text;

namespace UnityPersian
{
    /// <summary>
    /// Prepares Persian text for Unity's Text, which draws characters left to right and joins no
    /// letters: each letter takes its joined presentation form, then each line is reversed.
    /// </summary>
    public static class OSBPersianType
    {
        // Presentation forms: isolated, final, initial, medial. Letters with two forms join only on
        // the right; hamza joins neither side.
        static readonly Dictionary<char, char[]> forms = new Dictionary<char, char[]>
        {
            { '\u0621', new[] { '\uFE80' } },
            { '\u0622', new[] { '\uFE81', '\uFE82' } },
            { '\u0623', new[] { '\uFE83', '\uFE84' } },
            { '\u0624', new[] { '\uFE85', '\uFE86' } },
            { '\u0625', new[] { '\uFE87', '\uFE88' } },
            { '\u0626', new[] { '\uFE89', '\uFE8A', '\uFE8B', '\uFE8C' } },
            { '\u0627', new[] { '\uFE8D', '\uFE8E' } },
            { '\u0628', new[] { '\uFE8F', '\uFE90', '\uFE91', '\uFE92' } },
            { '\u0629', new[] { '\uFE93', '\uFE94' } },
            { '\u062A', new[] { '\uFE95', '\uFE96', '\uFE97', '\uFE98' } },
            { '\u062B', new[] { '\uFE99', '\uFE9A', '\uFE9B', '\uFE9C' } },
            { '\u062C', new[] { '\uFE9D', '\uFE9E', '\uFE9F', '\uFEA0' } },
            { '\u062D', new[] { '\uFEA1', '\uFEA2', '\uFEA3', '\uFEA4' } },
            { '\u062E', new[] { '\uFEA5', '\uFEA6', '\uFEA7', '\uFEA8' } },
            { '\u062F', new[] { '\uFEA9', '\uFEAA' } },
            { '\u0630', new[] { '\uFEAB', '\uFEAC' } },
            { '\u0631', new[] { '\uFEAD', '\uFEAE' } },
            { '\u0632', new[] { '\uFEAF', '\uFEB0' } },
            { '\u0633', new[] { '\uFEB1', '\uFEB2', '\uFEB3', '\uFEB4' } },
            { '\u0634', new[] { '\uFEB5', '\uFEB6', '\uFEB7', '\uFEB8' } },
            { '\u0635', new[] { '\uFEB9', '\uFEBA', '\uFEBB', '\uFEBC' } },
            { '\u0636', new[] { '\uFEBD', '\uFEBE', '\uFEBF', '\uFEC0' } },
            { '\u0637', new[] { '\uFEC1', '\uFEC2', '\uFEC3', '\uFEC4' } },
            { '\u0638', new[] { '\uFEC5', '\uFEC6', '\uFEC7', '\uFEC8' } },
            { '\u0639', new[] { '\uFEC9', '\uFECA', '\uFECB', '\uFECC' } },
            { '\u063A', new[] { '\uFECD', '\uFECE', '\uFECF', '\uFED0' } },
            { '\u0641', new[] { '\uFED1', '\uFED2', '\uFED3', '\uFED4' } },
            { '\u0642', new[] { '\uFED5', '\uFED6', '\uFED7', '\uFED8' } },
            { '\u0643', new[] { '\uFED9', '\uFEDA', '\uFEDB', '\uFEDC' } },
            { '\u0644', new[] { '\uFEDD', '\uFEDE', '\uFEDF', '\uFEE0' } },
            { '\u0645', new[] { '\uFEE1', '\uFEE2', '\uFEE3', '\uFEE4' } },
            { '\u0646', new[] { '\uFEE5', '\uFEE6', '\uFEE7', '\uFEE8' } },
            { '\u0647', new[] { '\uFEE9', '\uFEEA', '\uFEEB', '\uFEEC' } },
            { '\u0648', new[] { '\uFEED', '\uFEEE' } },
            { '\u0649', new[] { '\uFEEF', '\uFEF0' } },
            { '\u064A', new[] { '\uFEF1', '\uFEF2', '\uFEF3', '\uFEF4' } },
            { '\u067E', new[] { '\uFB56', '\uFB57', '\uFB58', '\uFB59' } },
            { '\u0686', new[] { '\uFB7A', '\uFB7B', '\uFB7C', '\uFB7D' } },
            { '\u0698', new[] { '\uFB8A', '\uFB8B' } },
            { '\u06A9', new[] { '\uFB8E', '\uFB8F', '\uFB90', '\uFB91' } },
            { '\u06AF', new[] { '\uFB92', '\uFB93', '\uFB94', '\uFB95' } },
            { '\u06CC', new[] { '\uFBFC', '\uFBFD', '\uFBFE', '\uFBFF' } },
        };

        // Lam followed by one of these alefs: the ligature's isolated and final forms.
        static readonly Dictionary<char, char[]> lamAlef = new Dictionary<char, char[]>
        {
            { '\u0622', new[] { '\uFEF5', '\uFEF6' } },
            { '\u0623', new[] { '\uFEF7', '\uFEF8' } },
            { '\u0625', new[] { '\uFEF9', '\uFEFA' } },
            { '\u0627', new[] { '\uFEFB', '\uFEFC' } },
        };

        /// <summary>
        /// Null or empty input is returned as is; otherwise line breaks stay where they are and
        /// only the characters within each line are reordered.
        /// </summary>
        public static string Text(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
                lines[i] = Reverse(Shape(lines[i]));
            return string.Join("\n", lines);
        }

        /// <summary>
        /// Only characters with an entry in forms count as letters, so anything else, including
        /// spaces and digits, breaks joining.
        /// </summary>
        static bool IsLetter(char c) { return forms.ContainsKey(c); }

        /// <summary>
        /// Only letters with four forms connect to a following letter; two-form letters and the
        /// one-form hamza do not.
        /// </summary>
        static bool JoinsNext(char c) { return forms.TryGetValue(c, out char[] f) && f.Length == 4; }

        static string Shape(string line)
        {
            StringBuilder shaped = new StringBuilder(line.Length);
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (!IsLetter(c))
                {
                    shaped.Append(c);
                    continue;
                }

                // Whether a letter joins the one before it depends only on the previous character
                // having four forms, checked on the unshaped line.
                bool joinsPrevious = i > 0 && JoinsNext(line[i - 1]);

                // Lam followed by an alef listed in lamAlef becomes one ligature, in its final
                // form if the previous letter joins and isolated otherwise. The i++ consumes the
                // alef, so the next letter finds a two-form alef before it and starts unjoined.
                if (c == '\u0644' && i + 1 < line.Length && lamAlef.TryGetValue(line[i + 1], out char[] ligature))
                {
                    shaped.Append(ligature[joinsPrevious ? 1 : 0]);
                    i++;
                    continue;
                }

                char[] f = forms[c];
                // A letter joins forward only if it has four forms and the next character is a
                // letter other than hamza.
                bool joinsFollowing = f.Length == 4 && i + 1 < line.Length && IsLetter(line[i + 1]) && line[i + 1] != '\u0621';

                // One-form letters are always isolated. Otherwise joins on both sides give medial
                // f[3], previous only gives final f[1], following only gives initial f[2], and
                // neither gives isolated f[0]; two-form letters never join forward, so they only
                // reach f[0] or f[1].
                if (f.Length == 1)
                    shaped.Append(f[0]);
                else if (joinsPrevious && joinsFollowing)
                    shaped.Append(f[3]);
                else if (joinsPrevious)
                    shaped.Append(f[1]);
                else if (joinsFollowing)
                    shaped.Append(f[2]);
                else
                    shaped.Append(f[0]);
            }
            return shaped.ToString();
        }

        /// <summary>
        /// ASCII digits, Latin letters, and Persian and Arabic-Indic digits count as left to right.
        /// </summary>
        static bool IsLeftToRight(char c)
        {
            return (c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '\u06F0' && c <= '\u06F9') || (c >= '\u0660' && c <= '\u0669');
        }

        /// <summary>
        /// Right to left covers the Arabic block and both presentation-form blocks, minus the
        /// digits above; spaces and punctuation are neither left to right nor right to left.
        /// </summary>
        static bool IsRightToLeft(char c)
        {
            return !IsLeftToRight(c) && ((c >= '\u0600' && c <= '\u06FF') || (c >= '\uFB50' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFF'));
        }

        /// <summary>
        /// Reverses the line so it reads right to left, keeping each run of digits or Latin text
        /// (with the marks between its characters) in its own order.
        /// </summary>
        static string Reverse(string line)
        {
            // Each run starts at the current character. A right-to-left or neutral character forms
            // a run by itself; a left-to-right one extends over the following characters that are
            // not right to left, ending at the last left-to-right one among them.
            List<string> runs = new List<string>();
            for (int i = 0; i < line.Length;)
            {
                int last = i;
                if (IsLeftToRight(line[i]))
                {
                    for (int j = i; j < line.Length && !IsRightToLeft(line[j]); j++)
                        if (IsLeftToRight(line[j]))
                            last = j;
                }
                // With P standing for a Persian letter, "P ab 12" gives the runs P, " " and "ab
                // 12": the space inside the Latin run stays with it, while a space that trails
                // after the run becomes a run of its own.
                runs.Add(line.Substring(i, last - i + 1));
                i = last + 1;
            }
            // Reversing the list of runs rather than the characters keeps each run's inner order,
            // so P, " ", "ab 12" comes out as "ab 12", " ", P.
            runs.Reverse();
            return string.Concat(runs);
        }
    }
}
