/*
 * Opens and closes SQL Server connections through one shared instance, runs each step via
 * BackgroundProcedureProgressForm.Run and reports the outcome through two events. A login takes
 * credentials from the caller's stored object or from an input dialog. It then builds a SQL
 * authentication connection string and opens the connection. After a successful open it stores the
 * server and catalog, which the shorter overload reuses. Handlers of ConnectionOpeningFinished can
 * turn a successful open into a false return by clearing Result.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Telbetor.ComponentModel;
using Telbetor.Security;
using Telbetor.SF.Properties;
using Telbetor.SF.UI;
using Telbetor.SF.UI.Forms;
using Telbetor.Enums;

namespace Telbetor.SF.Data;

	public class SqlDatabaseConnectionProvider
	{
		#region ---------------  Construction   --------------------
		/// <summary>
		/// Private, so the only instances are the one held in s_Default and any assigned through
		/// Default.
		/// </summary>
		private SqlDatabaseConnectionProvider()
		{}
		#endregion

		#region --------------  Public properties   ----------------

		/// <summary>
		/// Assigning a new instance does not move event subscriptions made on the previous one.
		/// </summary>
		public static SqlDatabaseConnectionProvider Default
		{
			get => s_Default;
            set => s_Default = value;
        }
		#endregion

		#region -------------  Events    -------------

		/// <summary>
		/// Raised at the end of every LogIntoDatabase call that returns, including a cancelled
		/// dialog or failed open.
		/// </summary>
		public event EventHandler<ConnectionStateChangedEventArgs>? ConnectionOpeningFinished;

		public event EventHandler<ConnectionStateChangedEventArgs>? ConnectionClosingFinished;
		
		#endregion
		
		#region --------------  Public functions   ----------------

		/// <summary>
		/// Reuses the server and catalog of the last successful login; before any success both are
		/// empty strings.
		/// </summary>
		public bool LogIntoDatabase(SqlConnection databaseConnection, Form? credentialsParentForm, string userName, bool lockCurrentUser,
			ref UserCredentials userCredentials)
		{
			return LogIntoDatabase(databaseConnection, credentialsParentForm, m_PreviousInitialCatalog, m_PreviousDatabasePath, userName, lockCurrentUser, ref userCredentials );			
		}

		public bool LogIntoDatabase(SqlConnection databaseConnection, Form? credentialsParentForm, string initialCatalog, string server, 
                                        string userName, bool lockCurrentUser, ref UserCredentials userCredentials)
		{
			var result = false;
			ConnectionStateChangedEventArgs eventArgs = new();
			UserCredentialsInputResult credentialsResult = new();

			// A stored object with a non-empty user name skips the dialog and counts as confirmed.
			if (userCredentials != null && !string.IsNullOrEmpty(userCredentials.UserName))
			{
				credentialsResult.DialogResult = DialogResult.OK;
				credentialsResult.UserCredentials = userCredentials;
			}
			else
			{
				credentialsResult = UserCredentialsInputForm.GetCredentialsWithoutAuthentication(userName, credentialsParentForm, s_MaxUserNameLength, s_MaxPasswordLength, PasswordCorrect, UserNameCorrect, lockCurrentUser);
			} 
			if (credentialsResult.DialogResult == DialogResult.OK)
			{     
				userName = credentialsResult.UserCredentials.UserName;
				// The password is decrypted only while building this string.
				databaseConnection.ConnectionString = $"Data Source={server}; Initial Catalog={initialCatalog};MultipleActiveResultSets = True;Integrated Security = False;User ID={credentialsResult.UserCredentials.UserName};Password={credentialsResult.UserCredentials.DecryptPassword()};Connect Timeout = 30;";
				try
				{
					BackgroundProcedureProgressForm.Run(
						new BackgroundProcedure(() =>
						{
							databaseConnection.Open();
							// Set only after Open returns without throwing.
							result = true;
							return result;
						}),
						Telbetor.Properties.Resources.C_Connecting,
						credentialsParentForm,
						false
					);
				}
				catch (SqlException ex)
				{
					InfoForm.ShowInfo($"{Telbetor.SF.Properties.Resources.C_ConnectionError} [{ex.Message}]",
						MessageBoxButtons.OK,
						SystemIconsCross.Warning,
						credentialsParentForm);
					result = false;
				}
			}
			if (result)
			{
				m_PreviousDatabasePath = server;
				m_PreviousInitialCatalog = initialCatalog;
			}
			else
			{
				// Handlers see "---" as the user name whenever the open did not succeed.
				userName = "---";
			}

			eventArgs.DBConnection = databaseConnection;
			eventArgs.Result = result;
			eventArgs.UserName = userName;
			ConnectionOpeningFinished?.Invoke(this, eventArgs);
			// Both the open and the handler's verdict must be true; a handler clearing Result
			// makes this return false without closing the connection here.
			if (result && eventArgs.Result)
			{
				// The caller's ref credentials change only when StaySigned is set.
				if (credentialsResult.StaySigned)
				{
					userCredentials = credentialsResult.UserCredentials;
				}
				return true;
			}
			return false;
		}
		
		public bool DisconnectFromDatabase(SqlConnection databaseConnection, Form parentForm, bool closeAnyDependentComponent)
		{
            // An already closed or broken connection returns true without raising
            // ConnectionClosingFinished.
            if ((databaseConnection.State == ConnectionState.Closed) || (databaseConnection.State == ConnectionState.Broken))
                return true;
			var result = true;
			ConnectionStateChangedEventArgs eventArgs = new();
			try {
				BackgroundProcedureProgressForm.Run(
					new BackgroundProcedure(() =>
					{
						databaseConnection.Close();
						return true;
					}),
					Telbetor.Properties.Resources.C_Disconnecting,
					parentForm,
					false
				);
			} 
			catch (SqlException ex)
			{
				InfoForm.ShowInfo($"{Telbetor.SF.Properties.Resources.C_ConnectionError} [{ex.Message}]",
									 MessageBoxButtons.OK, 
									 SystemIconsCross.Warning, 
									 parentForm);
			}
			// Taken from the connection's actual state, so a failed Close reports false even after
			// the warning.
			result = databaseConnection.State == ConnectionState.Closed;
			eventArgs.DBConnection = databaseConnection;
			eventArgs.Result = result;
			eventArgs.CloseAnyDependentComponents = closeAnyDependentComponent;
			ConnectionClosingFinished?.Invoke(this, eventArgs);
			return result;
		}

		#endregion
		#region --------------  Private functions   ----------------

		/// <summary>
		/// Requires at least 8 characters, each a letter, digit or underscore; "abc_1234" passes,
		/// while "abc-1234" fails at '-'. char.IsLetterOrDigit also accepts non-Latin letters.
		/// </summary>
		private bool PasswordCorrect(string password)
		{
			var result = false;
			if (password.Length >= s_MinPasswordLength)
			{
				result = true;
				foreach (var symbol in password)
				{
					if (!char.IsLetterOrDigit(symbol) && !symbol.Equals('_'))
					{
						result = false;
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Same rule as PasswordCorrect with a minimum of 4, so "ab_1" passes and "ab1" fails on
		/// length.
		/// </summary>
		private bool UserNameCorrect(string userName)
		{
			var result = false;
			if (userName.Length >= s_MinUserNameLength)
			{
				result = true;
				foreach (var symbol in userName)
				{
					if (!char.IsLetterOrDigit(symbol) && !symbol.Equals('_'))
					{
						result = false;
						break;
					}
				}
			}
			return result;
		}
		#endregion
		#region -------------  Private data    ------------------
		private static SqlDatabaseConnectionProvider s_Default = new();
		private string m_PreviousInitialCatalog = string.Empty;
		private string m_PreviousDatabasePath = string.Empty;

		private const int s_MinUserNameLength = 4;
		private const int s_MinPasswordLength = 8;
		private const int s_MaxUserNameLength = 30;
		private const int s_MaxPasswordLength = 30;
		#endregion
	}
