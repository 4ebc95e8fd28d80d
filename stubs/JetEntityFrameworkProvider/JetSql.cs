// Replacement of JetEntityFrameworkProvider handing on to System.Data.SQLite, written for this project.
// Translates the Jet SQL this project sends into SQLite SQL, only as far as the project uses it:
//   "double-quoted" string literals -> 'single-quoted'; `name` -> [name]; bare names that start with a
//   digit (1099MISCs) -> [1099MISCs]; DELETE * FROM -> DELETE FROM; SELECT [DISTINCT] TOP n [PERCENT]
//   -> LIMIT; CREATE TABLE with Jet types, identity(1, 1) / counter, DEFAULT genGUID and a table-level
//   primary key on the identity column; CREATE [UNIQUE] INDEX (Jet index names belong to their table,
//   SQLite's to the database, so the SQLite name is "<table>.<index>"); ALTER TABLE ... ADD [COLUMN],
//   ALTER TABLE ... ALTER [COLUMN], ALTER TABLE ... ADD CONSTRAINT (FOREIGN KEY, UNIQUE) and
//   ALTER DATABASE PASSWORD new old.
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using System.Text;

namespace JetEntityFrameworkProvider
{
    internal static class JetSql
    {
        /// <summary>SQLite text to run, or an action JetCommand carries out instead.</summary>
        internal sealed class Statement
        {
            public Statement(string sql, Action<JetConnection, SQLiteCommand> action)
            {
                Sql = sql;
                Action = action;
            }

            public string Sql { get; }
            public Action<JetConnection, SQLiteCommand> Action { get; }
        }

        private enum Kind { Space, Word, Quoted, String, DString, Number, Symbol }

        private sealed class Token
        {
            public Token(Kind kind, string text) { Kind = kind; Text = text; }
            public Kind Kind { get; }
            public string Text { get; }
            public bool Is(string word) => Kind == Kind.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
            public bool IsSymbol(char c) => Kind == Kind.Symbol && Text.Length == 1 && Text[0] == c;
            public override string ToString() => Render(this);
        }

        public static Statement Translate(string sql)
        {
            var tokens = Lex(sql ?? string.Empty);
            var s = tokens.Where(t => t.Kind != Kind.Space).ToList();
            if (s.Count >= 3 && s[0].Is("ALTER") && s[1].Is("DATABASE") && s[2].Is("PASSWORD"))
            {
                if (s.Count != 5)
                    throw new JetException("Syntax error in ALTER DATABASE PASSWORD: give the new and the old password (NULL for none).");
                string newPassword = PasswordValue(s[3]), oldPassword = PasswordValue(s[4]);
                return new Statement(sql, (connection, command) => connection.ChangePassword(newPassword, oldPassword));
            }
            if (s.Count >= 5 && s[0].Is("ALTER") && s[1].Is("TABLE"))
                return AlterTable(s);
            if (s.Count >= 4 && s[0].Is("CREATE") && s[1].Is("TABLE"))
                return new Statement(CreateTable(s), null);
            if (s.Count >= 5 && s[0].Is("CREATE") && (s[1].Is("INDEX") || s[1].Is("UNIQUE") && s[2].Is("INDEX")))
                return new Statement(CreateIndex(tokens), null);
            return new Statement(Query(tokens), null);
        }

        // ---- lexing and rendering -------------------------------------------------------------

