/*
 * Finds production, service and laboratory order numbers in the Oracle orders database by order
 * number, serial number or device name, and keeps the results in instance state: OrderNumber and
 * PartName for single answers, and a DataTable of order number, contracted and delivered quantity
 * for lists. Each public lookup builds its SQL and hands it to one of three private query helpers,
 * which open and dispose a connection per call. Caught failures are not thrown; the helpers raise
 * ExternalConnectionExceptionEvent with the exception as sender and return empty or false.
 */
using Oracle.ManagedDataAccess.Client;
using System.Data;

namespace Telbetor.SF.Utilities
{
	public class OrdersParameters
	{
		/// <summary>
		/// Filled in place by RunOrderNumbersAndValuesQuery; OrderNumbers returns this same
		/// instance, so anyone holding it sees every refill and clear.
		/// </summary>
		private DataTable m_OrderNumbers;

		public event EventHandler? ExternalConnectionExceptionEvent;

		public OrdersParameters()
		{
			OrderNumber = string.Empty;
			m_OrderNumbers = new DataTable();
			// Column order matters: rows are added positionally as string, int, int.
			m_OrderNumbers.Columns.Add(new DataColumn("OrderNumber", typeof(string)));
			m_OrderNumbers.Columns.Add(new DataColumn("QuantityContracted", typeof(int)));
			m_OrderNumbers.Columns.Add(new DataColumn("QuantityDelivered", typeof(int)));
		}

		public string OrderNumber { get; private set; }
		public string PartName { get; private set; }
		public string LanguageVersion { get; private set; }
		public DataTable OrderNumbers { get { return m_OrderNumbers; } }

		/// <summary>
		/// Matches with LIKE, so the caller may put % or _ wildcards in orderNumber; only orders
		/// with STATUS_ZLECENIA 'O' and at most one row are considered.
		/// </summary>
		public void OrderNumbersByNumber(string orderNumber)
		{
			string CommandText = "select zp.numer_zlecenia Zlecenie, i.nazwa_czesci Nazwa_czesci from zlecenia_produkcyjne zp, indeksy i" +
								" where rownum <= 1 and zp.indeks_czesci = i.indeks_czesci and zp.STATUS_ZLECENIA = 'O' and upper(zp.numer_zlecenia) like upper(:orderNumber) order by zp.termin";
			string? orderNumberResult;
			string? partName;
			// OrderNumber and PartName change only when a row was read; with no row or a caught
			// failure both keep their previous values.
			if (RunOrderNumbersQuery(CommandText, out orderNumberResult, out partName, new OracleParameter("orderNumber", orderNumber)))
			{
				OrderNumber = orderNumberResult;
				PartName = partName;
			}
		}
		public string LanguageVersionByOrderNumber(string orderNumber)
        {
			string commandText =
					"select    i.nazwa_czesci from " +
					"    pozycje_dokumentow pd," +
					"    zlecenia_produkcyjne zp," +
					"    indeksy i where" +
					"    pd.Numer_zlecenia = zp.numer_zlecenia" +
					"    and i.indeks_czesci = pd.indeks_czesci" +
					"    and zp.numer_zlecenia is not null" +
					"    and i.id_grupy like 'PEBJ'" +
					"    and upper(zp.numer_zlecenia) = upper(:orderNumber)";
			// Several rows leave the last row's name; no row or a failure gives an empty string,
			// which falls through to en-GB.
			var version = RunOrderNumbersQuery(commandText, new OracleParameter("orderNumber", orderNumber));
			// ToLower uses the current culture; any part name containing this text selects zh-CN.
			if (version.ToLower().Contains("chińsk"))
            {
				return "zh-CN";
            }
			else
            {
				return "en-GB";
            }
		}

