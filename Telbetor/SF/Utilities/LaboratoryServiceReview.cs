/*
 * Builds a readable history text for one serial number from the Oracle orders database: for each
 * matching complaint record it takes the newest review note and appends date, status and note
 * text, then a 100-dash separator line. The event is static, so its subscribers receive failures
 * from every call. On a caught failure the returned text is empty.
 */
using Oracle.ManagedDataAccess.Client;

namespace Telbetor.SF.Utilities
{
	public static class LaboratoryServiceReview
	{
		public static event EventHandler? ExternalConnectionExceptionEvent;

		public static string GetLaboratoryServiceReview(string serialNumber)
		{
			OracleDataReader? oracle_data_reader = null;
			OracleConnection? myConnection = null;
			string review = string.Empty;

			try
			{
				myConnection = new OracleConnection
				{
					ConnectionString = Telbetor.SF.Properties.Settings.Default.OrdersDatabaseConnectionString,
				};

				myConnection.Open();

				// The correlated subquery keeps only each complaint's newest note; serial matching
				// is case-insensitive, and rows come newest first.
				var myCommand = new OracleCommand("select     r.nazwa_czesci_uslugi \"Nazwa\" ," +    // Nazwa
						"     NVL(shup.tresc_uwag,' ') \"Uwagi\"," +// uwagi
						"     r.sr_kod_statusu \"Status zlecenia\"," + // Statuszlecenia
						"     shup.data_wprowadzenia \"Data wystawiania\" " +// data wystawienia
						"from " +
						"     telbetor_historia_uwag_przegladu shup," +
						"     reklamacje r " +
						"where" +
						"     SHUP.ID_REKLAMACJI = r.id_reklamacji " +
						"     and UPPER(r.seria) = UPPER(:serialNumber)" +
						"     and shup.data_wprowadzenia = (select max(shup2.data_wprowadzenia) from telbetor_historia_uwag_przegladu shup2 where SHUP2.ID_REKLAMACJI = r.id_reklamacji)" +
						"order by" +
						"     shup.data_wprowadzenia desc", myConnection);
				myCommand.BindByName = true;
				myCommand.Parameters.Add("serialNumber", serialNumber);
				oracle_data_reader = myCommand.ExecuteReader();

				while (oracle_data_reader.Read())
				{
					// A NULL name column discards everything gathered so far, so the output then
					// holds only rows read after it.
					if (!oracle_data_reader.IsDBNull(0))
					{
						// GetDateTime(3).ToString() formats with the current culture; Uwagi is
						// never NULL here because NVL replaces it with a space.
						review = review + "Data : " + oracle_data_reader.GetDateTime(3).ToString() + Environment.NewLine +
							"Status : " + oracle_data_reader.GetString(2) + Environment.NewLine +
							"Uwagi : " + Environment.NewLine + oracle_data_reader.GetString(1) + Environment.NewLine;
						for (int i = 0; i < 100; i++)
						{
							review += "-";
						}
						review += Environment.NewLine;
					}
					else
					{
						review = string.Empty;
					}
				}
			}
			catch (InvalidOperationException ioe)
			{
				// Any text gathered before the failure is dropped.
				review = string.Empty;
				ExternalConnectionExceptionEvent?.Invoke(ioe, new EventArgs());
			}
			catch (OracleException Oex)
			{
				review = string.Empty;
				ExternalConnectionExceptionEvent?.Invoke(Oex, new EventArgs());
			}
			catch (ArgumentException ae)
			{
				review = string.Empty;
				ExternalConnectionExceptionEvent?.Invoke(ae, new EventArgs());
			}
			catch (InvalidCastException ice)
			{
				review = string.Empty;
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

			return review;
		}
	}
}
