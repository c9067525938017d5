// The stand-in for SQL Server: an in-memory SQLite database whose commands take the T-SQL
// that the lookup library and CommonLib send, rewritten into SQLite before it runs.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace Stubs.SqlServer
{
    public class SqlServerStandIn : SqliteConnection
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        private readonly Dictionary<string, Procedure> procedures = new Dictionary<string, Procedure>(StringComparer.OrdinalIgnoreCase);

        public SqlServerStandIn() : base("Data Source=:memory:")
        {
            Open();
        }

        public override SqliteCommand CreateCommand()
        {
            return new TSqlCommand(this);
        }

        public void RunScript(string path)
        {
            foreach (string batch in Regex.Split(File.ReadAllText(path), @"^\s*GO\s*$", RegexOptions.IgnoreCase | RegexOptions.Multiline))
            {
                if (batch.Trim() != "")
                {
                    using (SqliteCommand command = CreateCommand())
                    {
                        command.CommandText = batch;
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        // Turns one T-SQL batch into SQLite, binding a procedure's arguments into parameters.
        internal string Translate(string sql, SqliteParameterCollection parameters)
        {
            sql = Regex.Replace(sql, @"\b\w+\s*\.\s*dbo\s*\.\s*", "", Options);
            // Stripping the # turns a temp table into an ordinary table of the in-memory database,
            // shared and kept until it is dropped. SQL Server keeps a # table private to its
            // session and drops it when the session ends.
            sql = Regex.Replace(sql, @"#(\w+)", "$1");
            sql = Regex.Replace(sql, @"\bISNULL\s*\(", "IFNULL(", Options);
            sql = Regex.Replace(sql, @"\bCONVERT\s*\(\s*VARCHAR\s*,\s*([^,()]+?)\s*,\s*103\s*\)", "strftime('%d/%m/%Y', $1)", Options);
            sql = Regex.Replace(sql, @"'\s*\+|\+\s*'", match => match.Value.Replace("+", "||"));
            string masked = Mask(sql);

            Match create = Regex.Match(masked, @"^\s*CREATE\s+PROC(EDURE)?\s+(\w+)(.*?)\bAS\b", Options);
            if (create.Success)
            {
                procedures[create.Groups[2].Value] = new Procedure(sql.Substring(create.Groups[3].Index, create.Groups[3].Length), sql.Substring(create.Length));
                return ";";
            }

            Match ifExists = Regex.Match(masked, @"^\s*IF\s+EXISTS\s*", Options);
            if (ifExists.Success)
            {
                int open = sql.IndexOf('(', ifExists.Index);
                string query = sql.Substring(open + 1, sql.LastIndexOf(')', ifExists.Length - 1) - open - 1);
                Match otherwise = new Regex(@"\bELSE\b", Options).Match(masked, ifExists.Length);
                long exists;
                using (SqliteCommand probe = new SqliteCommand("SELECT EXISTS (" + query + ")", this))
                {
                    exists = (long)probe.ExecuteScalar();
                }
                if (exists == 1)
                {
                    return otherwise.Success ? sql.Substring(ifExists.Length, otherwise.Index - ifExists.Length) : sql.Substring(ifExists.Length);
                }
                return otherwise.Success ? sql.Substring(otherwise.Index + otherwise.Length) : ";";
            }

            Match execute = Regex.Match(masked, @"^\s*(EXEC(UTE)?\s+)?(\w+)", Options);
            string name = execute.Groups[3].Value;
            if (execute.Success && (execute.Groups[1].Success || procedures.ContainsKey(name)))
            {
                Procedure procedure;
                if (!procedures.TryGetValue(name, out procedure))
                {
                    throw new SqliteException("Could not find stored procedure '" + name + "'.", 1);
                }
                // Arguments pair with parameters by position only, so a named argument such as
                // @AMCID = 1 is bound as text. SQL Server matches such an argument by name.
                List<object> arguments = SplitValues(sql.Substring(execute.Length), masked.Substring(execute.Length));
                for (int i = 0; i < procedure.Names.Count; i++)
                {
                    // A parameter with no argument and no default is bound as NULL, whereas SQL
                    // Server rejects such a call with an error that the parameter was not
                    // supplied.
                    object value = i < arguments.Count && arguments[i] != null ? arguments[i] : procedure.Defaults[i];
                    parameters.AddWithValue(procedure.Names[i], value ?? DBNull.Value);
                }
                return procedure.Body;
            }
            return sql;
        }

        // Blanks out quoted text and whatever stands inside parentheses, so that only the top level shows.
        private static string Mask(string sql)
        {
            char[] masked = sql.ToCharArray();
            bool quoted = false;
            int depth = 0;
            for (int i = 0; i < masked.Length; i++)
            {
                char c = sql[i];
                if (c == '\'')
                {
                    quoted = !quoted;
                }
                else if (!quoted && c == '(')
                {
                    depth++;
                }
                else if (!quoted && c == ')')
                {
                    depth--;
                }
                if (quoted || depth > 0 || c == ')' || c == '\'')
                {
                    masked[i] = ' ';
                }
            }
            return new string(masked);
        }

        // Splits a comma list of T-SQL values; an empty place gives null.
        private static List<object> SplitValues(string text, string masked)
        {
            List<object> values = new List<object>();
            int start = 0;
            for (int i = 0; i <= masked.Length; i++)
            {
                if (i == masked.Length || masked[i] == ',')
                {
                    values.Add(ParseValue(text.Substring(start, i - start).Trim()));
                    start = i + 1;
                }
            }
            if (values.Count == 1 && values[0] == null)
            {
                values.Clear();
            }
            return values;
        }

        private static object ParseValue(string text)
        {
            long whole;
            double number;
            if (text == "")
            {
                return null;
            }
            if (text.StartsWith("'"))
            {
                return text.Substring(1, text.Length - 2).Replace("''", "'");
            }
            if (text.Equals("NULL", StringComparison.OrdinalIgnoreCase))
            {
                return DBNull.Value;
            }
            if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out whole))
            {
                return whole;
            }
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return number;
            }
            return text;
        }

        private class Procedure
        {
            internal List<string> Names = new List<string>();
            internal List<object> Defaults = new List<object>();
            internal string Body;

            internal Procedure(string header, string body)
            {
                foreach (Match parameter in Regex.Matches(header, @"(@\w+)\s+\w+(\s*\([^)]*\))?(\s*=\s*('([^']|'')*'|[^,\s]+))?"))
                {
                    Names.Add(parameter.Groups[1].Value);
                    Defaults.Add(ParseValue(parameter.Groups[4].Value));
                }
                Body = body;
            }
        }

        private class TSqlCommand : SqliteCommand
        {
            private readonly SqlServerStandIn standIn;

            internal TSqlCommand(SqlServerStandIn standIn)
            {
                this.standIn = standIn;
                Connection = standIn;
            }

            public override SqliteDataReader ExecuteReader(CommandBehavior behavior)
            {
                CommandText = standIn.Translate(CommandText, Parameters);
                return base.ExecuteReader(behavior);
            }
        }
    }
}