		public void OrderNumbersBySerialNumber(string serialNumber)
		{
			// LISTAGG joins order numbers from RW document lines and from complaints whose status
			// does not start with ZAKO, newest first; complaints are dated by DATA_MODYFIKACJI,
			// else DATA_WPROWADZENIA.
			string commandText = "select listagg(numer_zlecenia, ', ' ) within group (order by DATA_REALIZACJI DESC) from (" +
							"select pd.numer_zlecenia, d.DATA_REALIZACJI " +
							"from dokumenty d, pozycje_dokumentow pd, pozycje_dokumentow_serie pds, zlecenia_produkcyjne zp where" +
							"    d.id_dok = pd.id_dok " +
							"and pd.ID_DOK = pds.id_dok " +
							"and pd.POZYCJA_DOKUMENTU = pds.POZYCJA_DOKUMENTU " +
							"and d.RODZAJ_DOKUMENTU = 'RW' " +
							"and d.STATUS in ('RE','KS') " +
							"and pd.NUMER_ZLECENIA is not null " +
							"and upper(pds.seria) = upper(:serialNumber) " +
							"and pd.numer_zlecenia = zp.numer_zlecenia " +
							"and zp.id_firmy = '1'" +
							"and zp.STATUS_ZLECENIA = 'O' " +
							"UNION ALL " +
							"SELECT R.ZLP_NUMER_ZLECENIA numer_zlecenia, nvl(R.DATA_MODYFIKACJI, r.DATA_WPROWADZENIA) DATA_REALIZACJI FROM reklamacje r WHERE upper(R.SERIA) = upper(:serialNumber) and upper(R.SR_KOD_STATUSU) not like 'ZAKO%' )";
			// Splitting "A1, B2" gives "A1" and " B2", so OrderNumber becomes the newest order
			// "A1"; an empty result splits to one empty string and OrderNumber becomes empty.
			var orderNumbers = RunOrderNumbersQuery(commandText, new OracleParameter("serialNumber", serialNumber)).Split(',');
			OrderNumber = orderNumbers[0];
		}
		public void ServiceOrderNumbersBySerialNumber(string serialNumber)
		{
			string commandText = "select zp.numer_zlecenia from zlecenia_produkcyjne zp, reklamacje r where" +
							" zp.ID_FIRMY = '1' and zp.NUMER_ZLECENIA = r.ZLP_NUMER_ZLECENIA and upper(r.SERIA) = upper(:serialNumber) and upper(r.SR_KOD_STATUSU) not like upper('Zako%')";
			// With several matching open complaints the helper keeps the last row read, and this
			// query sets no order.
			OrderNumber = RunOrderNumbersQuery(commandText, new OracleParameter("serialNumber", serialNumber));
		}
		public void ServiceOrderNumbersByDeviceName(string deviceName)
		{
			// 'WM__' before the device name matches WM plus any two characters, so "X1" matches
			// index "WMABX1"; the index is upper-cased but deviceName is not, so lower-case
			// letters in it cannot match. Only orders still short of delivery are returned,
			// earliest due date first.
			string commandText = "select x.numer_zlecenia, x.ilosc_zlecona, x.Ilosc_przyjeta from (select zp.numer_zlecenia, i.indeks, zp.ilosc_zlecona, telbetor_ilosc_przyjeta_pw(zp.numer_zlecenia,zp.indeks_czesci,'REKSDR',sysdate) Ilosc_przyjeta, zp.TERMIN, zp.DATA_WPROWADZENIA " +
								" from zlecenia_produkcyjne zp, indeksy i " +
								" where zp.ID_FIRMY = '1' and zp.INDEKS_CZESCI = i.indeks_czesci and zp.STATUS_ZLECENIA = 'O' and upper(i.indeks) like 'WM__'||:deviceName and zp.TYP_ZLECENIA = 'ZR') x " +
								" where x.ilosc_zlecona > x.ilosc_przyjeta order by x.TERMIN, x.DATA_WPROWADZENIA";
			if (!RunOrderNumbersAndValuesQuery(commandText, new OracleParameter("deviceName", deviceName)))
			{
				// Leaves OrderNumbers empty when no row was read or the query failed.
				m_OrderNumbers.Rows.Clear();
			}
		}

		public void LaboratoryOrderNumberBySerialNumber(string serialNumber)
		{
			string commandText = "select r.zlp_numer_zlecenia from reklamacje r" +
								" where UPPER(r.Seria) = UPPER(:serialNumber) and upper(r.SR_KOD_STATUSU) not like 'ZAKO%'  order by r.data_wprowadzenia desc";
			// Rows come newest first and the helper keeps the last one read, so several open
			// complaints yield the earliest entered.
			OrderNumber = RunOrderNumbersQuery(commandText, new OracleParameter("serialNumber", serialNumber));
		}