        private static List<Token> Lex(string sql)
        {
            var tokens = new List<Token>();
            int i = 0, n = sql.Length;
            while (i < n)
            {
                char c = sql[i];
                int j = i + 1;
                Kind kind;
                if (char.IsWhiteSpace(c))
                {
                    while (j < n && char.IsWhiteSpace(sql[j])) j++;
                    kind = Kind.Space;
                }
                else if (c == '[' || c == '`' || c == '\'' || c == '"')
                {
                    char close = c == '[' ? ']' : c;
                    while (j < n && (sql[j] != close || (j + 1 < n && sql[j + 1] == close && c != '[' && ++j > 0)))
                        j++;
                    j = Math.Min(j + 1, n);
                    kind = c == '\'' ? Kind.String : c == '"' ? Kind.DString : Kind.Quoted;
                }
                else if (char.IsDigit(c) || c == '.' && i + 1 < n && char.IsDigit(sql[i + 1]))
                {
                    while (j < n && (char.IsDigit(sql[j]) || sql[j] == '.')) j++;
                    kind = Kind.Number;
                    if (j < n && (char.IsLetter(sql[j]) || sql[j] == '_'))
                    {
                        while (j < n && IsWordChar(sql[j])) j++;
                        kind = Kind.Word; // a Jet name such as 1099MISCs
                    }
                }
                else if (IsWordChar(c) || (c == '@' || c == '$' || c == ':') && j < n && IsWordChar(sql[j]))
                {
                    while (j < n && IsWordChar(sql[j])) j++;
                    kind = Kind.Word;
                }
                else
                {
                    if (j < n && "<>!=|".IndexOf(c) >= 0 && "=<>|".IndexOf(sql[j]) >= 0)
                        j++; // <=, >=, <>, !=, ==, ||
                    // Jet syntax that needs more than a token swap is not translated. A #date#
                    // literal, & string concatenation and the * and ? wildcards of LIKE all pass
                    // through unchanged, and SQLite reads them by its own rules.
                    kind = Kind.Symbol;
                }
                tokens.Add(new Token(kind, sql.Substring(i, j - i)));
                i = j;
            }
            return tokens;
        }

        private static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_';

        private static string Render(Token t)
        {
            switch (t.Kind)
            {
                case Kind.DString:
                    return "'" + Unquote(t).Replace("'", "''") + "'";
                case Kind.Quoted when t.Text[0] == '`':
                    return "[" + Unquote(t) + "]";
                case Kind.Word when char.IsDigit(t.Text[0]):
                    return "[" + t.Text + "]";
                default:
                    return t.Text;
            }
        }

        private static string Render(IEnumerable<Token> tokens) => string.Concat(tokens.Select(Render));

        /// <summary>Significant tokens joined by single spaces (no space inside parentheses lists).</summary>
        private static string Join(IEnumerable<Token> tokens)
        {
            var sb = new StringBuilder();
            Token previous = null;
            foreach (var t in tokens.Where(t => t.Kind != Kind.Space))
            {
                if (previous != null && !previous.IsSymbol('(') && !previous.IsSymbol('.') && !t.IsSymbol('.') && !t.IsSymbol(')') && !t.IsSymbol(',') && !(t.IsSymbol('(') && previous.Kind == Kind.Word && !IsKeyword(previous)))
                    sb.Append(' ');
                sb.Append(Render(t));
                previous = t;
            }
            return sb.ToString();
        }

        private static bool IsKeyword(Token t) => new[] { "KEY", "REFERENCES", "UNIQUE", "CHECK", "DEFAULT", "AS" }.Any(t.Is) || t.Kind == Kind.Quoted;

        /// <summary>The name or text inside a token's quotes.</summary>
        private static string Unquote(Token t)
        {
            switch (t.Kind)
            {
                case Kind.Quoted:
                    return t.Text.Substring(1, Math.Max(0, t.Text.Length - 2)).Replace("]]", "]");
                case Kind.String:
                    return t.Text.Substring(1, Math.Max(0, t.Text.Length - 2)).Replace("''", "'");
                case Kind.DString:
                    return t.Text.Substring(1, Math.Max(0, t.Text.Length - 2)).Replace("\"\"", "\"");
                default:
                    return t.Text;
            }
        }

        private static string Bracket(string name) => "[" + name.Replace("]", "]]") + "]";

        private static string PasswordValue(Token t) => t.Is("NULL") || Unquote(t).Length == 0 ? null : Unquote(t);

        /// <summary>Splits the significant tokens between s[open] = '(' and its ')' at top-level commas.</summary>
        private static List<List<Token>> SplitList(List<Token> s, int open, out int close)
        {
            var items = new List<List<Token>> { new List<Token>() };
            int depth = 0;
            for (close = open + 1; close < s.Count; close++)
            {
                var t = s[close];
                if (t.IsSymbol('(')) depth++;
                if (t.IsSymbol(')') && depth-- == 0) break;
                if (t.IsSymbol(',') && depth == 0)
                    items.Add(new List<Token>());
                else
                    items[items.Count - 1].Add(t);
            }
            return items;
        }

