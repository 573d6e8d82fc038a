// Stands in for SQL Server's client (System.Data.SqlClient) over SQLite (Microsoft.Data.Sqlite):
// runs the library's T-SQL on SQLite; an "IF EXISTS (<select>) <statement> ELSE <statement>" batch
// runs the select and then one branch, every other text goes to SQLite as it is.
using System.Data.Common;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    /// <summary>A SQL text with its parameters, run on a <see cref="SqlConnection"/>.</summary>
    public sealed class SqlCommand : DbCommand
    {
        private static readonly Regex ifExists = new Regex(@"^\s*IF\s+EXISTS\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex elseKeyword = new Regex(@"\bELSE\b", RegexOptions.IgnoreCase);

        private readonly SqlParameterCollection parameters = new SqlParameterCollection();

        public override string CommandText { get; set; }

        public override int CommandTimeout { get; set; } = 30;

        public override CommandType CommandType { get; set; } = CommandType.Text;

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        protected override DbConnection DbConnection { get; set; }

        protected override DbParameterCollection DbParameterCollection => parameters;

        protected override DbTransaction DbTransaction { get; set; }

        /// <summary>Rows changed by the statement run; -1 for a SELECT (as a bare "SELECT 1" branch).</summary>
        public override int ExecuteNonQuery()
        {
            return run(command =>
            {
                using (command)
                {
                    return command.ExecuteNonQuery();
                }
            });
        }

        /// <summary>First column of the first row; null without rows, DBNull for SQL NULL.</summary>
        public override object ExecuteScalar()
        {
            return run(command =>
            {
                using (command)
                {
                    return command.ExecuteScalar();
                }
            });
        }

        /// <summary>
        /// SQLite's reader: columns by name without regard to case, NULL as DBNull, BLOB as byte[].
        /// With CommandBehavior.CloseConnection, disposing it closes the connection.
        /// </summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            // The SQLite command stays undisposed: disposing it would close its open reader.
            return run(command => command.ExecuteReader(behavior));
        }

        public override void Cancel() => throw new NotSupportedException();

        public override void Prepare() => throw new NotSupportedException();

        protected override DbParameter CreateDbParameter() => throw new NotSupportedException();

        private T run<T>(Func<SqliteCommand, T> execute)
        {
            var transaction = ((SqlTransaction)DbTransaction)?.Inner;
            var match = ifExists.Match(CommandText);
            if (!match.Success)
            {
                return execute(createCommand(CommandText, transaction));
            }

            // IF EXISTS (<select>) <then> ELSE <else>: the select, then the branch it picks.
            var open = match.Length - 1;
            var close = findClosingParenthesis(CommandText, open);
            var branches = elseKeyword.Split(CommandText.Substring(close + 1), 2);
            bool exists;
            using (var check = createCommand("SELECT EXISTS " + CommandText.Substring(open, close - open + 1), transaction))
            {
                exists = Convert.ToInt64(check.ExecuteScalar()) == 1;
            }

            return execute(createCommand(exists ? branches[0] : branches[1], transaction));
        }

        private SqliteCommand createCommand(string text, SqliteTransaction transaction)
        {
            var command = new SqliteCommand(text, ((SqlConnection)DbConnection).Inner, transaction);
            foreach (SqlParameter parameter in parameters)
            {
                // SQLite itself finds a name without its "@" and refuses a C# null value when the command runs.
                // A Guid is kept as its text, so that the Guid columns compare and read back as text.
                command.Parameters.AddWithValue(parameter.ParameterName, parameter.Value is Guid guid ? guid.ToString() : parameter.Value);
            }

            return command;
        }

        private static int findClosingParenthesis(string text, int open)
        {
            var depth = 0;
            for (var i = open; i < text.Length; i++)
            {
                if (text[i] == '(')
                {
                    depth++;
                }
                else if (text[i] == ')' && --depth == 0)
                {
                    return i;
                }
            }

            throw new InvalidOperationException("Incorrect syntax: IF EXISTS without a closing parenthesis.");
        }
    }
}
