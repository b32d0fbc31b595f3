// Stand-in for the SQLiteDB plug-in: only what DBManager and MyQueries call, handing the work to
// Microsoft.Data.Sqlite. Values are bound as numbered parameters: ?1 is values[0], ?2 values[1]...
using System;
using System.Collections.Generic;
using Microsoft.Data.Sqlite;

public class SQLiteDB
{
	private SqliteConnection connection;

	// Opens an existing database file for reading and writing; a missing file throws.
	public void Open(string filename)
	{
		var builder = new SqliteConnectionStringBuilder { DataSource = filename, Mode = SqliteOpenMode.ReadWrite, Pooling = false };
		connection = new SqliteConnection(builder.ToString());
		connection.Open();
	}

	// Runs a statement that returns no rows; gives the number of rows changed.
	public int Execute(string sql, params object[] values)
	{
		using (var command = Command(sql, values))
			return command.ExecuteNonQuery();
	}

	// Runs a query; each row is its column values in order (integers come back as long).
	public List<object[]> Query(string sql, params object[] values)
	{
		var rows = new List<object[]>();
		using (var command = Command(sql, values))
		using (var reader = command.ExecuteReader())
		{
			while (reader.Read())
			{
				var row = new object[reader.FieldCount];
				reader.GetValues(row);
				rows.Add(row);
			}
		}
		return rows;
	}

	private SqliteCommand Command(string sql, object[] values)
	{
		var command = connection.CreateCommand();
		command.CommandText = sql;
		for (int i = 0; i < values.Length; i++)
			command.Parameters.AddWithValue("?" + (i + 1), values[i] ?? DBNull.Value);
		return command;
	}
}
