using System;
using System.Data;
using System.Globalization;
using Oracle.ManagedDataAccess.Client;

namespace Telbetor.SF.Utilities
{
	/// <summary>
	/// Wraps the Oracle quality database: records errors against a production order, reads back
	/// error details for a serial number and probes connectivity. Every public call opens and
	/// closes its own connection.
	/// </summary>
	public class QualityPlatform
	{

		#region Globals

		private readonly string m_ConnectionString = "user id=sonelsession;password=<password>;data source=(DESCRIPTION=(ADDRESS=(PROTOCOL=tcp)(HOST=203.0.113.15)(PORT=1521))(CONNECT_DATA=(SERVICE_NAME=bpsc)))";

		#endregion

		#region Construnction

		/// <summary>
		/// Konstruktor
		/// </summary>
		public QualityPlatform()
		{
		}

		#endregion

		#region Functions

		/// <summary>
		/// Dodaje błąd do quality platform
		/// </summary>
		/// <param name="orderNumber"></param>
		/// <param name="serialNumber"></param>
		/// <param name="sessionId"></param>
		/// <param name="userId"></param>
		/// <param name="comments"></param>
		/// <param name="operationIndex"></param>
		/// <returns></returns>
		public bool InsertError(string orderNumber, string serialNumber, string sessionId, string userId, string comments, uint operationIndex)
		{
			// Stays false on every failure path, because each caught exception maps to false
			// rather than propagating.
			bool result = false;
			OracleConnection conn = null;
			OracleCommand cmd = null;
			OracleDataReader rdr = null;
			string quantity = string.Empty;
			string serialStart = string.Empty;
			string serialStop = string.Empty;
			string prefix = string.Empty;
			string orderId = string.Empty;
			string subassemblyIndex = string.Empty;

			try
			{
				conn = new OracleConnection();

				//define the connection string
				conn.ConnectionString = m_ConnectionString;

				//open the connection
				conn.Open();

				//create the command object
				cmd = new OracleCommand();

				//set the connection
				cmd.Connection = conn;
				
				//specify the command type as text
				cmd.CommandType = System.Data.CommandType.Text;

				// sprawdzić czy zlecenie już istnieje
				cmd.CommandText = GetQueryOrderExist(cmd, orderNumber);

				// This reader stays open when the order exists, and the final read below consumes
				// it, so it must not be closed here.
				rdr = cmd.ExecuteReader();

				result = rdr.HasRows;

				if (!result)
				{
					// jeżeli nie ma zlecenia, to je założyć				
					//zdobyć seria start seria stop od ilu do ilu na jakiej zapzetowej karcie chodzi to zlecenie
					rdr.Close();

					// The series query reuses the same command, so GetQuerySeries must clear the
					// order-number parameters before new ones are bound.
					cmd.CommandText = GetQuerySeries(cmd, orderNumber);

					rdr = cmd.ExecuteReader();

					// An aggregate query with no GROUP BY returns one row even when nothing
					// matches, so HasRows is normally true and the empty case shows as null
					// MIN/MAX.
					result = rdr.HasRows;

					while (rdr.Read())
					{
						if (!rdr.IsDBNull(0))
						{
							serialStart = rdr.GetString(0);
						}
						if (!rdr.IsDBNull(1))
						{
							serialStop = rdr.GetString(1);
						}
						// COUNT never returns null, so no null check is needed; with no matching
						// series it is 0, e.g. quantity "0" with both ends taken from the serial
						// number.
						quantity = rdr.GetInt32(2).ToString(CultureInfo.InvariantCulture);
					}
					rdr.Close();

					if (result)
					{
						// Both ends null means no issued series was found, so the range collapses
						// to the unit's own serial number.
						if ((serialStart.Length == 0) && (serialStop.Length == 0))
						{
							// Kontrola wykonywana z ominięciem pol wyszukiwarki
							// User nie uzupełnił pola Od i Do.
							// Wtedy wszystkie wyszukiwania SQL nie zwrócą no rows, zatem obowiązuje:
							// w sonar_kontrole pole seria_start i seria_stop zostaje wypełnione numerem seryjnym jednostki lub detalu
							serialStart = serialStop = serialNumber;
						}
						if ((!string.IsNullOrEmpty(serialStart)) && (!string.IsNullOrEmpty(serialStop)))
						{
							// The first two characters are the series symbol and the rest is the
							// number, e.g. "AB12345" becomes prefix "AB" and start "12345". A
							// serial shorter than 2 characters throws ArgumentOutOfRangeException
							// and yields false.
							prefix = serialStart.Substring(0, 2);
							serialStart = serialStart.Substring(2);
							// The stop value is assumed to carry the same two-character prefix as
							// the start value; only the start prefix is stored.
							serialStop = serialStop.Substring(2);
							//zdobyc dane żeby założyć zlecenie
							cmd.CommandText = GetQueryInsertOrder(cmd, orderNumber, prefix, serialStart, serialStop, quantity);

							result = cmd.ExecuteNonQuery() > 0;
						}
						else
						{
							result = false;
						}
					}

					// The order row is re-read so the id generated by the insert can be picked up;
					// the insert itself returns no id.
					if (result)
					{
						// ponownie zdobyć zlecenie żeby zdobyć orderId
						cmd.CommandText = GetQueryOrderExist(cmd, orderNumber);

						rdr = cmd.ExecuteReader();

						result = rdr.HasRows;
					}
				}

				if (result)
				{
					// If several order rows match, the last id read wins.
					while (rdr.Read())
					{
						// rdr.GetInt32(0) wynik sprawdzony
						orderId = rdr.GetInt32(0).ToString(CultureInfo.InvariantCulture) ?? string.Empty;
					}
					rdr.Close();

					//zdobyć indeks podzespołu
					if (!string.IsNullOrEmpty(orderId))
					{
						cmd.CommandText = GetQuerySubassemblyIndex(cmd, orderNumber);

						rdr = cmd.ExecuteReader();

						while (rdr.Read())
						{
							// The last row wins, and GetString throws InvalidCastException on a
							// null value, which ends in false.
							subassemblyIndex = rdr.GetString(0) ?? string.Empty;
						}
						rdr.Close();

						if (!string.IsNullOrEmpty(subassemblyIndex))
						{
							//założyć błąd
							if (result)
							{
								// The error row is always recorded for the single unit, with start
								// equal to stop, independent of the order's series range.
								prefix = serialNumber.Substring(0, 2);
								serialStart = serialStop = serialNumber.Substring(2);

								cmd.CommandText = GetQueryInsertError(cmd, orderId, prefix, serialStart, serialStop, comments, subassemblyIndex, sessionId, userId, operationIndex);

								result = cmd.ExecuteNonQuery() > 0;
							}
						}
						else
						{
							result = false;
						}
					}
					else
					{
						result = false;
					}
				}
			}
			catch (ArgumentOutOfRangeException)
			{
				result = false;
			}
			catch (ArgumentNullException)
			{
				result = false;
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
			catch (FormatException)
			{
				result = false;
			}
			catch (OverflowException)
			{
				//wyjątek nie mieści sie w zakresie inty, takie liczby jak: 3269999999
				result = false;
			}
			finally
			{
				// zamykam obiekt reader
				rdr?.Close();
				//zamykamy połączenie do bazy danych
				if (conn.State == ConnectionState.Open)
				{
					conn.Close();
				}
				//zwolnienie zasobów
				conn.Dispose();
			}

			return result;
		}

		/// <summary>
		/// Zdobycie dodatkowych informacji o numerze seryjnym ze ze strony quality platform
		/// </summary>
		/// <param name="serialNumber"></param>
		/// <param name="startDate"></param>
		/// <param name="errorCode"></param>
		/// <param name="partIndex"></param>
		/// <param name="additionalInfromation"></param>
		public void GetInfromation(string serialNumber, DateTime startDate, out string errorCode, out string partIndex,
			out string additionalInfromation)
		{
			// Outputs default to empty strings, so a connection or query failure is
			// indistinguishable from a serial number with no recorded errors.
			OracleConnection conn = null;
			OracleDataReader rdr = null;
			errorCode = string.Empty;
			partIndex = string.Empty;
			additionalInfromation = string.Empty;

			try
			{
				conn = new OracleConnection
				{
					//define the connection string
					ConnectionString = m_ConnectionString
				};

				//open the connection
				conn.Open();

				//create the command object
				var cmd = new OracleCommand
				{
					//set the connection
					Connection = conn,
					//specify the command type as text
					CommandType = CommandType.Text
				};

				//define an SQL query
				cmd.CommandText = GetInfoFromQualityplatform(cmd, serialNumber, startDate);

				//execute the SQL statement and return the requested result set
				rdr = cmd.ExecuteReader();

				// With several matching rows, each column keeps the last non-null value read, so
				// values from different rows can mix.
				while (rdr.Read())
				{
					if (!rdr.IsDBNull(0))
					{
						errorCode = rdr.GetString(0);
					}
					if (!rdr.IsDBNull(1))
					{
						partIndex = rdr.GetString(1);
					}
					if (!rdr.IsDBNull(2))
					{
						additionalInfromation = rdr.GetString(2);
					}
				}
			}
			catch
			{
			}
			finally
			{
				// zamykam obiekt reader
				rdr?.Close();
				//zamykamy połączenie do bazy danych
				if (conn.State == ConnectionState.Open)
				{
					conn.Close();
				}
				//zwolnienie zasobów
				conn.Dispose();
			}
		}

		/// <summary>
		/// Sprawdza czy można się połączyć
		/// </summary>
		/// <returns></returns>
		public bool CheckOracleConnection()
		{
			// True only if a connection could be opened and closed again.
			return RunOracleConnection();
		}

		#endregion

		#region Private Functions

		/// <summary>
		/// Przygotowuje polecenie do przyjęcia nowych parametrów
		/// </summary>
		/// <param name="cmd"></param>
		private static void PrepareParameters(OracleCommand cmd)
		{
			// Binding by name lets each builder add parameters in any order relative to their
			// placeholders in the SQL text.
			cmd.BindByName = true;
			// Required because one command object is reused across queries; stale parameters would
			// otherwise remain bound.
			cmd.Parameters.Clear();
		}

		/// <summary>
		/// Dodaje parametr tekstowy do polecenia
		/// </summary>
		/// <param name="cmd"></param>
		/// <param name="name"></param>
		/// <param name="value"></param>
		private static void AddParameter(OracleCommand cmd, string name, string value)
		{
			// A null argument is sent as DBNull so that Oracle receives NULL instead of the
			// parameter being omitted.
			cmd.Parameters.Add(new OracleParameter(name, OracleDbType.Varchar2) { Value = (object)value ?? DBNull.Value });
		}

		/// <summary>
		/// Sprawdza czy zlecenie już istnieje
		/// </summary>
		/// <param name="cmd"></param>
		/// <param name="orderNumber"></param>
		/// <returns></returns>
		private string GetQueryOrderExist(OracleCommand cmd, string orderNumber)
		{
			PrepareParameters(cmd);
			AddParameter(cmd, "orderNumber", orderNumber);
			// Only non-deleted production-order records with error location 5 count as an existing
			// order; GetQueryInsertOrder writes location 5 so that this query finds it again.
			return "SELECT SK.id FROM TELBETOR_KONTROLE SK WHERE SK.NUMER_ZLECENIA = :orderNumber AND SK.TYP_DOKUMENTU = 'Zlecenie produkcyjne' AND SK.MIEJSCE_POWSTANIA_BLEDU = 5 AND sk.usuniete = 'N'";
		}

		/// <summary>
		/// Zdobyć seria start seria stop
		/// </summary>
		/// <param name="cmd"></param>
		/// <param name="orderNumber"></param>
		/// <returns></returns>
		private string GetQuerySeries(OracleCommand cmd, string orderNumber)
		{
			PrepareParameters(cmd);
			AddParameter(cmd, "orderNumber", orderNumber);
			return "SELECT MIN(PDS.SERIA) Min_seria, MAX(pds.SERIA) max_seria, count(pds.SERIA) ilosc_serii " +
					"FROM MRP_MARSZRUTY_ZLECEN mmz, MRP_STRUKTURY_ZLECEN msz, POZYCJE_DOKUMENTOW pd, POZYCJE_DOKUMENTOW_SERIE pds, DOKUMENTY d " +
					"WHERE mmz.NUMER_ZLECENIA = :orderNumber " +
					"AND mmz.ID = MSZ.ID_OPERACJI_ALTERNATYWNEJ " +
					"AND msz.ID_WERSJI_SKLADOWEJ IS NOT NULL " +
					"AND d.ID_DOK = pd.ID_DOK " +
					"AND pd.ID_DOK = pds.ID_DOK " +
					"AND PD.POZYCJA_DOKUMENTU = PDS.POZYCJA_DOKUMENTU " +
					"AND d.RODZAJ_DOKUMENTU = 'RW' " +
					"AND d.status in ('RE','KS') " +
					"AND PD.NUMER_POZYCJI_PRZYDZIALU = msz.id";
		}

		/// <summary>
		/// Stworzyć zlecenie
		/// </summary>
		/// <param name="cmd"></param>
		/// <param name="orderNumber"></param>
		/// <param name="prefix"></param>
		/// <param name="serialStart"></param>
		/// <param name="serialStop"></param>
		/// <param name="quantity"></param>
		/// <returns></returns>
		private string GetQueryInsertOrder(OracleCommand cmd, string orderNumber, string prefix, string serialStart, string serialStop, string quantity)
		{
			PrepareParameters(cmd);
			AddParameter(cmd, "orderNumber", orderNumber);
			AddParameter(cmd, "prefix", prefix);
			AddParameter(cmd, "serialStart", serialStart);
			AddParameter(cmd, "serialStop", serialStop);
			AddParameter(cmd, "quantity", quantity);
			// The quantity is bound as text and converted with TO_NUMBER on the server.
			return "INSERT INTO TELBETOR_KONTROLE sk ( CZAS_kontroli, NUMER_ZLECENIA, CZAS_UKONCZENIA_OPERACJI, SERIA_SYMBOL, SERIA_START, SERIA_STOP, SERIA_SYSTEM, BADANA_ILOSC, TYP_DOKUMENTU, MIEJSCE_POWSTANIA_BLEDU ) " +
					"VALUES ( sysdate, :orderNumber, sysdate, :prefix, :serialStart, :serialStop, 10, TO_NUMBER(:quantity),  'Zlecenie produkcyjne', 5 )";
		}

		/// <summary>
		/// Wstawia błąd
		/// </summary>
		/// <param name="cmd"></param>
		/// <param name="orderId"></param>
		/// <param name="prefix"></param>
		/// <param name="serialStart"></param>
		/// <param name="serialStop"></param>
		/// <param name="comments"></param>
		/// <param name="subassemblyIndex"></param>
		/// <param name="sessionId"></param>
		/// <param name="userId"></param>
		/// <param name="operationIndex"></param>
		/// <returns></returns>
		private string GetQueryInsertError(OracleCommand cmd, string orderId, string prefix, string serialStart, string serialStop, string comments, string subassemblyIndex, string sessionId, string userId, uint operationIndex)
		{
			PrepareParameters(cmd);
			AddParameter(cmd, "orderId", orderId);
			AddParameter(cmd, "prefix", prefix);
			AddParameter(cmd, "serialStart", serialStart);
			AddParameter(cmd, "serialStop", serialStop);
			AddParameter(cmd, "comments", comments);
			AddParameter(cmd, "subassemblyIndex", subassemblyIndex);
			AddParameter(cmd, "sessionId", sessionId);
			AddParameter(cmd, "userId", userId);
			return "INSERT INTO TELBETOR_KONTROLE_BLEDY ( ID_KONTROLI, KOD_BLEDU, ILOSC, ILOSC_PODZESPOLU, SERIA_SYMBOL, SERIA_START, SERIA_STOP, SERIA_SYSTEM, UWAGI, NUMER_OPERACJI, MIEJSCE_POWSTANIA, INDEKS_PODZESPOLU, " +
					"PRZYCZYNA_POWSTANIA, INDEKS_BLEDNEGO_MATERIALU, SERIA_MATERIALU, DESYGNATOR_MATERIALU, SESSIONID, USERID) " +
					"VALUES (TO_NUMBER(:orderId), 'WN', 1, 1, :prefix, TO_NUMBER(:serialStart), TO_NUMBER(:serialStop),  10, :comments," + (operationIndex > 0 ? operationIndex.ToString() : "NULL") +
					", 17, :subassemblyIndex, null, null, null, null, TO_NUMBER(:sessionId), :userId )";
		}

		/// <summary>
		/// Zdobyć indeks podzespołu
		/// </summary>
		/// <param name="cmd"></param>
		/// <param name="orderNumber"></param>
		/// <returns></returns>
		private string GetQuerySubassemblyIndex(OracleCommand cmd, string orderNumber)
		{
			PrepareParameters(cmd);
			AddParameter(cmd, "orderNumber", orderNumber);
			return "SELECT i.INDEKS " +
					"FROM ZLECENIA_PRODUKCYJNE zp, INDEKSY i " +
					"WHERE zp.INDEKS_CZESCI = i.INDEKS_CZESCI " +
					"AND zp.NUMER_ZLECENIA = :orderNumber";
		}

		/// <summary>
		/// Zdobycie informacji o numerze seryjnym
		/// </summary>
		/// <param name="cmd"></param>
		/// <param name="serialNumber"></param>
		/// <param name="startDate"></param>
		/// <returns></returns>
		private string GetInfoFromQualityplatform(OracleCommand cmd, string serialNumber, DateTime startDate)
		{
			PrepareParameters(cmd);
			// The same two-character split as InsertError; a serial shorter than 2 characters
			// throws, which the caller's catch swallows.
			AddParameter(cmd, "serialSymbol", serialNumber.Substring(0, 2));
			AddParameter(cmd, "serialStart", serialNumber.Substring(2));
			return
				"select" +
				"    kod_bledu," +
				"    indeks_blednego_materialu," +
				"    uwagi " +
				"from" +
				"    TELBETOR_KONTROLE_BLEDY " +
				"where" +
				"    seria_symbol = :serialSymbol " +
				"  and seria_start = :serialStart " +
				"  and wprowadzajacy <> 'SONELSESSION' " +
				"   and data_wprowadzenia >= TO_DATE('" + startDate.ToString("yyyy-MM-dd") + "')";
		}

		/// <summary>
		/// Sprawdza czy można połączyć się z quality platformem
		/// </summary>
		/// <returns></returns>
		private bool RunOracleConnection()
		{
			OracleConnection connection = null;
			bool result = false;

			try
			{
				connection = new OracleConnection();

				//define the connection string
				connection.ConnectionString = m_ConnectionString;

				//open the connection
				connection.Open();
			}
			catch
			{
				// Failure is decided in finally by the connection state, so this assignment only
				// documents the outcome.
				result = false; ;
			}
			finally
			{
				//zamykamy połączenie do bazy danych
				if (connection.State == ConnectionState.Open)
				{
					connection.Close();
					// Reaching an open state is the only path that yields true.
					result = true;
				}
				//zwolnienie zasobów
				connection.Dispose();
			}

			return result;
		}

		#endregion

	}
}