		public void LaboratoryOrderNumberByOrder(string orderNumber)
		{
			// Wrapping in % makes this a substring match, e.g. "123" becomes "%123%"; the column
			// is upper-cased but the input is not, so letters must be passed upper-case to match.
			if (!orderNumber.StartsWith("%"))
			{
				orderNumber = "%" + orderNumber;
			}
			if (!orderNumber.EndsWith("%"))
			{
				orderNumber = orderNumber + "%";
			}
			string commandText = "select r.zlp_numer_zlecenia from reklamacje r" +
							" where UPPER(r.zlp_numer_zlecenia) LIKE (:orderNumber) and upper(r.SR_KOD_STATUSU) not like 'ZAKO%'  order by r.data_wprowadzenia desc";
			OrderNumber = RunOrderNumbersQuery(commandText, new OracleParameter("orderNumber", orderNumber));
		}

		public bool CheckOracleConnection()
		{
			return RunOracleConnection();
		}

		/// <summary>
		/// Returns true only if the connection is found open in finally; every exception from Open
		/// is swallowed and gives false.
		/// </summary>
		private bool RunOracleConnection()
		{
			OracleConnection? myConnection = null;
			bool success = false;
			try
			{
				myConnection = new OracleConnection
				{
					ConnectionString = Telbetor.SF.Properties.Settings.Default.OrdersDatabaseConnectionString,
				};

				myConnection.Open();
			}
			catch
			{
				success = false;
			}
			finally
			{
				if (myConnection!.State == System.Data.ConnectionState.Open)
				{
					myConnection.Close();
					success = true;
				}

				myConnection.Dispose();
			}

			return success;
		}

		/// <summary>
		/// Returns column 0 of the last row read, with NULL as an empty string; no rows also give
		/// an empty string. On one of the four caught types it raises the event and returns empty;
		/// other exceptions propagate after finally.
		/// </summary>
		private string RunOrderNumbersQuery(string commandText, params OracleParameter[] parameters)
		{
			OracleDataReader? oracle_data_reader = null;
			OracleConnection? myConnection = null;
			string orderNumbers = string.Empty;

			try
			{
				myConnection = new OracleConnection
                {
					ConnectionString = Telbetor.SF.Properties.Settings.Default.OrdersDatabaseConnectionString,
				};

				myConnection.Open();

				var myCommand = new OracleCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandText = commandText;
				myCommand.CommandType = CommandType.Text;
				myCommand.BindByName = true;
				// BindByName matches these parameters to the :names in the SQL, so one parameter
				// covers a name used more than once, as :serialNumber is in the serial-number
				// union.
				myCommand.Parameters.AddRange(parameters);
				oracle_data_reader = myCommand.ExecuteReader();

				while (oracle_data_reader.Read())
				{
					if (!oracle_data_reader.IsDBNull(0))
					{
						orderNumbers = oracle_data_reader.GetString(0);
					}
					else
					{
						orderNumbers = string.Empty;
					}
				}

			}
			catch (InvalidOperationException ioe)
			{
				orderNumbers = string.Empty;
				ExternalConnectionExceptionEvent?.Invoke(ioe, new EventArgs());
			}
			catch (OracleException Oex)
			{
				orderNumbers = string.Empty;
				ExternalConnectionExceptionEvent?.Invoke(Oex, new EventArgs());
			}
			catch (ArgumentException ae)
			{
				orderNumbers = string.Empty;
				ExternalConnectionExceptionEvent?.Invoke(ae, new EventArgs());
			}
			catch (InvalidCastException ice)
			{
				orderNumbers = string.Empty;
				ExternalConnectionExceptionEvent?.Invoke(ice, new EventArgs());
			}
			finally
			{
				if (oracle_data_reader is not null)
				{
					oracle_data_reader.Close();
				}

				if (myConnection!.State == System.Data.ConnectionState.Open)
				{
					myConnection.Close();
				}

				myConnection.Dispose();
			}
			return orderNumbers;
		}