        // ---- DDL ------------------------------------------------------------------------------

        private static string CreateTable(List<Token> s)
        {
            int open = s.FindIndex(3, t => t.IsSymbol('('));
            if (open < 0)
                return Join(s);
            var items = SplitList(s, open, out int close);
            var columns = new List<string>();
            string identity = null;
            var constraints = new List<List<Token>>();
            foreach (var item in items.Where(i => i.Count > 0))
            {
                if (new[] { "CONSTRAINT", "PRIMARY", "FOREIGN", "UNIQUE", "CHECK" }.Any(item[0].Is))
                {
                    constraints.Add(item);
                    continue;
                }
                columns.Add(ColumnDefinition(item, out bool isIdentity));
                if (isIdentity)
                    identity = Unquote(item[0]);
            }
            foreach (var item in constraints)
            {
                // The identity column is already SQLite's INTEGER PRIMARY KEY.
                int primary = item.FindIndex(t => t.Is("PRIMARY"));
                if (identity != null && primary >= 0)
                {
                    var keyColumns = item.Skip(primary).Where(t => t.Kind == Kind.Word || t.Kind == Kind.Quoted)
                        .Skip(2).Select(Unquote).ToList();
                    if (keyColumns.Count == 1 && string.Equals(keyColumns[0], identity, StringComparison.OrdinalIgnoreCase))
                        continue;
                }
                columns.Add(Join(item));
            }
            return Join(s.Take(open)) + " (" + string.Join(", ", columns) + ")" + (close + 1 < s.Count ? " " + Join(s.Skip(close + 1)) : "");
        }

        /// <summary>A Jet column definition in SQLite terms; identity columns become INTEGER PRIMARY KEY AUTOINCREMENT.</summary>
        private static string ColumnDefinition(List<Token> item, out bool identity)
        {
            identity = false;
            string name = Render(item[0]);
            if (item.Count < 2)
                return name;
            int i = 1;
            string typeName = item[i++].Text;
            var args = new List<string>();
            if (i < item.Count && item[i].IsSymbol('('))
            {
                for (i++; i < item.Count && !item[i].IsSymbol(')'); i++)
                    if (item[i].Kind == Kind.Number)
                        args.Add(item[i].Text);
                i++;
            }
            string type = MapType(typeName, args, ref identity);

            var rest = new List<Token>();
            bool primaryKey = false;
            for (; i < item.Count; i++)
            {
                var t = item[i];
                if (t.Is("IDENTITY") || t.Is("AUTOINCREMENT") || t.Is("COUNTER"))
                {
                    identity = true;
                    if (i + 1 < item.Count && item[i + 1].IsSymbol('('))
                        while (i < item.Count && !item[i].IsSymbol(')')) i++;
                }
                else if (t.Is("DEFAULT") && i + 1 < item.Count && item[i + 1].Is("GENGUID"))
                {
                    // Jet's GenGUID() produces a GUID. Here the default is 16 random bytes from
                    // randomblob, with no GUID version or variant bits set.
                    rest.Add(new Token(Kind.Symbol, "DEFAULT (randomblob(16))"));
                    i++;
                    if (i + 2 < item.Count && item[i + 1].IsSymbol('(') && item[i + 2].IsSymbol(')'))
                        i += 2;
                }
                else if (t.Is("PRIMARY") && i + 1 < item.Count && item[i + 1].Is("KEY"))
                {
                    primaryKey = true;
                    i++;
                }
                else
                {
                    rest.Add(t);
                }
            }
            string constraints = Join(rest);
            if (identity)
                return $"{name} INTEGER{(constraints.Length > 0 ? " " + constraints : "")} PRIMARY KEY AUTOINCREMENT";
            return $"{name} {type}{(constraints.Length > 0 ? " " + constraints : "")}{(primaryKey ? " PRIMARY KEY" : "")}";
        }

