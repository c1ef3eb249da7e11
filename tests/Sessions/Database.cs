/*
 * Sets up a PostgreSQL database for one run of the database tests and points the environment
 * variable at it; Dispose puts the variable back and drops the database. The constructor goes
 * through the server's postgres database to create the new one, loads the schema script into it
 * and only then publishes its connection string. Execute and Scalar each open and close a
 * connection of their own, so no connection outlives a call.
 */
using System.IO;
using System.Runtime.CompilerServices;
using Npgsql;
using Xunit;

namespace Telbetor.Tests.Sessions
{
    /// <summary>
    /// A database of its own on the PostgreSQL server the Oracle client stand-in hands on to, made
    /// from the shipped Schema.sql; TELBETOR_ORACLE_CONNECTION points the program at it while the
    /// tests run, and it is dropped after them.
    /// </summary>
    public sealed class Database : IDisposable
    {
        private const string Variable = "TELBETOR_ORACLE_CONNECTION";
        /// <summary>
        /// This is read before the constructor overwrites the variable, so Dispose can restore it.
        /// It is null when the variable is unset, which also selects the local default server.
        /// </summary>
        private readonly string m_Previous = Environment.GetEnvironmentVariable(Variable);
        private readonly NpgsqlConnectionStringBuilder m_Server;

        public Database()
        {
            // Database is switched to postgres because a database cannot be created or dropped
            // over a connection to itself. Pooling is off so that a closed connection really
            // closes and does not hold the test database open.
            m_Server = new NpgsqlConnectionStringBuilder(m_Previous ?? "Host=localhost;Username=postgres;Database=telbetor") { Database = "postgres", Pooling = false };
            // The name has hex digits only, so it needs no quoting in CREATE DATABASE or DROP
            // DATABASE.
            var name = "telbetor_test_" + Guid.NewGuid().ToString("N");
            Execute(m_Server.ConnectionString, "CREATE DATABASE " + name);
            // This is built from the server string, so it keeps Pooling=false and differs only in
            // the database name.
            Connection = new NpgsqlConnectionStringBuilder(m_Server.ConnectionString) { Database = name }.ConnectionString;
            // The whole schema script is sent as one command text.
            Execute(Connection, File.ReadAllText(SchemaPath()));
            // The variable is set last, so a failed create or schema load never leaves it pointing
            // at a half-built database.
            Environment.SetEnvironmentVariable(Variable, Connection);
        }

        public string Connection { get; }

        /// <summary> A server address where nothing answers, for the failure paths. </summary>
        public void Unreachable() => Environment.SetEnvironmentVariable(Variable, "Host=127.0.0.1;Port=1;Username=nobody;Timeout=2");

        /// <summary>
        /// Tests call this to undo Unreachable, because the variable is process-wide and shared by
        /// every test in the collection.
        /// </summary>
        public void Reachable() => Environment.SetEnvironmentVariable(Variable, Connection);

        public void Execute(string sql) => Execute(Connection, sql);

        /// <summary>
        /// Returns the first column of the first row. The tests fold a whole row into one string
        /// with concat_ws so they can compare it in one step.
        /// </summary>
        public object Scalar(string sql)
        {
            using (var connection = new NpgsqlConnection(Connection))
            {
                connection.Open();
                using (var command = new NpgsqlCommand(sql, connection)) return command.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(Variable, m_Previous);
            // FORCE ends any connections still open to the test database, which would otherwise
            // make the drop fail.
            Execute(m_Server.ConnectionString, "DROP DATABASE IF EXISTS " + new NpgsqlConnectionStringBuilder(Connection).Database + " WITH (FORCE)");
        }

        private static void Execute(string connectionString, string sql)
        {
            using (var connection = new NpgsqlConnection(connectionString))
            {
                connection.Open();
                using (var command = new NpgsqlCommand(sql, connection)) command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// CallerFilePath supplies this source file's path at compile time, so the schema is found
        /// in the source tree two levels up, not beside the test binaries.
        /// </summary>
        private static string SchemaPath([CallerFilePath] string here = "") =>
            Path.Combine(Path.GetDirectoryName(here), "..", "..", "Telbetor", "SF", "Utilities", "Schema.sql");
    }

    /// <summary>
    /// Every class in this collection shares one Database instance. Disabling parallel runs keeps
    /// other tests from reading the environment variable while it is switched.
    /// </summary>
    [CollectionDefinition("sessions-database", DisableParallelization = true)]
    public class DatabaseCollection : ICollectionFixture<Database>
    {
    }
}
