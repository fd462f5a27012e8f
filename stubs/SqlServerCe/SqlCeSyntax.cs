// Stand-in for Microsoft SQL Server Compact 3.5: the SQL Server forms LINQ to SQL emits (TOP,
// CONVERT, @@IDENTITY / SCOPE_IDENTITY(), N'...' literals, ALTER COLUMN) rewritten into SQLite's.
// Square-bracket names and ';' separators are left as they are: SQLite reads both.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.SqlServerCe
{
    internal static class SqlCeSyntax
    {
        private static readonly Regex alterColumn = new Regex(@"^\s*ALTER\s+TABLE\s+\S+\s+ALTER\s+COLUMN\b", RegexOptions.IgnoreCase);

        /// <summary>
        /// Returns the SQLite text, or null for ALTER TABLE ... ALTER COLUMN: SQLite has no such
        /// statement, and its columns take any length, so the schema script already holds the
        /// final nullability and the statement has nothing left to do.
        /// </summary>
        internal static string ToSqlite(string sql)
        {
            if (sql == null || alterColumn.IsMatch(sql))
                return null;
            return MoveTopToLimit(Rewrite(sql));
        }

        private static bool IsIdent(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#' || c == '$';
        }

        private static bool WordAt(string s, int i, string word)
        {
            if (i > 0 && IsIdent(s[i - 1]))
                return false;
            if (string.Compare(s, i, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) != 0)
                return false;
            int end = i + word.Length;
            return end >= s.Length || !IsIdent(s[end]);
        }

        /// <summary>Index just past a quoted literal or bracketed name starting at i.</summary>
        private static int SkipQuoted(string s, int i)
        {
            char close = s[i] == '[' ? ']' : s[i];
            int j = i + 1;
            while (j < s.Length)
            {
                if (s[j] == close)
                {
                    if (close != ']' && j + 1 < s.Length && s[j + 1] == close)
                    {
                        j += 2;
                        continue;
                    }
                    return j + 1;
                }
                j++;
            }
            return j;
        }

        private static bool IsQuote(char c)
        {
            return c == '\'' || c == '"' || c == '[';
        }

        private static int SkipSpace(string s, int i)
        {
            while (i < s.Length && char.IsWhiteSpace(s[i]))
                i++;
            return i;
        }

        /// <summary>Index of the parenthesis closing the one at open.</summary>
        private static int MatchParen(string s, int open)
        {
            int depth = 0;
            for (int i = open; i < s.Length; )
            {
                if (IsQuote(s[i]))
                {
                    i = SkipQuoted(s, i);
                    continue;
                }
                if (s[i] == '(')
                    depth++;
                else if (s[i] == ')' && --depth == 0)
                    return i;
                i++;
            }
            return s.Length - 1;
        }

        private static List<string> SplitArguments(string s)
        {
            var parts = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i < s.Length; )
            {
                if (IsQuote(s[i]))
                {
                    i = SkipQuoted(s, i);
                    continue;
                }
                if (s[i] == '(')
                    depth++;
                else if (s[i] == ')')
                    depth--;
                else if (s[i] == ',' && depth == 0)
                {
                    parts.Add(s.Substring(start, i - start));
                    start = i + 1;
                }
                i++;
            }
            parts.Add(s.Substring(start));
            return parts;
        }

        /// <summary>CONVERT(type, expr[, style]) as a SQLite CAST to the type's storage class.</summary>
        private static string Cast(string type, string expr)
        {
            string name = type.Trim();
            int paren = name.IndexOf('(');
            // The length in a type such as nvarchar(10) is dropped, so the converted text is not
            // cut to that length as SQL Server Compact would cut it.
            if (paren >= 0)
                name = name.Substring(0, paren).Trim();
            switch (name.ToLowerInvariant())
            {
                // For bit the cast keeps the number as it is, so CONVERT(bit, 5) gives 5 here,
                // where SQL Server Compact gives 1.
                case "int": case "bigint": case "smallint": case "tinyint": case "bit":
                    return "CAST(" + expr + " AS INTEGER)";
                // decimal, numeric, money and smallmoney become floating-point REAL here, so their
                // exact scale is not kept as SQL Server Compact keeps it.
                case "float": case "real": case "decimal": case "numeric": case "money": case "smallmoney":
                    return "CAST(" + expr + " AS REAL)";
                case "datetime": case "smalldatetime": case "datetime2": case "date": case "time": case "datetimeoffset":
                    // SQLite keeps dates as text; a cast would turn them into numbers.
                    return "(" + expr + ")";
                default:
                    return "CAST(" + expr + " AS TEXT)";
            }
        }

        private static string Rewrite(string s)
        {
            var sb = new StringBuilder(s.Length);
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                if (IsQuote(c))
                {
                    int end = SkipQuoted(s, i);
                    sb.Append(s, i, end - i);
                    i = end;
                }
                else if ((c == 'N' || c == 'n') && i + 1 < s.Length && s[i + 1] == '\'' && (i == 0 || !IsIdent(s[i - 1])))
                {
                    i++; // N'...' is a plain '...' literal in SQLite
                }
                else if (WordAt(s, i, "CONVERT") && SkipSpace(s, i + 7) < s.Length && s[SkipSpace(s, i + 7)] == '(')
                {
                    int open = SkipSpace(s, i + 7);
                    int close = MatchParen(s, open);
                    List<string> args = SplitArguments(s.Substring(open + 1, close - open - 1));
                    // Any third style argument is dropped, so the date and number text formats
                    // that SQL Server Compact picks by style are not applied.
                    sb.Append(Cast(args[0], Rewrite(args[1])));
                    i = close + 1;
                }
                else if (WordAt(s, i, "@@IDENTITY"))
                {
                    sb.Append("last_insert_rowid()");
                    i += 10;
                }
                else if (WordAt(s, i, "SCOPE_IDENTITY"))
                {
                    int open = SkipSpace(s, i + 14);
                    sb.Append("last_insert_rowid()");
                    i = open < s.Length && s[open] == '(' ? MatchParen(s, open) + 1 : i + 14;
                }
                else
                {
                    sb.Append(c);
                    i++;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// SELECT [DISTINCT] TOP (n) ... becomes SELECT [DISTINCT] ... LIMIT n, the LIMIT placed
        /// where that SELECT's parenthesised scope (or the statement) ends.
        /// </summary>
        private static string MoveTopToLimit(string s)
        {
            var edits = new List<KeyValuePair<int, KeyValuePair<int, string>>>(); // position -> (remove, insert)
            int depth = 0;
            for (int i = 0; i < s.Length; )
            {
                if (IsQuote(s[i]))
                {
                    i = SkipQuoted(s, i);
                    continue;
                }
                if (s[i] == '(')
                    depth++;
                else if (s[i] == ')')
                    depth--;
                else if (WordAt(s, i, "SELECT"))
                {
                    int j = SkipSpace(s, i + 6);
                    if (WordAt(s, j, "DISTINCT"))
                        j = SkipSpace(s, j + 8);
                    if (WordAt(s, j, "TOP"))
                    {
                        int k = SkipSpace(s, j + 3);
                        int countEnd;
                        string count;
                        if (k < s.Length && s[k] == '(')
                        {
                            countEnd = MatchParen(s, k) + 1;
                            count = s.Substring(k, countEnd - k);
                        }
                        else
                        {
                            countEnd = k;
                            while (countEnd < s.Length && IsIdent(s[countEnd]))
                                countEnd++;
                            count = s.Substring(k, countEnd - k);
                        }
                        edits.Add(new KeyValuePair<int, KeyValuePair<int, string>>(j, new KeyValuePair<int, string>(countEnd - j, string.Empty)));
                        edits.Add(new KeyValuePair<int, KeyValuePair<int, string>>(ScopeEnd(s, countEnd), new KeyValuePair<int, string>(0, " LIMIT " + count)));
                        i = countEnd;
                        continue;
                    }
                }
                i++;
            }
            if (edits.Count == 0)
                return s;
            edits.Sort((a, b) => b.Key.CompareTo(a.Key));
            var sb = new StringBuilder(s);
            foreach (var edit in edits)
            {
                sb.Remove(edit.Key, edit.Value.Key);
                sb.Insert(edit.Key, edit.Value.Value);
            }
            return sb.ToString();
        }

        private static int ScopeEnd(string s, int from)
        {
            int depth = 0;
            int i = from;
            while (i < s.Length)
            {
                if (IsQuote(s[i]))
                {
                    i = SkipQuoted(s, i);
                    continue;
                }
                if (s[i] == '(')
                    depth++;
                else if (s[i] == ')' && --depth < 0)
                    return i;
                else if (s[i] == ';' && depth == 0)
                    return i;
                i++;
            }
            while (i > from && char.IsWhiteSpace(s[i - 1]))
                i--;
            return i;
        }
    }
}
