/*
 * Loads, once, in the constructor, a list of records pairing a serial number and a description
 * with the latest expiry date of their checks, from an Oracle database whose connection string
 * comes from the application settings. One grouped query runs, and each row becomes an immutable
 * UsedDeviceCertificate added to UsedDevices. The reader and the connection are closed in the
 * finally block, whether the load succeeds or fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Oracle.ManagedDataAccess.Client;

namespace Telbetor.SF.Utilities
{
	public class UsedDeviceCertificate
	{
		public UsedDeviceCertificate(string serialNumber, string description, DateTime certificateTime)
		{
			SerialNumber = serialNumber;
			Description = description;
			CertificateDate = certificateTime;
		}

		public string SerialNumber { get; private set; }

		public string Description { get; private set; }

		public DateTime CertificateDate { get; private set; }
	}

	public class UsedDeviceCertificates
	{
		public List<UsedDeviceCertificate> UsedDevices { get; private set; }

		public UsedDeviceCertificates()
		{
			UsedDevices = new List<UsedDeviceCertificate>();

			// The inner select joins telbetor_v_srodki_trwale to four tables, keeping only check
			// kind 'W' with JO_SYMBOL 'LP' or 'LPR'. It sets each expiry to the check date plus
			// OKRES_SPRAWDZENIA months, minus one day: a 12-month period from the 15th gives the
			// 14th a year later. The outer select keeps the latest expiry for each NUMER_FABRYCZNY
			// and OPIS_SRODKA pair.
			const string sqlCommand =
				"select " +
				"    a.NUMER_FABRYCZNY," +
				"    a.OPIS_SRODKA," +
				"    TO_DATE(max(a.data_waznosci)) " +
				"from (" +
				"select " +
				"    st.NUMER_FABRYCZNY," +
				"    st.OPIS_SRODKA," +
				"    spr.DATA_SPRAWDZENIA," +
				"    ADD_MONTHS(spr.DATA_SPRAWDZENIA, sp_ws.OKRES_SPRAWDZENIA) - 1 data_waznosci," +
				"    spr.NR_DOKUMENTU_SPRAWDZENIA," +
				"    sp_rs.ID," +
				"    sp_ws.OKRES_SPRAWDZENIA " +
				"FROM " +
				"    telbetor_v_srodki_trwale st," +
				"    TELBETOR_PR_SRODKI_TRWALE st_pr," +
				"    TELBETOR_PR_SPRAWDZENIA spr," +
				"    TELBETOR_PR_RODZAJE_SPRAWDZEN sp_rs," +
				"    TELBETOR_PR_WYMAGANE_SPRAWDZENIA sp_ws " +
				"WHERE " +
				"    st.NUMER_INWENTARZOWY = st_pr.NUMER_INWENTARZOWY " +
				"    AND spr.NUMER_WEWNETRZNY = st_PR.numer_wewnetrzny " +
				"    AND sp_rs.ID = spr.ID_RODZAJ_SPRAWDZENIA " +
				"    and sp_rs.ID = 'W' " +
				"    and sp_ws.NUMER_WEWNETRZNY = st_pr.NUMER_WEWNETRZNY " +
				"    and sp_ws.ID_SPRAWDZENIA = spr.ID_RODZAJ_SPRAWDZENIA " +
				"    and st_pr.JO_SYMBOL  in ('LP', 'LPR') " + 
				" )a group by " + 
				"    a.Numer_fabryczny, "+ 
				"    a.opis_srodka";

			OracleConnection conn = null;
			OracleDataReader rdr = null;

			try
			{
				conn = new OracleConnection
				{
					ConnectionString = Telbetor.SF.Properties.Settings.Default.QualityPlatformConnectionString
				};

				conn.Open();

				var cmd = new OracleCommand()
				{
					Connection = conn,
					CommandText = sqlCommand,
					CommandType = CommandType.Text
				};

				rdr = cmd.ExecuteReader();

				while (rdr.Read())
				{
					// A row whose columns cannot be read as text, text and date is skipped, and
					// reading goes on with the next row.
					try
					{
						UsedDevices.Add(new UsedDeviceCertificate(rdr.GetString(0), rdr.GetString(1), rdr.GetDateTime(2)));
					}
					catch
					{
					}
				}
			}
			catch (InvalidOperationException e)
			{
				// Any of these exceptions ends the load, leaving UsedDevices with only the rows
				// already read.
				ExternalConnectionExceptionEvent?.Invoke(e, new EventArgs());
			}
			catch (OracleException e)
			{
				ExternalConnectionExceptionEvent?.Invoke(e, new EventArgs());
			}
			catch (ArgumentException e)
			{
				ExternalConnectionExceptionEvent?.Invoke(e, new EventArgs());
			}
			catch (InvalidCastException e)
			{
				ExternalConnectionExceptionEvent?.Invoke(e, new EventArgs());
			}
			finally
			{
				rdr?.Close();
				if (conn.State == ConnectionState.Open)
				{
					conn.Close();
				}
				conn.Dispose();
			}
		}

		private event EventHandler ExternalConnectionExceptionEvent;
	}
}
