/*
 * Writes a laboratory certificate row to the Oracle orders database and computes the next free
 * certificate number. Each method opens and disposes its own connection. The value
 * GetLatestLaboratoryCertifcateNumber returns is derived from the part before the slash that
 * WriteCertificateNumber stores. Failures of the caught exception types are not thrown but
 * reported through ExternalConnectionExceptionEvent and show up as false or -1.
 */
using Oracle.ManagedDataAccess.Client;

namespace Telbetor.SF.Utilities
{
	public class LaboratoryCertificateNumber
	{
		/// <summary>
		/// Raised from the catch blocks with the exception object as sender and empty EventArgs;
		/// exception types that are not caught propagate instead.
		/// </summary>
		public event EventHandler? ExternalConnectionExceptionEvent;

		public LaboratoryCertificateNumber()
		{ }

		public bool WriteCertificateNumber(string serialNumber, string deviceName, long certificateNumber, int userId)
		{
			OracleDataReader? oracle_data_reader = null;
			OracleConnection? Connection = null;
			bool success = false;
			try
			{
				Connection = new OracleConnection
				{
					ConnectionString = Telbetor.SF.Properties.Settings.Default.OrdersDatabaseConnectionString,
				};

				Connection.Open();

				// id_status, id_przeznaczenie, akredytacja and ekspres get the fixed values 1, 1,
				// 1 and 0; id_typ, cena and czas_wzorcowania come from subqueries keyed by the
				// device name, and laborant from osoby by userId.
				var CommandInsertReport = new OracleCommand("INSERT INTO telbetor_lp_raport_raport (id_typ,nr_seryjny,id_status,id_przeznaczenie,akredytacja,ekspres,uwagi,cena,czas_wzorcowania,nr_swiadectwa,laborant)" +
					"    VALUES   ((SELECT id FROM telbetor_lp_raport_typ where nazwa = :deviceName) , " +
					"   :serialNumber, " +
					"   1,  " +
					"   1,  " +
					"   1,  " +
					"   0,  " +
					"   'Świadectwo wygenerowane przez TelbetorSession', (SELECT cena_a FROM telbetor_lp_raport_cennik WHERE id_urzadzenia = (SELECT id FROM telbetor_lp_raport_typ where nazwa = :deviceName)), (SELECT czas_wzorcowania_a FROM telbetor_lp_raport_cennik WHERE id_urzadzenia = (SELECT id FROM telbetor_lp_raport_typ where nazwa = :deviceName)), " +
					"   :certificateNumber,(select uzytkownik_oracle from osoby where nr_ewidencyjny = :userId))", Connection);
				// Needed because :deviceName occurs three times in the statement; bound by name,
				// one parameter fills every occurrence.
				CommandInsertReport.BindByName = true;
				CommandInsertReport.Parameters.Add("deviceName", deviceName);
				CommandInsertReport.Parameters.Add("serialNumber", serialNumber);
				// Stored as number, slash, then the year minus 2000 unpadded, e.g. 125 with a year
				// part of 7 becomes "125/7".
				CommandInsertReport.Parameters.Add("certificateNumber", certificateNumber + "/" + (DateTime.Now.Year - 2000).ToString());
				CommandInsertReport.Parameters.Add("userId", userId);
				// True only when exactly one row was inserted.
				success = CommandInsertReport.ExecuteNonQuery() == 1;
			}
			catch (InvalidOperationException ioe)
			{
				certificateNumber = -1;
				// With no subscriber the event is null and nothing is raised.
				// The exception object is passed as sender.
				ExternalConnectionExceptionEvent?.Invoke(ioe, new EventArgs());
			}
			catch (OracleException Oex)
			{
				certificateNumber = -1;
				ExternalConnectionExceptionEvent?.Invoke(Oex, new EventArgs());
			}
			catch (ArgumentException ae)
			{
				certificateNumber = -1;
				ExternalConnectionExceptionEvent?.Invoke(ae, new EventArgs());
			}
			catch (InvalidCastException ice)
			{
				certificateNumber = -1;
				ExternalConnectionExceptionEvent?.Invoke(ice, new EventArgs());
			}
			finally
			{
				if (oracle_data_reader is not null)
				{
					oracle_data_reader.Close();
				}

				if (Connection!.State == System.Data.ConnectionState.Open)
				{
					Connection.Close();
				}

				Connection.Dispose();
			}
			return success;
		}

		public int GetLatestLaboratoryCertifcateNumber()
		{
			OracleDataReader? oracle_data_reader = null;
			OracleConnection? Connection = null;
			int laboratoryCertificateNumber = 0;
			try
			{
				Connection = new OracleConnection
				{
					ConnectionString = Telbetor.SF.Properties.Settings.Default.OrdersDatabaseConnectionString,
				};

				Connection.Open();

				// Takes each nr_swiadectwa except '---', cuts the text before the first slash,
				// converts it to a number and adds one to the maximum: '125/24' and '130/25' give
				// 131. A value without a slash has INSTR 0, so SUBSTR gets length -1 and returns
				// NULL, which MAX ignores.
				var CommandSelectCertificateNumber = new OracleCommand("select " +
					"   max(to_number(a.swiadectwo)) + 1 FROM " +
					"   (select " +
					"    substr(nr_swiadectwa, 0, INSTR(nr_swiadectwa, '/') - 1) swiadectwo " +
					"   from" +
					"       TELBETOR_LP_RAPORT_RAPORT WHERE " +
					"    nr_swiadectwa != '---') a ", Connection);
				oracle_data_reader = CommandSelectCertificateNumber.ExecuteReader();

				// The aggregate yields a single row, so the loop reads one value.
				while (oracle_data_reader.Read())
				{
					laboratoryCertificateNumber = oracle_data_reader.GetInt32(0);
				}
			}
			catch (InvalidOperationException ioe)
			{
				// -1 is the failure result; the exception itself reaches only the event's
				// subscribers.
				laboratoryCertificateNumber = -1;
				ExternalConnectionExceptionEvent?.Invoke(ioe, new EventArgs());
			}
			catch (OracleException Oex)
			{
				laboratoryCertificateNumber = -1;
				ExternalConnectionExceptionEvent?.Invoke(Oex, new EventArgs());
			}
			catch (ArgumentException ae)
			{
				laboratoryCertificateNumber = -1;
				ExternalConnectionExceptionEvent?.Invoke(ae, new EventArgs());
			}
			catch (InvalidCastException ice)
			{
				laboratoryCertificateNumber = -1;
				ExternalConnectionExceptionEvent?.Invoke(ice, new EventArgs());
			}
			finally
			{
				if (oracle_data_reader is not null)
				{
					oracle_data_reader.Close();
				}

				if (Connection!.State == System.Data.ConnectionState.Open)
				{
					Connection.Close();
				}

				Connection.Dispose();
			}
			return laboratoryCertificateNumber;
		}
	}
}