        /// <summary>Jet type names to declared types System.Data.SQLite reads back as the same .NET types.</summary>
        private static string MapType(string jetType, List<string> args, ref bool identity)
        {
            string list = args.Count > 0 ? "(" + string.Join(",", args) + ")" : "";
            switch (jetType.ToUpperInvariant())
            {
                case "VARCHAR": case "NVARCHAR": case "CHAR": case "NCHAR": case "CHARACTER": case "STRING":
                case "ALPHANUMERIC": case "TEXT":
                    return args.Count > 0 ? "varchar" + list : jetType.Equals("TEXT", StringComparison.OrdinalIgnoreCase) ? "text" : "varchar(255)";
                case "MEMO": case "LONGTEXT": case "LONGCHAR": case "NOTE": case "NTEXT":
                    return "text";
                case "INT": case "INTEGER": case "LONG": case "INTEGER4":
                    return "int";
                case "SMALLINT": case "SHORT": case "INTEGER2":
                    return "smallint";
                case "TINYINT": case "BYTE": case "INTEGER1":
                    return "tinyint";
                case "FLOAT": case "DOUBLE": case "FLOAT8": case "NUMBER":
                    return "float";
                case "REAL": case "SINGLE": case "FLOAT4": case "IEEESINGLE":
                    return "real";
                case "DECIMAL": case "NUMERIC": case "DEC":
                    return "decimal" + (args.Count > 0 ? list : "(18,0)");
                case "CURRENCY": case "MONEY":
                    return "decimal(19,4)";
                case "DATETIME": case "DATE": case "TIME": case "TIMESTAMP":
                    return "datetime";
                case "BIT": case "YESNO": case "LOGICAL": case "LOGICAL1": case "BOOLEAN":
                    return "bit";
                case "GUID": case "UNIQUEIDENTIFIER":
                    return "uniqueidentifier";
                case "IMAGE": case "LONGBINARY": case "OLEOBJECT": case "GENERAL": case "BINARY": case "VARBINARY":
                    return "blob";
                case "COUNTER": case "AUTOINCREMENT":
                    identity = true;
                    return "INTEGER";
                default:
                    return jetType + list;
            }
        }

        private static string CreateIndex(List<Token> tokens)
        {
            // CREATE [UNIQUE] INDEX name ON table (...): the SQLite name is "<table>.<name>".
            var s = tokens.Where(t => t.Kind != Kind.Space).ToList();
            int nameAt = s[1].Is("UNIQUE") ? 3 : 2;
            if (s.Count <= nameAt + 2 || !s[nameAt + 1].Is("ON"))
                return Render(tokens);
            string index = Unquote(s[nameAt]), table = Unquote(s[nameAt + 2]);
            var translated = tokens.Select(t => ReferenceEquals(t, s[nameAt]) ? new Token(Kind.Quoted, Bracket(IndexName(table, index))) : t);
            return Render(translated);
        }

        internal static string IndexName(string table, string index) => table + "." + index;

        private static Statement AlterTable(List<Token> s)
        {
            string table = Unquote(s[2]);
            bool column = s.Count > 4 && s[4].Is("COLUMN");
            var definition = s.Skip(column ? 5 : 4).ToList();
            if (s[3].Is("ADD") && s[4].Is("CONSTRAINT"))
                return new Statement(null, (connection, command) => AddConstraint(command, table, definition));
            if (s[3].Is("ADD") && definition.Count > 0)
            {
                string columnSql = ColumnDefinition(definition, out bool identity);
                if (identity)
                    throw new JetException("ALTER TABLE ... ADD of an identity column is not supported by this provider.");
                return new Statement($"ALTER TABLE {Bracket(table)} ADD COLUMN {columnSql}", null);
            }
            if (s[3].Is("ALTER") && definition.Count > 0)
            {
                string columnSql = ColumnDefinition(definition, out bool identity);
                if (identity)
                    throw new JetException("ALTER TABLE ... ALTER COLUMN to an identity column is not supported by this provider.");
                string name = Unquote(definition[0]);
                // Jet converts the stored values of an altered column to the new type and fails on
                // values that do not fit. Here only the declared type in sqlite_master changes, so
                // existing rows keep their old values, and a narrower varchar(n) truncates
                // nothing.
                return new Statement(null, (connection, command) => EditTable(command, table, sql => ReplaceColumn(sql, name, columnSql)));
            }
            return new Statement(Join(s), null);
        }

