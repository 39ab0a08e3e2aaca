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
            int start = i;
            if (c == 'N' && i + 1 < n && sql[i + 1] == '\'') { i++; c = '\''; start = i; }
            if (c == '\'')
            {
                i++;
                while (i < n && sql[i] != '\'') i++;
                i++;
                list.Add(new Tok('s', sql[start..Math.Min(i, n)]));
            }
            else if (c == '[')
            {
                i++;
                while (i < n && sql[i] != ']') i++;
                list.Add(new Tok('q', sql[(start + 1)..Math.Min(i, n)]));
                i++;
            }
            else if (char.IsDigit(c))
            {
                while (i < n && char.IsDigit(sql[i])) i++;
                list.Add(new Tok('n', sql[start..i]));
            }
            else if (c == '@')
            {
                bool sys = i + 1 < n && sql[i + 1] == '@';
                i += sys ? 2 : 1;
                while (i < n && IsNameChar(sql[i])) i++;
                list.Add(new Tok(sys ? 'v' : 'p', sql[start..i]));
            }
            else if (char.IsLetter(c))
            {
                while (i < n && IsNameChar(sql[i])) i++;
                list.Add(new Tok('w', sql[start..i]));
            }
            else
            {
                list.Add(new Tok('o', c.ToString()));
                i++;
            }
        }
        return list;
    }

    static bool IsNameChar(char c) => char.IsLetterOrDigit(c) || c == '_';

    static readonly HashSet<string> StatementStarts = new(StringComparer.OrdinalIgnoreCase) { "SELECT", "INSERT" };

    /// <summary>Splits a batch into statements at a statement keyword at the top level (T-SQL needs
    /// no separator, e.g. EF's "INSERT ... VALUES (...) SELECT [Id] ..." and the schema script's
    /// INSERTs in one batch).</summary>
    public static List<List<Tok>> Split(List<Tok> toks)
    {
        var result = new List<List<Tok>>();
        var cur = new List<Tok>();
        int depth = 0;
        foreach (var t in toks)
        {
            if (t.K == 'o' && t.S == "(") depth++;
            if (t.K == 'o' && t.S == ")") depth--;
            // Unlike SQL Server, a new statement starts only before a top-level SELECT or INSERT.
            // A semicolon stays in the statement as an operator token, and no other keyword starts
            // a new statement.
            if (depth == 0 && cur.Count > 0 && t.K == 'w' && StatementStarts.Contains(t.S)) Flush();
            cur.Add(t);
        }
        Flush();
        return result;

        void Flush()
        {
            if (cur.Count > 0) result.Add(cur);
            cur = new List<Tok>();
        }
    }

    static readonly Dictionary<string, string> Renames = new(StringComparer.OrdinalIgnoreCase)
    {
        ["ISNULL"] = "IFNULL", ["SCOPE_IDENTITY"] = "LAST_INSERT_ID",
    };

    /// <summary>Stored functions that give MariaDB results SQL Server's bigint and bit column
    /// types (CAST cannot); the server creates them in the database at start.</summary>
    public const string TypeFunctions =
        "CREATE FUNCTION IF NOT EXISTS tds_bigint(x DECIMAL(65,10)) RETURNS BIGINT DETERMINISTIC NO SQL RETURN TRUNCATE(x, 0);\n" +
        "CREATE FUNCTION IF NOT EXISTS tds_bit(x DOUBLE) RETURNS TINYINT(1) DETERMINISTIC NO SQL RETURN x <> 0;";

    /// <summary>Rewrites one statement for MariaDB. rowCount replaces @@ROWCOUNT.</summary>
    public static string Rewrite(List<Tok> t, long rowCount)
    {
        bool ddl = t[0].Is("CREATE");

        var o = new List<string>();
        var skipTo = new Dictionary<int, int>();
        var before = new Dictionary<int, string>();
        var limits = new List<(int Depth, string N)>();
        int depth = 0;
        for (int i = 0; i < t.Count; i++)
        {
            if (before.TryGetValue(i, out var ins)) o.Add(ins);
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
                case 'q' when k.S.Equals("dbo", StringComparison.OrdinalIgnoreCase) && next is { K: 'o', S: "." }:
                    i++; break;
                case 'q' when ddl && t[i - 1].K == 'q' && MapType(t, i, out var type, out var end):   // [Name] [type]
                    o.Add(type); i = end - 1; break;
                case 'q':
                    o.Add("`" + k.S + "`"); break;
                // Only the form TOP (n), with one token inside the parentheses, becomes a LIMIT.
                // The LIMIT is emitted when the enclosing parenthesis closes or at the end of the
                // statement. T-SQL's TOP n without parentheses passes through unchanged.
                case 'w' when k.Is("TOP") && call:   // TOP (n)
                    limits.Add((depth, t[i + 2].S)); i += 3; break;
                case 'w' when k.Is("INSERT") && next != null && !next.Is("INTO"):
                    o.Add("INSERT INTO"); break;
                case 'w' when k.Is("DELETE") && next != null && !next.Is("FROM"):
                    o.Add("DELETE FROM"); break;
                case 'w' when call && Renames.TryGetValue(k.S, out var renamed):
                    o.Add(renamed); break;
                case 'w' when call && k.Is("DATEPART") && t[i + 2].Is("year"):
                    o.Add("YEAR"); skipTo[i + 2] = i + 4; break;
                case 'w' when call && k.Is("CAST"):
                {
                    int close = Match(t, i + 1);
                    int asAt = LastTopLevel(t, i + 2, close, x => x.Is("AS"));
                    MapType(t, asAt + 1, out var to, out _);
                    string fn = CastFunction(t[asAt + 1].S);
                    o.Add(fn ?? "CAST");
                    if (fn == null) before[asAt] = "AS " + (to.StartsWith("VARCHAR") ? "CHAR" + to[7..] : to);
                    skipTo[asAt] = close;
                    break;
                }
                case 'w' when ddl && k.Is("IDENTITY") && call:
                    o.Add("AUTO_INCREMENT"); i = Match(t, i + 1); break;
                // @@ROWCOUNT becomes the fixed number that the caller passes in. In SQL Server,
                // the value is taken when the statement runs.
                case 'v' when k.S.Equals("@@ROWCOUNT", StringComparison.OrdinalIgnoreCase):
                    o.Add(rowCount.ToString(CultureInfo.InvariantCulture)); break;
                default:
                    o.Add(k.S); break;
            }
        }
        CloseLimits(0);
        return Render(o);

        void CloseLimits(int d)
        {
            for (int j = limits.Count - 1; j >= 0; j--)
                if (limits[j].Depth == d) { o.Add("LIMIT " + limits[j].N); limits.RemoveAt(j); }
        }
    }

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
        type = t[i].S.ToLowerInvariant() switch
        {
            "bigint" => "BIGINT",
            "int" => "INT",
            "bit" => "TINYINT(1)",
            "decimal" => $"DECIMAL({a0},{(args.Count > 1 ? args[1] : "0")})",
            "datetime" => "DATETIME(3)",
            "nvarchar" or "varchar" => a0 == "max" ? "LONGTEXT" : $"VARCHAR({a0})",
            _ => null,
        };
        return type != null;
    }

    /// <summary>CAST target types MariaDB's CAST cannot give; null uses CAST with MapType's type
    /// (CHAR for strings).</summary>
    static string CastFunction(string sqlType) => sqlType.ToLowerInvariant() switch
    {
        "bit" => "tds_bit",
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

    static int LastTopLevel(List<Tok> t, int from, int to, Func<Tok, bool> pred)
    {
        int d = 0, found = -1;
        for (int j = from; j < to; j++)
        {
            if (t[j].S == "(" && t[j].K == 'o') d++;
            else if (t[j].S == ")" && t[j].K == 'o') d--;
            else if (d == 0 && pred(t[j])) found = j;
        }
        return found;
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
