namespace SYSAVIA.Shared.Core.DataAccess
{
    /// <summary>
    /// One named value for a command; DataAccessManager hands it on as a SqlParameter.
    /// </summary>
    public class CommandParameter
    {
        /// <summary>Parameter name as written in the SQL text, e.g. "@Id".</summary>
        public string Name { get; }

        /// <summary>Value to bind; DBNull.Value stands for SQL NULL.</summary>
        public object Value { get; }

        public CommandParameter(string name, object value)
        {
            Name = name;
            Value = value;
        }
    }
}