        private static void AddConstraint(SQLiteCommand command, string table, List<Token> definition)
        {
            // definition: CONSTRAINT name (FOREIGN KEY ... | UNIQUE (...) | PRIMARY KEY (...))
            if (definition.Count > 2 && definition[2].Is("FOREIGN"))
            {
                string constraint = Join(definition);
                // Rows already in the table are not checked against the new foreign key. Jet
                // refuses to add a foreign key that existing rows break.
                EditTable(command, table, sql => sql.Substring(0, sql.LastIndexOf(')')).TrimEnd() + ", " + constraint + ")");
            }
            else if (definition.Count > 2 && definition[2].Is("UNIQUE"))
            {
                Run(command, $"CREATE UNIQUE INDEX {Bracket(IndexName(table, Unquote(definition[1])))} ON {Bracket(table)} {Join(definition.Skip(3))}");
            }
            else
            {
                // Jet also accepts ADD CONSTRAINT name PRIMARY KEY (...). This stub throws for it.
                throw new JetException("ALTER TABLE ... ADD CONSTRAINT supports FOREIGN KEY and UNIQUE constraints only in this provider.");
            }
        }

        private static string ReplaceColumn(string tableSql, string column, string columnSql)
        {
            var s = Lex(tableSql).Where(t => t.Kind != Kind.Space).ToList();
            int open = s.FindIndex(t => t.IsSymbol('('));
            var items = SplitList(s, open, out int close);
            int found = items.FindIndex(i => i.Count > 0 && (i[0].Kind == Kind.Word || i[0].Kind == Kind.Quoted)
                && string.Equals(Unquote(i[0]), column, StringComparison.OrdinalIgnoreCase)
                && !new[] { "CONSTRAINT", "PRIMARY", "FOREIGN", "UNIQUE", "CHECK" }.Any(i[0].Is));
            if (found < 0)
                throw new JetException($"Field '{column}' does not exist.");
            var parts = items.Select(Join).ToList();
            parts[found] = columnSql;
            return Join(s.Take(open)) + " (" + string.Join(", ", parts) + ")" + (close + 1 < s.Count ? " " + Join(s.Skip(close + 1)) : "");
        }

        /// <summary>
        /// Rewrites a table's CREATE TABLE text in sqlite_master (SQLite's documented way to add
        /// constraints or change declared types without touching the stored rows).
        /// </summary>
        private static void EditTable(SQLiteCommand command, string table, Func<string, string> edit)
        {
            using (var c = command.Connection.CreateCommand())
            {
                c.Transaction = command.Transaction;
                c.CommandText = "SELECT name, sql FROM sqlite_master WHERE type = 'table' AND name = @name COLLATE NOCASE";
                c.Parameters.AddWithValue("@name", table);
                string name, sql;
                using (var reader = c.ExecuteReader())
                {
                    if (!reader.Read())
                        throw new JetException($"Table '{table}' does not exist.");
                    name = reader.GetString(0);
                    sql = reader.GetString(1);
                }
                c.Parameters.Clear();
                string newSql = edit(sql);

                // Parse check: a broken text in sqlite_master would make the file unreadable.
                Run(c, "EXPLAIN CREATE TABLE temp.[jet check] " + newSql.Substring(newSql.IndexOf('(')));

                Run(c, "SAVEPOINT jet_edit_table");
                try
                {
                    c.CommandText = "PRAGMA schema_version";
                    long version = Convert.ToInt64(c.ExecuteScalar(), CultureInfo.InvariantCulture);
                    Run(c, "PRAGMA writable_schema = ON");
                    c.CommandText = "UPDATE sqlite_master SET sql = @sql WHERE type = 'table' AND name = @name";
                    c.Parameters.AddWithValue("@sql", newSql);
                    c.Parameters.AddWithValue("@name", name);
                    c.ExecuteNonQuery();
                    c.Parameters.Clear();
                    Run(c, "PRAGMA schema_version = " + (version + 1).ToString(CultureInfo.InvariantCulture));
                    Run(c, "PRAGMA writable_schema = OFF");
                    Run(c, "RELEASE jet_edit_table");
                }
                catch
                {
                    Run(c, "PRAGMA writable_schema = OFF");
                    Run(c, "ROLLBACK TO jet_edit_table");
                    Run(c, "RELEASE jet_edit_table");
                    throw;
                }
            }
        }

