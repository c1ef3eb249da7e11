/*
 * Queues a text for a phone number by inserting a row into an Oracle table through the connection
 * string in SF settings. The work happens in the constructors, so creating an instance performs
 * the insert, and OperationResult then reports whether a row was committed. One constructor stores
 * free text through a bound parameter; the other stores a predefined message code with the
 * predefiniowany column set. Exceptions of the listed kinds become a false result instead of being
 * thrown.
 */
using System;

using System.Data;
using System.Globalization;
using Oracle.ManagedDataAccess.Client;

namespace Telbetor.SF.UI.Informer
{
    public class SoneliaCaller
    {
        private bool m_OperationResult;

        /// <summary>
        /// The number is formatted with the invariant culture, so 42 goes into the SQL as the plain
        /// literal 42. A null message is bound as DBNull, so the column receives NULL.
        /// </summary>
        public SoneliaCaller(UInt32 phoneNumber, string message)
        {
            m_OperationResult = false;
            string commandText = "insert into telbetor_tel_komunikaty(nr_telefonu, tekst) values (" +
                phoneNumber.ToString(CultureInfo.InvariantCulture) + ",:tekst)";
            m_OperationResult = RunInsertCommand(commandText, new OracleParameter("tekst", (object)message ?? DBNull.Value));
        }
        public SoneliaCaller(UInt32 phoneNumber, SoneliaPredefinedMessage predefinedMessage)
        {
            m_OperationResult = false;
            // The code is written as a quoted literal, and a value the decoder does not map
            // inserts an empty literal.
            string commandText = "insert into telbetor_tel_komunikaty(nr_telefonu, tekst, predefiniowany) values (" +
                phoneNumber.ToString(CultureInfo.InvariantCulture) + ", '" +
                SoneliaPredefinedMessageDecoder.GetMessage(predefinedMessage) + "', 'T')";
            m_OperationResult = RunInsertCommand(commandText);
        }

        /// <summary>
        /// The public setter lets callers overwrite the result recorded by the constructor.
        /// </summary>
        public bool OperationResult
        {
            get { return m_OperationResult; }
            set { m_OperationResult = value; }
        }
        /// <summary>
        /// Opens a fresh connection for each call and wraps the single statement in a transaction.
        /// It commits only when at least one row is affected and rolls back otherwise.
        /// </summary>
        private bool RunInsertCommand(string commandText, params OracleParameter[] parameters)
        {
            OracleConnection connection = null;
            OracleTransaction transaction = null;
            bool result = false;
            try
            {
                connection = new OracleConnection();
                connection.ConnectionString = Telbetor.SF.Properties.Settings.Default.SoneliaConnectionString;
                connection.Open();
                transaction = connection.BeginTransaction();
                OracleCommand command = new OracleCommand()
                {
                    Connection = connection,
                    CommandText = commandText,
                    CommandType = CommandType.Text,
                    Transaction = transaction
                };
                // With no parameters the params array is empty and AddRange adds nothing.
                command.Parameters.AddRange(parameters);
                if (command.ExecuteNonQuery() > 0)
                {
                    transaction.Commit();
                    result = true;
                }
                else
                {
                    transaction.Rollback();
                    result = false;
                }
            }
            catch (InvalidOperationException)
            {
                result = false;
            }
            catch (OracleException)
            {
                result = false;
            }
            catch (ArgumentException)
            {
                result = false;
            }
            catch (InvalidCastException)
            {
                result = false;
            }
            finally
            {
                // Runs on every path, including the caught exceptions, so the connection is closed
                // and disposed whether or not the insert succeeded.
                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
                connection.Dispose();
            }
            return result;
        }
    }
}