		/// <summary>
		/// True when at least one row was read; the outs then hold the last row's two string
		/// columns. Both outs start empty, so a false result leaves them empty.
		/// </summary>
		private bool RunOrderNumbersQuery(string commandText, out string orderNumber, out string partName, params OracleParameter[] parameters)
		{
			OracleDataReader? oracle_data_reader = null;
			OracleConnection? myConnection = null;
			orderNumber = string.Empty;
			partName = string.Empty;
			bool success = false;

			try
			{
				myConnection = new OracleConnection
				{
					ConnectionString = Telbetor.SF.Properties.Settings.Default.OrdersDatabaseConnectionString,
				};

				myConnection.Open();

				var myCommand = new OracleCommand
				{
					Connection = myConnection,
					CommandText = commandText,
					CommandType = CommandType.Text,
					BindByName = true
				};
				myCommand.Parameters.AddRange(parameters);
				oracle_data_reader = myCommand.ExecuteReader();

				while (oracle_data_reader.Read())
				{
					orderNumber = oracle_data_reader.GetString(0);
					partName = oracle_data_reader.GetString(1);
					success = true;
				}
			}
			catch (InvalidOperationException ioe)
			{
				orderNumber = string.Empty;
				partName = string.Empty;
				success = false;
				ExternalConnectionExceptionEvent?.Invoke(ioe, new EventArgs());
			}
			catch (OracleException Oex)
			{
				orderNumber = string.Empty;
				partName = string.Empty;
				success = false;
				ExternalConnectionExceptionEvent?.Invoke(Oex, new EventArgs());
			}
			catch (ArgumentException ae)
			{
				orderNumber = string.Empty;
				partName = string.Empty;
				success = false;
				ExternalConnectionExceptionEvent?.Invoke(ae, new EventArgs());
			}
			catch (InvalidCastException ice)
			{
				orderNumber = string.Empty;
				partName = string.Empty;
				success = false;
				ExternalConnectionExceptionEvent?.Invoke(ice, new EventArgs());
			}
			finally
			{
				if (oracle_data_reader is not null)
				{
					oracle_data_reader.Close();
				}

				if (myConnection!.State == System.Data.ConnectionState.Open)
				{
					myConnection.Close();
				}

				myConnection.Dispose();
			}

			return success;
		}

		private bool RunOrderNumbersAndValuesQuery(string commandText, params OracleParameter[] parameters)
		{
			OracleDataReader? oracle_data_reader = null;
			OracleConnection? myConnection = null;
			bool success = false;
			// Clearing before the query keeps earlier results from mixing with new ones; true is
			// returned once at least one row has been added.
			m_OrderNumbers.Rows.Clear();
			try
			{
				myConnection = new OracleConnection
				{
					ConnectionString = Telbetor.SF.Properties.Settings.Default.OrdersDatabaseConnectionString,
				};

				myConnection.Open();

				var myCommand = new OracleCommand
				{
					Connection = myConnection,
					CommandText = commandText,
					CommandType = CommandType.Text,
					BindByName = true
				};
				myCommand.Parameters.AddRange(parameters);
				oracle_data_reader = myCommand.ExecuteReader();
				while (oracle_data_reader.Read())
				{
					m_OrderNumbers.Rows.Add(new object[] { oracle_data_reader.GetString(0), oracle_data_reader.GetInt32(1), oracle_data_reader.GetInt32(2) });
					success = true;
				}
			}
			catch (InvalidOperationException ioe)
			{
				// Removes rows added before the failure, so the table is not left partly filled
				// after a caught exception.
				m_OrderNumbers.Rows.Clear();
				success = false;
				ExternalConnectionExceptionEvent?.Invoke(ioe, new EventArgs());
			}
			catch (OracleException Oex)
			{
				m_OrderNumbers.Rows.Clear();
				success = false;
				ExternalConnectionExceptionEvent?.Invoke(Oex, new EventArgs());
			}
			catch (ArgumentException ae)
			{
				m_OrderNumbers.Rows.Clear();
				success = false;
				ExternalConnectionExceptionEvent?.Invoke(ae, new EventArgs());
			}
			catch (InvalidCastException ice)
			{
				m_OrderNumbers.Rows.Clear();
				success = false;
				ExternalConnectionExceptionEvent?.Invoke(ice, new EventArgs());
			}
			finally
			{
				if (oracle_data_reader is not null)
				{
					oracle_data_reader.Close();
				}

				if (myConnection!.State == System.Data.ConnectionState.Open)
				{
					myConnection.Close();
				}

				myConnection.Dispose();
			}
			return success;
		}
	}
}
