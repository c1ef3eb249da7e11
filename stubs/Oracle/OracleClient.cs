// Stand-in for Oracle.ManagedDataAccess.Client (ODP.NET managed driver), whose .NET Framework
// package is not served here. Only the members the project calls exist. Each statement is handed on
// to PostgreSQL through Npgsql: the Oracle ConnectionString the code sets is kept but never dialled;
// the PostgreSQL connection string comes from the environment variable TELBETOR_ORACLE_CONNECTION,
// else "Host=localhost;Username=postgres;Database=telbetor". `:name` parameters are bound by name,
// and the few Oracle-only forms the callers send are rewritten; Oracle functions (NVL, TO_NUMBER,
// TO_DATE, ADD_MONTHS, INSTR, Oracle substr) come from the oracle_compat schema of
// Telbetor/SF/Utilities/Schema.sql, searched first.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

namespace Oracle.ManagedDataAccess.Client
{
    public enum OracleDbType
    {
        Varchar2
    }

    public class OracleException : Exception
    {
        public OracleException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }

    public sealed class OracleConnection : IDisposable
    {
        private NpgsqlConnection m_Connection;

        /// <summary>The Oracle connection string set by the caller; not used to connect.</summary>
        public string ConnectionString { get; set; }

        public ConnectionState State => m_Connection?.State ?? ConnectionState.Closed;

        internal NpgsqlConnection Connection => m_Connection;

        public void Open()
        {
            m_Connection = new NpgsqlConnection(Environment.GetEnvironmentVariable("TELBETOR_ORACLE_CONNECTION") ?? "Host=localhost;Username=postgres;Database=telbetor");
            OracleCommand.Translate(() =>
            {
                m_Connection.Open();
                using (var command = new NpgsqlCommand("SET search_path TO oracle_compat, pg_catalog, public", m_Connection))
                    command.ExecuteNonQuery();
                return 0;
            });
        }

        public OracleTransaction BeginTransaction() => new OracleTransaction(m_Connection.BeginTransaction());

        public void Close() => m_Connection?.Close();

        public void Dispose() => m_Connection?.Dispose();
    }

    public sealed class OracleTransaction
    {
        internal OracleTransaction(NpgsqlTransaction transaction)
        {
            Transaction = transaction;
        }

        internal NpgsqlTransaction Transaction { get; }

        public void Commit() => OracleCommand.Translate(() => { Transaction.Commit(); return 0; });

        public void Rollback() => OracleCommand.Translate(() => { Transaction.Rollback(); return 0; });
    }

    public sealed class OracleParameter
    {
        public OracleParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public OracleParameter(string parameterName, OracleDbType type)
        {
            ParameterName = parameterName;
        }

        public string ParameterName { get; set; }

        public object Value { get; set; }

        /// <summary>
        /// Text goes as an untyped literal, so PostgreSQL converts it to the type the statement needs,
        /// as Oracle does.
        /// </summary>
        internal NpgsqlParameter ToNpgsql()
        {
            var parameter = new NpgsqlParameter(ParameterName, Value ?? DBNull.Value);
            if (Value is string || Value == null || Value is DBNull) parameter.NpgsqlDbType = NpgsqlDbType.Unknown;
            return parameter;
        }
    }

    public sealed class OracleParameterCollection : List<OracleParameter>
    {
        public OracleParameter Add(string parameterName, object value)
        {
            var parameter = new OracleParameter(parameterName, value);
            Add(parameter);
            return parameter;
        }
    }

    public sealed class OracleCommand
    {
        private static readonly (Regex, string)[] s_Rewrites =
        {
            (new Regex(@"(?<![:\w]):(?=[A-Za-z_])"), "@"),
            (new Regex(@"\bsysdate\b", RegexOptions.IgnoreCase), "LOCALTIMESTAMP"),
            (new Regex(@"listagg\s*\(([^,]+),\s*('[^']*')\s*\)\s*within\s+group\s*\(\s*order\s+by\s+([^)]+)\)", RegexOptions.IgnoreCase), "string_agg($1, $2 ORDER BY $3)"),
            (new Regex(@"^(?<head>.*)\brownum\s*<=\s*(?<n>\d+)\s+and\b(?<tail>.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline), "${head}${tail} LIMIT ${n}"),
            (new Regex(@"^(\s*INSERT\s+INTO\s+\w+)\s+(?!VALUES\b)(\w+)\s*\(", RegexOptions.IgnoreCase), "$1 AS $2 ("),
            // A SELECT that ends with its FROM subquery gets the alias PostgreSQL before 16 needs.
            (new Regex(@"^(\s*select\b.*\bfrom\s*\(.*\))\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline), "$1 AS subquery"),
        };

        public OracleCommand()
        {
            Parameters = new OracleParameterCollection();
            CommandType = CommandType.Text;
        }

        public OracleCommand(string commandText, OracleConnection connection)
            : this()
        {
            CommandText = commandText;
            Connection = connection;
        }

        public OracleConnection Connection { get; set; }

        public string CommandText { get; set; }

        public CommandType CommandType { get; set; }

        public OracleTransaction Transaction { get; set; }

        /// <summary>Parameters are always bound by name here.</summary>
        public bool BindByName { get; set; }

        public OracleParameterCollection Parameters { get; }

        public int ExecuteNonQuery() => Translate(() => CreateCommand().ExecuteNonQuery());

        public OracleDataReader ExecuteReader() => Translate(() => new OracleDataReader(CreateCommand().ExecuteReader()));

        internal static T Translate<T>(Func<T> action)
        {
            try
            {
                return action();
            }
            catch (NpgsqlException e)
            {
                throw new OracleException(e.Message, e);
            }
        }

        private NpgsqlCommand CreateCommand()
        {
            if (Connection?.Connection == null || Connection.State != ConnectionState.Open) throw new InvalidOperationException("Connection must be open.");
            var text = CommandText;
            foreach (var (pattern, replacement) in s_Rewrites) text = pattern.Replace(text, replacement);
            var command = new NpgsqlCommand(text, Connection.Connection, Transaction?.Transaction);
            foreach (var parameter in Parameters) command.Parameters.Add(parameter.ToNpgsql());
            return command;
        }
    }

    public sealed class OracleDataReader : IDisposable
    {
        private readonly NpgsqlDataReader m_Reader;

        internal OracleDataReader(NpgsqlDataReader reader)
        {
            m_Reader = reader;
        }

        public bool HasRows => m_Reader.HasRows;

        public object this[int index] => m_Reader[index];

        public bool Read() => OracleCommand.Translate(() => m_Reader.Read());

        public bool IsDBNull(int index) => m_Reader.IsDBNull(index);

        public string GetString(int index) => m_Reader.GetString(index);

        public int GetInt32(int index) => Convert.ToInt32(m_Reader.GetValue(index));

        public DateTime GetDateTime(int index) => m_Reader.GetDateTime(index);

        public void Close() => m_Reader.Close();

        public void Dispose() => m_Reader.Dispose();
    }
}
