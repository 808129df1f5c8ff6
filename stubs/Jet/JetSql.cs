// Stand-in for the Microsoft Jet OLE DB provider (System.Data.OleDb) on SQLite.
// Translates the Jet SQL dialect used by the program into SQLite SQL.
// Text inside '...', "..." and [...] is never touched.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    internal static class JetSql
    {
        private const char Mark = '\u0001';
        private const RegexOptions Opt = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;

        // Placeholder of a masked literal / bracketed name, e.g. "\u00013\u0001".
        private const string Lit = "\u0001\\d+\u0001";

        private static readonly Regex AlterColumn = new Regex(@"^ALTER\s+TABLE\s+\S+\s+ALTER\s+COLUMN\b", Opt);
        private static readonly Regex AlterAdd = new Regex(@"^(ALTER\s+TABLE\s+\S+\s+)ADD\s+(?:COLUMN\s+)?(.*)$", Opt | RegexOptions.Singleline);
        private static readonly Regex AddConstraint = new Regex(@"^(CONSTRAINT|PRIMARY|UNIQUE|FOREIGN)\b", Opt);
        private static readonly Regex Ddl = new Regex(@"^(CREATE\s+TABLE|ALTER\s+TABLE)\b", Opt);
        private static readonly Regex ColumnType = new Regex(
            @"(?<pre>\(|,|\bADD\s+COLUMN)\s*(?<name>" + Lit + @"|\w+)\s+(?<type>COUNTER|YESNO|BIT|MEMO)\b(?:\s*\(\s*\d+\s*,\s*\d+\s*\))?" +
            @"(?<pk>\s+(?:CONSTRAINT\s+\S+\s+)?PRIMARY\s+KEY)?", Opt);
        private static readonly Regex PrimaryKey = new Regex(@"\bPRIMARY\s+KEY\b", Opt);
        private static readonly Regex ExternalDb = new Regex(@"(?<table>" + Lit + @"|[\w.]+)\s+IN\s+\u0001(?<file>\d+)\u0001", Opt);
        private static readonly Regex Top = new Regex(@"\bSELECT\s+(?<distinct>DISTINCT\s+)?TOP\s+(?<n>\d+)\s+(?!PERCENT\b)", Opt);
        private static readonly Regex Identity = new Regex(@"@@IDENTITY\b", Opt);
        private static readonly Regex DateValue = new Regex(@"\bDateValue\s*\(", Opt);
        private static readonly Regex First = new Regex(@"\bFirst\s*\(", Opt);
        private static readonly Regex True = new Regex(@"\bTrue\b", Opt);
        private static readonly Regex False = new Regex(@"\bFalse\b", Opt);
        private static readonly Regex IsoDate = new Regex(@"#(?<y>\d{4})-(?<m>\d{1,2})-(?<d>\d{1,2})(?<time>\s+\d{1,2}:\d{2}(?::\d{2})?)?#", Opt);
        private static readonly Regex UsDate = new Regex(@"#(?<m>\d{1,2})/(?<d>\d{1,2})/(?<y>\d{4})(?<time>\s+\d{1,2}:\d{2}(?::\d{2})?)?#", Opt);
        private static readonly Regex DefaultNow = new Regex(@"\bDEFAULT\s+NOW\s*\(\s*\)", Opt);
        private static readonly Regex Now = new Regex(@"\bNOW\s*\(\s*\)", Opt);
        private static readonly Regex Placeholder = new Regex(Lit);

        /// <summary>
        /// Translates one Jet statement into one or more SQLite statements (empty list = no-op).
        /// attach is called for every external database ("FROM S IN 'file'") and returns
        /// the schema alias under which the file is attached.
        /// </summary>
        internal static List<string> Translate(string sql, Func<string, string> attach)
        {
            var literals = new List<string>();
            var result = new List<string>();
            string s = Mask(sql ?? "", literals).Trim().TrimEnd(';', ' ', '\t', '\r', '\n');
            if (s.Length == 0)
            {
                return result;
            }

            // ALTER TABLE T ALTER COLUMN c type: SQLite does not need it.
            if (AlterColumn.IsMatch(s))
            {
                // Jet changes the column's type with ALTER COLUMN. This stub returns no statement,
                // so the SQLite column keeps the type it was created with.
                return result;
            }

            // ALTER TABLE T ADD [COLUMN] a x, b y -> one statement per column.
            var pieces = new List<string>();
            Match add = AlterAdd.Match(s);
            if (add.Success && !AddConstraint.IsMatch(add.Groups[2].Value))
            {
                foreach (string column in SplitTopLevel(add.Groups[2].Value))
                {
                    pieces.Add(add.Groups[1].Value + "ADD COLUMN " + column.Trim());
                }
            }
            else
            {
                pieces.Add(s);
            }

            foreach (string piece in pieces)
            {
                string t = piece;
                if (Ddl.IsMatch(t))
                {
                    t = ColumnTypes(t);
                }
                t = Rewrite(t, literals, attach);
                result.Add(Unmask(t, literals));
            }
            return result;
        }

        // COUNTER -> INTEGER [PRIMARY KEY] AUTOINCREMENT, YESNO/BIT -> BOOLEAN, MEMO -> TEXT.
        private static string ColumnTypes(string s)
        {
            bool otherKey = PrimaryKey.IsMatch(s);
            return ColumnType.Replace(s, m =>
            {
                string head = m.Groups["pre"].Value + " " + m.Groups["name"].Value + " ";
                string pk = m.Groups["pk"].Value;
                switch (m.Groups["type"].Value.ToUpperInvariant())
                {
                    case "COUNTER":
                        if (pk.Length > 0)
                        {
                            return head + "INTEGER" + pk + " AUTOINCREMENT";
                        }
                        // In Jet, a COUNTER column is not a primary key by itself. Here it becomes
                        // INTEGER PRIMARY KEY AUTOINCREMENT when the statement names no other key.
                        // When another key is named, it becomes plain INTEGER, which SQLite does
                        // not number on its own, unlike a Jet counter.
                        return head + (otherKey ? "INTEGER" : "INTEGER PRIMARY KEY AUTOINCREMENT");
                    case "MEMO":
                        return head + "TEXT" + pk;
                    default:
                        return head + "BOOLEAN" + pk;
                }
            });
        }

        private static string Rewrite(string s, List<string> literals, Func<string, string> attach)
        {
            // FROM S IN 'file' -> FROM alias.S
            s = ExternalDb.Replace(s, m =>
            {
                string lit = literals[int.Parse(m.Groups["file"].Value, CultureInfo.InvariantCulture)];
                if (lit[0] != '\'' && lit[0] != '"')
                {
                    return m.Value;
                }
                string file = lit.Substring(1, lit.Length - 2).Replace(new string(lit[0], 2), new string(lit[0], 1));
                return attach(file) + "." + m.Groups["table"].Value;
            });

            // SELECT TOP n ... -> SELECT ... LIMIT n (innermost/last first, also in sub-selects)
            while (true)
            {
                MatchCollection tops = Top.Matches(s);
                if (tops.Count == 0)
                {
                    break;
                }
                Match m = tops[tops.Count - 1];
                int start = m.Index + m.Length;
                int end = s.Length;
                int depth = 0;
                for (int i = start; i < s.Length; i++)
                {
                    if (s[i] == '(')
                    {
                        depth++;
                    }
                    else if (s[i] == ')')
                    {
                        if (depth == 0)
                        {
                            end = i;
                            break;
                        }
                        depth--;
                    }
                }
                // LIMIT n returns exactly n rows, whereas Jet's TOP n also returns the rows tied
                // with the last one in the ORDER BY.
                s = s.Substring(0, m.Index) + "SELECT " + m.Groups["distinct"].Value
                    + s.Substring(start, end - start).TrimEnd() + " LIMIT " + m.Groups["n"].Value
                    + s.Substring(end);
            }

            s = Identity.Replace(s, "last_insert_rowid()");
            s = DateValue.Replace(s, "date(");
            // Jet's First returns the value from the first record of the group; min( returns the
            // smallest value instead.
            s = First.Replace(s, "min(");
            // Jet stores and compares True as -1, but this stub writes 1, so a comparison with -1
            // or a sum over yes/no columns comes out differently than in Jet.
            s = True.Replace(s, "1");
            s = False.Replace(s, "0");
            s = IsoDate.Replace(s, DateLiteral);
            s = UsDate.Replace(s, DateLiteral);
            s = DefaultNow.Replace(s, "DEFAULT (datetime('now','localtime'))");
            s = Now.Replace(s, "datetime('now','localtime')");
            return s;
        }

        // #2024-05-06# / #05/06/2024 10:30# -> '2024-05-06' / '2024-05-06 10:30:00'
        private static string DateLiteral(Match m)
        {
            string date = string.Format(CultureInfo.InvariantCulture, "{0:0000}-{1:00}-{2:00}",
                int.Parse(m.Groups["y"].Value, CultureInfo.InvariantCulture),
                int.Parse(m.Groups["m"].Value, CultureInfo.InvariantCulture),
                int.Parse(m.Groups["d"].Value, CultureInfo.InvariantCulture));
            string time = m.Groups["time"].Value.Trim();
            if (time.Length > 0)
            {
                string[] p = time.Split(':');
                date += string.Format(CultureInfo.InvariantCulture, " {0:00}:{1:00}:{2:00}",
                    int.Parse(p[0], CultureInfo.InvariantCulture),
                    int.Parse(p[1], CultureInfo.InvariantCulture),
                    p.Length > 2 ? int.Parse(p[2], CultureInfo.InvariantCulture) : 0);
            }
            return "'" + date + "'";
        }

        // Replaces '...', "..." and [...] by placeholders so no rule touches them.
        private static string Mask(string sql, List<string> literals)
        {
            var sb = new StringBuilder(sql.Length);
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                if (c != '\'' && c != '"' && c != '[')
                {
                    sb.Append(c);
                    i++;
                    continue;
                }
                char close = c == '[' ? ']' : c;
                int j = i + 1;
                while (j < sql.Length)
                {
                    if (sql[j] == close)
                    {
                        // '' or "" inside a literal is an escaped quote
                        if (close != ']' && j + 1 < sql.Length && sql[j + 1] == close)
                        {
                            j += 2;
                            continue;
                        }
                        break;
                    }
                    j++;
                }
                int stop = Math.Min(j + 1, sql.Length);
                literals.Add(sql.Substring(i, stop - i));
                sb.Append(Mark).Append(literals.Count - 1).Append(Mark);
                i = stop;
            }
            return sb.ToString();
        }

        private static string Unmask(string s, List<string> literals)
        {
            return Placeholder.Replace(s, m => literals[int.Parse(m.Value.Trim(Mark), CultureInfo.InvariantCulture)]);
        }

        // Splits at commas outside parentheses.
        private static List<string> SplitTopLevel(string s)
        {
            var parts = new List<string>();
            int depth = 0;
            int start = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '(')
                {
                    depth++;
                }
                else if (s[i] == ')')
                {
                    depth--;
                }
                else if (s[i] == ',' && depth == 0)
                {
                    parts.Add(s.Substring(start, i - start));
                    start = i + 1;
                }
            }
            parts.Add(s.Substring(start));
            return parts;
        }
    }
}