        private static void Run(SQLiteCommand command, string sql)
        {
            command.CommandText = sql;
            using (var reader = command.ExecuteReader())
                while (reader.Read()) { }
        }

        // ---- queries and other statements -----------------------------------------------------

        private static string Query(List<Token> tokens)
        {
            // DELETE * FROM -> DELETE FROM
            var s = tokens.Where(t => t.Kind != Kind.Space).ToList();
            if (s.Count > 2 && s[0].Is("DELETE") && s[1].IsSymbol('*'))
            {
                int star = tokens.IndexOf(s[1]);
                tokens.RemoveRange(star, star + 1 < tokens.Count && tokens[star + 1].Kind == Kind.Space ? 2 : 1);
            }

            // SELECT [DISTINCT] TOP n [PERCENT] -> ... LIMIT n, one SELECT at a time.
            while (true)
            {
                s = tokens.Where(t => t.Kind != Kind.Space).ToList();
                int top = -1;
                for (int i = 1; i + 1 < s.Count && top < 0; i++)
                    if (s[i].Is("TOP") && s[i + 1].Kind == Kind.Number
                        && (s[i - 1].Is("SELECT") || i > 1 && s[i - 2].Is("SELECT") && (s[i - 1].Is("DISTINCT") || s[i - 1].Is("ALL"))))
                        top = i;
                if (top < 0)
                    break;
                tokens = Lex(Top(tokens, s, top));
            }
            return Render(tokens);
        }

        private static string Top(List<Token> tokens, List<Token> s, int top)
        {
            string count = s[top + 1].Text;
            bool percent = top + 2 < s.Count && s[top + 2].Is("PERCENT");
            int afterTop = top + (percent ? 3 : 2);

            // The end of this SELECT: a ')' closing its level, a UNION at its level, or the end.
            int depth = 0, end = afterTop, from = -1, orderBy = -1;
            for (; end < s.Count; end++)
            {
                var t = s[end];
                if (t.IsSymbol('(')) depth++;
                else if (t.IsSymbol(')') && depth-- == 0) break;
                else if (depth == 0 && (t.Is("UNION") || t.IsSymbol(';'))) break;
                else if (depth == 0 && from < 0 && t.Is("FROM")) from = end;
                else if (depth == 0 && t.Is("ORDER") && end + 1 < s.Count && s[end + 1].Is("BY")) orderBy = end;
            }

            // Positions in the full token list (with white space), so the text keeps its layout.
            int At(int i) => i < s.Count ? tokens.IndexOf(s[i]) : tokens.Count;
            string Span(int a, int b) => Render(tokens.Skip(At(a)).Take(At(b) - At(a))).Trim();

            string limit = count;
            if (percent)
            {
                // Jet rounds a percentage of rows up.
                if (from < 0 || !int.TryParse(count, NumberStyles.None, CultureInfo.InvariantCulture, out _))
                    throw new JetException("SELECT TOP n PERCENT needs a FROM clause and a whole number in this provider.");
                limit = $"(SELECT (count(*) * {count} + 99) / 100 FROM (SELECT 1 {Span(from, orderBy >= 0 ? orderBy : end)}))";
            }
            // Jet's TOP n also returns every row that ties with the nth row on the ORDER BY
            // columns. LIMIT n stops at exactly n rows, so a query with ties can give fewer rows
            // here than under Jet.
            return (Render(tokens.Take(At(top))) + Span(afterTop, end) + " LIMIT " + limit + " " + Render(tokens.Skip(At(end)))).TrimEnd();
        }
    }
}
