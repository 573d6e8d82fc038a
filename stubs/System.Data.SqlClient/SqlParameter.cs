// Stands in for SQL Server's client (System.Data.SqlClient) over SQLite (Microsoft.Data.Sqlite):
// a named value of a command and the command's list of them.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

namespace System.Data.SqlClient
{
    /// <summary>
    /// A named value. As with SQL Server, the name may lack its "@", a C# null value is an error
    /// when the command runs, and DBNull.Value is SQL NULL.
    /// </summary>
    public sealed class SqlParameter : DbParameter
    {
        /// <summary>
        /// Keeps a command's named values in a plain list, which SqlCommand reads when it builds
        /// its SQLite command. Most members here only store or return what they are given.
        /// </summary>
        public SqlParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        /// <summary>
        /// Unlike System.Data.SqlClient, this stub does not infer the type from Value, so it stays
        /// AnsiString (the default) until it is set.
        /// </summary>
        public override DbType DbType { get; set; }

        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;

        public override bool IsNullable { get; set; }

        public override string ParameterName { get; set; }

        public override int Size { get; set; }

        public override string SourceColumn { get; set; }

        public override bool SourceColumnNullMapping { get; set; }

        public override object Value { get; set; }

        /// <summary>
        /// Throws in this stub, where System.Data.SqlClient resets the type so that it is inferred
        /// from Value again.
        /// </summary>
        public override void ResetDbType() => throw new NotSupportedException();
    }

    /// <summary>The parameters of a <see cref="SqlCommand"/>.</summary>
    public sealed class SqlParameterCollection : DbParameterCollection
    {
        private readonly List<SqlParameter> items = new List<SqlParameter>();

        public override int Count => items.Count;

        public override object SyncRoot => ((ICollection)items).SyncRoot;

        public override int Add(object value)
        {
            items.Add((SqlParameter)value);
            return items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (var value in values)
            {
                Add(value);
            }
        }

        public override void Clear() => items.Clear();

        public override bool Contains(object value) => items.Contains(value as SqlParameter);

        public override bool Contains(string value) => IndexOf(value) >= 0;

        public override void CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);

        public override IEnumerator GetEnumerator() => items.GetEnumerator();

        public override int IndexOf(object value) => items.IndexOf(value as SqlParameter);

        public override int IndexOf(string parameterName) => items.FindIndex(p => p.ParameterName == parameterName);

        public override void Insert(int index, object value) => items.Insert(index, (SqlParameter)value);

        public override void Remove(object value) => items.Remove(value as SqlParameter);

        public override void RemoveAt(int index) => items.RemoveAt(index);

        public override void RemoveAt(string parameterName) => items.RemoveAt(IndexOf(parameterName));

        protected override DbParameter GetParameter(int index) => items[index];

        protected override DbParameter GetParameter(string parameterName) => items[IndexOf(parameterName)];

        protected override void SetParameter(int index, DbParameter value) => items[index] = (SqlParameter)value;

        protected override void SetParameter(string parameterName, DbParameter value) => items[IndexOf(parameterName)] = (SqlParameter)value;
    }
}
