// Stands in for SQL Server in the project's tests and runs: rewrites the T-SQL that the library,
// Entity Framework 6 and the schema script send into MariaDB's dialect, one statement at a time.
using System.Globalization;
using System.Text;

namespace SqlServerStandIn;

/// <summary>A token: K is 'w' word, 'q' [quoted] name, 's' string literal, 'n' number,
/// 'p' @parameter, 'v' @@variable, 'o' operator or punctuation.</summary>
record Tok(char K, string S)
{
    public string U => S.ToUpperInvariant();
    public bool Is(string word) => K == 'w' && string.Equals(S, word, StringComparison.OrdinalIgnoreCase);
}

static class TSql
{
    public static List<Tok> Tokenize(string sql)
    {
        var list = new List<Tok>();
        int i = 0, n = sql.Length;
        while (i < n)
        {
            char c = sql[i];
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && i + 1 < n && sql[i + 1] == '-') { while (i < n && sql[i] != '\n') i++; continue; }
            if (c == '/' && i + 1 < n && sql[i + 1] == '*')
            {
                int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                i = end < 0 ? n : end + 2;
                continue;
            }
            int start = i;
            if ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\'') { i++; c = '\''; start = i; }
            if (c == '\'')
            {
                i++;
                while (i < n && !(sql[i] == '\'' && (i + 1 >= n || sql[i + 1] != '\''))) i += sql[i] == '\'' ? 2 : 1;
                i++;
                list.Add(new Tok('s', sql[start..Math.Min(i, n)]));
            }
            else if (c == '[' || c == '"')
            {
                char close = c == '[' ? ']' : '"';
                var sb = new StringBuilder();
                i++;
                while (i < n)
                {
                    if (sql[i] == close) { if (i + 1 < n && sql[i + 1] == close) { sb.Append(close); i += 2; continue; } i++; break; }
                    sb.Append(sql[i++]);
                }
                list.Add(new Tok('q', sb.ToString()));
            }
            else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
            {
                if (c == '0' && i + 1 < n && (sql[i + 1] == 'x' || sql[i + 1] == 'X')) { i += 2; while (i < n && Uri.IsHexDigit(sql[i])) i++; }
                else
                {
                    while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    if (i < n && (sql[i] == 'e' || sql[i] == 'E'))
                    {
                        i++;
                        if (i < n && (sql[i] == '+' || sql[i] == '-')) i++;
                        while (i < n && char.IsDigit(sql[i])) i++;
                    }
                }
                list.Add(new Tok('n', sql[start..i]));
            }
            else if (c == '@')
            {
                bool sys = i + 1 < n && sql[i + 1] == '@';
                i += sys ? 2 : 1;
                while (i < n && IsNameChar(sql[i])) i++;
                list.Add(new Tok(sys ? 'v' : 'p', sql[start..i]));
            }
            else if (char.IsLetter(c) || c == '_' || c == '#')
            {
                while (i < n && IsNameChar(sql[i])) i++;
                list.Add(new Tok('w', sql[start..i]));
            }
            else
            {
                string two = i + 1 < n ? sql.Substring(i, 2) : "";
                if (two is "<=" or ">=" or "<>" or "!=" or "!<" or "!>") { list.Add(new Tok('o', two)); i += 2; }
                else { list.Add(new Tok('o', c.ToString())); i++; }
            }
        }
        return list;
    }

    static bool IsNameChar(char c) => char.IsLetterOrDigit(c) || c is '_' or '$' or '#' or '@';

    static readonly HashSet<string> StatementStarts = new(StringComparer.OrdinalIgnoreCase)
    {
        "SELECT", "INSERT", "UPDATE", "DELETE", "SET", "DECLARE", "CREATE", "ALTER", "DROP", "TRUNCATE",
        "USE", "PRINT", "EXEC", "EXECUTE", "BEGIN", "COMMIT", "ROLLBACK",
    };

    /// <summary>Splits a batch into statements: at ';' and at a statement keyword at the top level
    /// (T-SQL needs no separator, e.g. EF's "INSERT ... VALUES (...) SELECT [Id] ...").</summary>
    public static List<List<Tok>> Split(List<Tok> toks)
    {
        var result = new List<List<Tok>>();
        var cur = new List<Tok>();
        int depth = 0;
        bool seenValues = false, seenSet = false;
        foreach (var t in toks)
        {
            if (t.K == 'o' && t.S == ";" && depth == 0) { Flush(); continue; }
            if (t.K == 'o' && t.S == "(") depth++;
            if (t.K == 'o' && t.S == ")") depth--;
            if (depth == 0 && cur.Count > 0 && t.K == 'w' && StatementStarts.Contains(t.S) && !Continues(t)) Flush();
            if (depth == 0 && t.Is("VALUES")) seenValues = true;
            if (depth == 0 && t.Is("SET")) seenSet = true;
            cur.Add(t);
        }
        Flush();
        return result;

        bool Continues(Tok t)
        {
            var first = cur[0];
            var prev = cur[^1];
            if (prev.Is("ON") && (t.Is("DELETE") || t.Is("UPDATE")) || t.Is("SET") && (prev.Is("DELETE") || prev.Is("UPDATE"))) return true;
            if (t.Is("SELECT"))
                return prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT")
                    || (first.Is("INSERT") && !seenValues) || (first.Is("CREATE") && cur.Any(x => x.Is("VIEW")));
            if (t.Is("SET")) return first.Is("UPDATE") && !seenSet;
            if (t.Is("DROP")) return first.Is("ALTER");
            return false;
        }

        void Flush()
        {
            if (cur.Count > 0) result.Add(cur);
            cur = new List<Tok>();
            depth = 0; seenValues = false; seenSet = false;
        }
    }

    static readonly HashSet<string> NoOpSets = new(StringComparer.OrdinalIgnoreCase)
    {
        "NOCOUNT", "ANSI_NULLS", "QUOTED_IDENTIFIER", "IDENTITY_INSERT", "ANSI_PADDING", "ANSI_WARNINGS",
        "ARITHABORT", "XACT_ABORT", "CONCAT_NULL_YIELDS_NULL", "NUMERIC_ROUNDABORT", "DATEFORMAT",
        "LANGUAGE", "TEXTSIZE", "DEADLOCK_PRIORITY", "LOCK_TIMEOUT", "ANSI_NULL_DFLT_ON", "IMPLICIT_TRANSACTIONS",
    };

    static readonly Dictionary<string, string> Renames = new(StringComparer.OrdinalIgnoreCase)
    {
        ["ISNULL"] = "IFNULL", ["LEN"] = "CHAR_LENGTH", ["CHARINDEX"] = "LOCATE", ["GETDATE"] = "NOW",
        ["SYSDATETIME"] = "NOW", ["GETUTCDATE"] = "UTC_TIMESTAMP", ["SCOPE_IDENTITY"] = "LAST_INSERT_ID",
        ["NEWID"] = "UUID", ["COUNT_BIG"] = "COUNT",
    };

    static readonly Dictionary<string, string> DateParts = new(StringComparer.OrdinalIgnoreCase)
    {
        ["year"] = "YEAR", ["yy"] = "YEAR", ["yyyy"] = "YEAR", ["quarter"] = "QUARTER", ["qq"] = "QUARTER",
        ["month"] = "MONTH", ["mm"] = "MONTH", ["m"] = "MONTH", ["day"] = "DAY", ["dd"] = "DAY", ["d"] = "DAY",
        ["hour"] = "HOUR", ["hh"] = "HOUR", ["minute"] = "MINUTE", ["mi"] = "MINUTE", ["n"] = "MINUTE",
        ["second"] = "SECOND", ["ss"] = "SECOND", ["s"] = "SECOND", ["dayofyear"] = "DAYOFYEAR", ["dy"] = "DAYOFYEAR",
        ["weekday"] = "DAYOFWEEK", ["dw"] = "DAYOFWEEK", ["week"] = "WEEK", ["wk"] = "WEEK",
    };

    static readonly HashSet<string> NotColumnNames = new(StringComparer.OrdinalIgnoreCase)
    {
        "TABLE", "INDEX", "ON", "CONSTRAINT", "KEY", "REFERENCES", "ADD", "COLUMN", "EXISTS", "INTO", "FROM", "JOIN", "AS", "NOT", "NULL",
    };

    /// <summary>Stored functions that give MariaDB results SQL Server's int, bigint and bit column
    /// types (CAST cannot); the server creates them in the database at start.</summary>
    public const string TypeFunctions =
        "CREATE FUNCTION IF NOT EXISTS tds_int(x DECIMAL(65,10)) RETURNS INT DETERMINISTIC NO SQL RETURN TRUNCATE(x, 0);\n" +
        "CREATE FUNCTION IF NOT EXISTS tds_bigint(x DECIMAL(65,10)) RETURNS BIGINT DETERMINISTIC NO SQL RETURN TRUNCATE(x, 0);\n" +
        "CREATE FUNCTION IF NOT EXISTS tds_bit(x DOUBLE) RETURNS TINYINT(1) DETERMINISTIC NO SQL RETURN x <> 0;";

    /// <summary>Rewrites one statement for MariaDB; null when the statement has nothing to do
    /// there (SET NOCOUNT ON, SET IDENTITY_INSERT, USE, ...). rowCount replaces @@ROWCOUNT.</summary>
    public static string Rewrite(List<Tok> t, long rowCount)
    {
        var f = t[0];
        if (f.Is("SET") && t.Count > 1 && NoOpSets.Contains(t[1].S)) return null;
        if (f.Is("USE") || f.Is("PRINT")) return null;
        if (f.Is("ALTER") && t.Any(x => x.Is("CHECK") || x.Is("NOCHECK")) && t.Any(x => x.Is("CONSTRAINT")) && !t.Any(x => x.Is("ADD"))) return null;
        if (f.Is("BEGIN") && t.Count > 1 && t[1].U.StartsWith("TRAN")) return "START TRANSACTION";
        if ((f.Is("COMMIT") || f.Is("ROLLBACK")) && t.Count <= 3) return f.U;
        bool ddl = f.Is("CREATE") || f.Is("ALTER") || f.Is("DECLARE");

        var o = new List<string>();
        var skipTo = new Dictionary<int, int>();
        var before = new Dictionary<int, string>();
        var limits = new List<(int Depth, string N)>();
        int depth = 0;
        for (int i = 0; i <= t.Count; i++)
        {
            if (before.TryGetValue(i, out var ins)) o.Add(ins);
            if (i == t.Count) break;
            if (skipTo.TryGetValue(i, out var resume)) { i = resume - 1; continue; }
            var k = t[i];
            Tok next = i + 1 < t.Count ? t[i + 1] : null;
            bool call = next is { K: 'o', S: "(" };
            switch (k.K)
            {
                case 'o' when k.S == "(":
                    depth++; o.Add("("); break;
                case 'o' when k.S == ")":
                    CloseLimits(depth); depth--; o.Add(")"); break;
                case 'q' or 'w' when k.S.Equals("dbo", StringComparison.OrdinalIgnoreCase) && next is { K: 'o', S: "." }:
                    i++; break;
                case 'q' or 'w' when ddl && IsTypePosition(t, i) && MapType(t, i, out var type, out var end):
                    o.Add(type); i = end - 1; break;
                case 'q':
                    o.Add(Quote(k.S)); break;
                case 'w' when k.Is("UNION") || k.Is("EXCEPT") || k.Is("INTERSECT"):
                    CloseLimits(depth); o.Add(k.U); break;
                case 'w' when k.Is("TOP") && i > 0 && (t[i - 1].Is("SELECT") || t[i - 1].Is("DISTINCT")):
                {
                    int last = call ? Match(t, i + 1) + 1 : i + 2;
                    string n = call ? Rewrite(t.GetRange(i + 2, last - i - 3), rowCount) : t[i + 1].S;
                    limits.Add((depth, n));
                    if (last < t.Count && t[last].Is("PERCENT")) last++;
                    if (last + 1 < t.Count && t[last].Is("WITH") && t[last + 1].Is("TIES")) last += 2;
                    i = last - 1;
                    break;
                }
                case 'w' when k.Is("INSERT") && next != null && !next.Is("INTO"):
                    o.Add("INSERT INTO"); break;
                case 'w' when k.Is("DELETE") && next != null && !next.Is("FROM") && !(i > 0 && t[i - 1].Is("ON")):
                    o.Add("DELETE FROM"); break;
                case 'w' when call && Renames.TryGetValue(k.S, out var renamed):
                    o.Add(renamed); break;
                case 'w' when call && k.Is("COUNT"):
                {
                    o.Add("tds_int(COUNT");
                    int last = Match(t, i + 1);
                    if (last + 2 < t.Count && t[last + 1].Is("OVER")) last = Match(t, last + 2);
                    Before(last + 1, ")");
                    break;
                }
                case 'w' when call && (k.Is("DATEPART") || k.Is("DATEDIFF")) && i + 3 < t.Count && DateParts.TryGetValue(t[i + 2].S, out var part):
                    if (k.Is("DATEPART")) { o.Add(part == "DAY" ? "DAYOFMONTH" : part); skipTo[i + 2] = i + 4; }
                    else { o.Add("tds_int(TIMESTAMPDIFF"); Before(i + 2, part); skipTo[i + 2] = i + 3; Before(Match(t, i + 1) + 1, ")"); }
                    break;
                case 'w' when call && (k.Is("CAST") || k.Is("CONVERT")):
                {
                    int close = Match(t, i + 1);
                    int typeAt, typeEnd, exprEnd;
                    if (k.Is("CAST")) { exprEnd = LastTopLevel(t, i + 2, close, x => x.Is("AS")); typeAt = exprEnd + 1; typeEnd = close; }
                    else
                    {
                        typeAt = i + 2;
                        typeEnd = LastTopLevel(t, i + 2, close, x => x.S == ",", first: true);
                        exprEnd = LastTopLevel(t, typeEnd + 1, close, x => x.S == ",", first: true);
                        if (exprEnd < 0) exprEnd = close;
                    }
                    if (typeAt <= 0 || typeEnd < 0 || !MapType(t, typeAt, out var to, out _)) { o.Add(k.S); break; }
                    string fn = CastFunction(t[typeAt].S);
                    o.Add(fn ?? "CAST");
                    if (k.Is("CONVERT")) skipTo[i + 2] = typeEnd + 1;
                    to = to.StartsWith("VARCHAR") ? "CHAR" + to[7..] : to == "LONGTEXT" ? "CHAR"
                        : to.Contains("BLOB") || to.StartsWith("VARBINARY") ? "BINARY" : to;
                    if (fn == null) Before(exprEnd, "AS " + to);
                    if (exprEnd != close) skipTo[exprEnd] = close;
                    break;
                }
                case 'w' when ddl && k.Is("IDENTITY") && call:
                    o.Add("AUTO_INCREMENT"); i = Match(t, i + 1); break;
                case 'w' when ddl && (k.Is("CLUSTERED") || k.Is("NONCLUSTERED")):
                    break;
                case 'w' when ddl && k.Is("WITH") && call:
                    i = Match(t, i + 1); break;
                case 'w' when ddl && k.Is("WITH") && next != null && (next.Is("CHECK") || next.Is("NOCHECK")):
                    i++; break;
                case 'w' when (ddl && (k.Is("ON") || k.Is("TEXTIMAGE_ON")) && next is { K: 'q' or 'w' } && next.S.Equals("PRIMARY", StringComparison.OrdinalIgnoreCase)) || k.Is("COLLATE"):
                    i++; break;
                case 'v' when k.S.Equals("@@ROWCOUNT", StringComparison.OrdinalIgnoreCase):
                    o.Add(rowCount.ToString(CultureInfo.InvariantCulture)); break;
                case 'v' when k.S.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase):
                    o.Add("LAST_INSERT_ID()"); break;
                case 'v' when k.S.Equals("@@SPID", StringComparison.OrdinalIgnoreCase):
                    o.Add("CONNECTION_ID()"); break;
                case 's':   // T-SQL has no backslash escapes; MariaDB has
                    o.Add(k.S.Replace("\\", "\\\\")); break;
                default:
                    o.Add(k.S); break;
            }
        }
        CloseLimits(0);
        return Render(o);

        // Inner constructs register later, and their text comes first.
        void Before(int at, string text) => before[at] = before.TryGetValue(at, out var b) ? text + " " + b : text;

        void CloseLimits(int d)
        {
            for (int j = limits.Count - 1; j >= 0; j--)
                if (limits[j].Depth == d) { o.Add("LIMIT " + limits[j].N); limits.RemoveAt(j); }
        }
    }

    static bool IsTypePosition(List<Tok> t, int i) =>
        i > 0 && (t[i - 1].K is 'q' or 'p' || t[i - 1].K == 'w' && !NotColumnNames.Contains(t[i - 1].S));

    /// <summary>Maps a SQL Server type at t[i] (with its "(n)" or "(p, s)") to a MariaDB column
    /// type; end is the index after it.</summary>
    static bool MapType(List<Tok> t, int i, out string type, out int end)
    {
        end = i + 1;
        var args = new List<string>();
        if (end < t.Count && t[end].S == "(")
        {
            int close = Match(t, end);
            for (int j = end + 1; j < close; j++) if (t[j].S != ",") args.Add(t[j].S.ToLowerInvariant());
            end = close + 1;
        }
        string a0 = args.Count > 0 ? args[0] : null;
        bool max = a0 == "max" || a0 != null && int.TryParse(a0, out var len) && len > 255;
        type = t[i].S.ToLowerInvariant() switch
        {
            "bigint" => "BIGINT",
            "int" or "integer" => "INT",
            "smallint" => "SMALLINT",
            "tinyint" => "TINYINT UNSIGNED",
            "bit" => "TINYINT(1)",
            "decimal" or "numeric" => $"DECIMAL({a0 ?? "18"},{(args.Count > 1 ? args[1] : "0")})",
            "money" => "DECIMAL(19,4)",
            "smallmoney" => "DECIMAL(10,4)",
            "float" => a0 != null && int.Parse(a0) <= 24 ? "FLOAT" : "DOUBLE",
            "real" => "FLOAT",
            "datetime" or "smalldatetime" => "DATETIME(3)",
            "datetime2" or "datetimeoffset" => "DATETIME(6)",
            "date" => "DATE",
            "time" => "TIME(6)",
            "nvarchar" or "varchar" or "sysname" => max ? "LONGTEXT" : $"VARCHAR({a0 ?? "255"})",
            "nchar" or "char" => max ? "LONGTEXT" : $"CHAR({a0 ?? "1"})",
            "ntext" or "text" or "xml" => "LONGTEXT",
            "varbinary" => a0 == "max" || a0 != null && int.Parse(a0) > 8000 ? "LONGBLOB" : $"VARBINARY({a0 ?? "1"})",
            "binary" => $"BINARY({a0 ?? "1"})",
            "image" => "LONGBLOB",
            "uniqueidentifier" => "CHAR(36)",
            "rowversion" or "timestamp" => "BINARY(8)",
            _ => null,
        };
        return type != null;
    }

    /// <summary>CAST target types MariaDB's CAST cannot give; null uses CAST with MapType's type
    /// (CHAR for strings, BINARY for bytes).</summary>
    static string CastFunction(string sqlType) => sqlType.ToLowerInvariant() switch
    {
        "bit" => "tds_bit",
        "int" or "integer" or "smallint" or "tinyint" => "tds_int",
        "bigint" => "tds_bigint",
        _ => null,
    };

    static int Match(List<Tok> t, int open)
    {
        int d = 0;
        for (int j = open; j < t.Count; j++)
        {
            if (t[j].K != 'o') continue;
            if (t[j].S == "(") d++;
            else if (t[j].S == ")" && --d == 0) return j;
        }
        throw new FormatException("unbalanced parentheses");
    }

    static int LastTopLevel(List<Tok> t, int from, int to, Func<Tok, bool> pred, bool first = false)
    {
        int d = 0, found = -1;
        for (int j = from; j < to; j++)
        {
            if (t[j].S == "(" && t[j].K == 'o') d++;
            else if (t[j].S == ")" && t[j].K == 'o') d--;
            else if (d == 0 && pred(t[j])) { found = j; if (first) break; }
        }
        return found;
    }

    static string Quote(string name)
    {
        if (name.Length > 64)
        {
            uint h = 2166136261;
            foreach (char c in name) h = (h ^ c) * 16777619;
            name = name[..55] + "_" + h.ToString("x8");
        }
        return "`" + name.Replace("`", "``") + "`";
    }

    static string Render(List<string> parts)
    {
        var sb = new StringBuilder();
        string prev = null;
        foreach (var p in parts)
        {
            if (prev != null && !(p == "(" && (char.IsLetterOrDigit(prev[^1]) || prev[^1] is '_' or '`'))
                && p != "." && prev != "." && p != "," && p != ")" && prev != "(")
                sb.Append(' ');
            sb.Append(p);
            prev = p;
        }
        return sb.ToString();
    }
}
