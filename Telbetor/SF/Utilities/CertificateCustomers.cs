/*
 * Looks up the customer tied to an order in the Oracle orders database and checks whether a given
 * serial number matches the one recorded for that order; it also offers a plain connectivity
 * probe. Both methods open and dispose their own connection from the shared connection string. The
 * lookup reads at most one row and maps its five columns onto a CertificateCustomer.
 */
using System.Globalization;
using Oracle.ManagedDataAccess.Client;

namespace Telbetor.SF.Utilities
{
	public static class CertificateCustomers
	{
		/// <summary>
		/// Read once, when the class is first used, so a settings change after that is not seen
		/// here.
		/// </summary>
		private static readonly string m_ConnectionString = Telbetor.SF.Properties.Settings.Default.OrdersDatabaseConnectionString;

		public static bool CheckOracleConnection()
		{
			return RunOracleConnection();
		}

		public static CertificateCustomer GetCustomerFromOracle(string orderNumber, string serialNumber)
		{
			// Returned as built when the query finds no row, so its fields then keep whatever the
			// CertificateCustomer constructor gives them.
			var ClientData = new CertificateCustomer();

			OracleDataReader? oracle_data_reader = null;
			OracleConnection? connection = null;

			try
			{
				connection = new OracleConnection
				{
					ConnectionString = m_ConnectionString
				};

				connection.Open();

				var command = new OracleCommand
				{
					Connection = connection,
					CommandType = System.Data.CommandType.Text,
					BindByName = true,
					CommandText = "Select k.nazwa_pelna Nazwa, K.ULICA||' '||K.NR_DOMU||case when K.NR_LOKALU is not null then '/'||K.NR_LOKALU else null end Ulica, K.KOD_POCZTOWY, K.MIEJSCOWOSC, R.SERIA from reklamacje r, kontrahenci_firma kf, kontrahenci k where r.kl_id_klienta = kf.id_klienta and kf.numer_kontrahenta = k.numer_kontrahenta and r.zlp_numer_zlecenia = :orderNumber"
				};
				// Only the order number filters the query; the serial number is compared
				// afterwards in code.
				command.Parameters.Add("orderNumber", orderNumber);

				oracle_data_reader = command.ExecuteReader();

				if (oracle_data_reader.Read())
				{
					ClientData.CompanyName = Convert.ToString(oracle_data_reader[0] == DBNull.Value ? string.Empty : oracle_data_reader[0], CultureInfo.CurrentCulture);
					ClientData.Street = Convert.ToString(oracle_data_reader[1] == DBNull.Value ? string.Empty : oracle_data_reader[1], CultureInfo.CurrentCulture);
					ClientData.PostalCode = Convert.ToString(oracle_data_reader[2] == DBNull.Value ? string.Empty : oracle_data_reader[2], CultureInfo.CurrentCulture);
					ClientData.City = Convert.ToString(oracle_data_reader[3] == DBNull.Value ? string.Empty : oracle_data_reader[3], CultureInfo.CurrentCulture);
					// Result is true when the upper-cased serial contains the stored SERIA, e.g.
					// serial "AB123-X" and SERIA "ab123" give true. A NULL SERIA becomes an empty
					// string, which every string contains, so Result is then true.
					ClientData.Result = serialNumber.ToUpper(CultureInfo.CurrentCulture).Contains(Convert.ToString(oracle_data_reader[4] == DBNull.Value ? string.Empty : oracle_data_reader[4], CultureInfo.CurrentCulture).ToUpper(CultureInfo.CurrentCulture));
				}

				oracle_data_reader.Close();
			}
			catch (ArgumentOutOfRangeException)
			{
				// Every catch here rethrows unchanged, so the caller gets the exception after the
				// finally block has closed the reader and connection.
				throw;
			}
			catch (ArgumentNullException)
			{
				throw;
			}
			catch (InvalidOperationException)
			{
				throw;
			}
			catch (OracleException)
			{
				throw;
			}
			catch (ArgumentException)
			{
				throw;
			}
			catch (InvalidCastException)
			{
				throw;
			}
			catch (FormatException)
			{
				throw;
			}
			catch (OverflowException)
			{
				throw;
			}
			finally
			{
				if (oracle_data_reader is not null)
				{
					oracle_data_reader.Close();
				}

				if (connection!.State == System.Data.ConnectionState.Open)
				{
					connection.Close();
				}

				connection.Dispose();
			}

			return ClientData;
		}

		/// <summary>
		/// Reports success only when the connection is found open in the finally block; any
		/// exception from Open is swallowed and gives false.
		/// </summary>
		private static bool RunOracleConnection()
		{
			OracleConnection? connection = null;
			bool success = false;
			try
			{
				connection = new OracleConnection
				{
					ConnectionString = m_ConnectionString
				};

				connection.Open();
			}
			catch
			{
				success = false;
			}
			finally
			{
				if (connection!.State == System.Data.ConnectionState.Open)
				{
					connection.Close();
					success = true;
				}

				connection.Dispose();
			}

			return success;
		}
	}
}
