using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The game's database file in persistentDataPath, copied from the shipped one in
/// streamingAssetsPath on first use. ExecuteQuery runs any statement and returns its rows.
/// </summary>
public class SqliteDatabase
{
	private string pathDB;

	public SqliteDatabase (string dbName)
	{
		pathDB = Path.Combine (Application.persistentDataPath, dbName);
		if (!File.Exists (pathDB)) {
			File.Copy (Path.Combine (Application.streamingAssetsPath, dbName), pathDB);
		}
	}

	public DataTable ExecuteQuery (string query)
	{
		DataTable dataTable = new DataTable ();
		try {
			using (var connection = new Mono.Data.Sqlite.SqliteConnection ("Data Source=" + pathDB)) {
				connection.Open ();
				using (var command = connection.CreateCommand ()) {
					command.CommandText = query;
					using (var reader = command.ExecuteReader ()) {
						for (int i = 0; i < reader.FieldCount; i++) {
							dataTable.Columns.Add (reader.GetName (i));
						}
						while (reader.Read ()) {
							object[] values = new object[reader.FieldCount];
							for (int i = 0; i < reader.FieldCount; i++) {
								values [i] = ToValue (reader.GetValue (i));
							}
							dataTable.AddRow (values);
						}
					}
				}
			}
		} catch (Mono.Data.Sqlite.SqliteException e) {
			throw new SqliteException (e.Message);
		}
		return dataTable;
	}

	//-- INTEGER は int、REAL は double、TEXT は string、NULL は null
	private static object ToValue (object value)
	{
		if (value is long) {
			return (int)(long)value;
		}
		if (value is DBNull) {
			return null;
		}
		return value;
	}
}
