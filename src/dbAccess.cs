/*
 * Runs SQL against one SQLite database file whose path depends on the platform. OpenDB must be
 * called first; it opens the connection that every other method uses. Each call closes the
 * previous reader and keeps the new one open in a field. CloseDB then releases the reader, the
 * command and the connection. Reads come back as nested ArrayLists of column values or as strings.
 */
using UnityEngine;
using System;
using System.Collections;
using Mono.Data.Sqlite;
using System.Data;
using UnityScript.Lang;
using System.IO;

/// <summary>
/// Wraps one SQLite connection. Each query closes the reader of the one before, and CloseDB
/// closes those from the last call.
/// </summary>
[System.Serializable]
public class dbAccess {
	private string connection;
	private IDbConnection dbcon;
	private IDbCommand dbcmd;
	private IDataReader reader;

	public dbAccess() {
	}

	/// <summary>
	/// On Android the packaged file is read in a busy loop that blocks the caller until it is done.
	/// It is then written to persistent storage, overwriting any copy there on every call.
	/// </summary>
	public virtual void OpenDB(string p) {
		if(Application.platform == RuntimePlatform.IPhonePlayer) {
			connection = "URI=file:" + Application.dataPath + "/Raw/" + p;
			Debug.Log("Connection String = " + connection);
		} else if(Application.platform == RuntimePlatform.Android) {
			string filepath = Application.persistentDataPath + "/" + p;
			WWW wwwfile = new WWW("jar:file://" + Application.dataPath + "!/assets/" + p);
			do {} while (!wwwfile.isDone);
			File.WriteAllBytes(filepath, wwwfile.bytes);
			connection = "URI=file:" + filepath;
		} else {
			connection = "URI=file:" + Application.streamingAssetsPath + "/" + p;
		}
		this.dbcon = new SqliteConnection(connection);
		this.dbcon.Open();
	}
	
	/// <summary>
	/// Each row becomes an ArrayList of its values in column order, and an empty table gives an
	/// empty list.
	/// </summary>
	public virtual ArrayList ReadFullTable(string tableName) {
		string sqlQuery = "SELECT * FROM " + tableName;
		reader?.Close();
		dbcmd = dbcon.CreateCommand();
		dbcmd.CommandText = sqlQuery;
		reader = dbcmd.ExecuteReader();
		ArrayList ary = new ArrayList();
		while (reader.Read()) {
			ArrayList add = new ArrayList();
			for (int i = 0; i < reader.FieldCount; i++) {
				add.Add(reader.GetValue(i));
			}
			ary.Add(add);
		}
		return ary;
	}
	
	/// <summary>
	/// Returns only column index 1 of the first matching row. A row with this id must exist for
	/// Read and GetValue to succeed.
	/// </summary>
	public virtual string[] heartModelReadDB(string tableName, int heartModelId) {
		string sqlQuery = "SELECT * FROM " + tableName + " WHERE id = @id";
		reader?.Close();
		dbcmd = dbcon.CreateCommand();
		dbcmd.CommandText = sqlQuery;
		IDbDataParameter idParam = dbcmd.CreateParameter();
		idParam.ParameterName = "@id";
		idParam.Value = heartModelId;
		dbcmd.Parameters.Add(idParam);
		reader = dbcmd.ExecuteReader();
		reader.Read();
		string kindName = (string)reader.GetValue(1);
		return new string[]{kindName};
		
	}
	
	/// <summary>
	/// Like heartModelReadDB, this needs an existing row. It returns column 1 directly instead of
	/// wrapping it in an array.
	/// </summary>
	public virtual string heartModelPinReadDB(string tableName, int heartModelPinId) {
		string sqlQuery = "SELECT * FROM " + tableName + " WHERE id = @id";
		reader?.Close();
		dbcmd = dbcon.CreateCommand();
		dbcmd.CommandText = sqlQuery;
		IDbDataParameter idParam = dbcmd.CreateParameter();
		idParam.ParameterName = "@id";
		idParam.Value = heartModelPinId;
		dbcmd.Parameters.Add(idParam);
		reader = dbcmd.ExecuteReader();
		reader.Read();
		return (string)reader.GetValue(1);
		
	}
	
	/// <summary>
	/// Each id is wrapped in a one-element ArrayList, which gives rows the same shape as
	/// ReadFullTable's.
	/// </summary>
	public virtual ArrayList selectedHeartModelPinsReadDB(string tableName, int heartModelId) {
		string sqlQuery = "SELECT id FROM " + tableName + " WHERE heartModelId = @heartModelId";
		reader?.Close();
		dbcmd = dbcon.CreateCommand();
		dbcmd.CommandText = sqlQuery;
		IDbDataParameter idParam = dbcmd.CreateParameter();
		idParam.ParameterName = "@heartModelId";
		idParam.Value = heartModelId;
		dbcmd.Parameters.Add(idParam);
		reader = dbcmd.ExecuteReader();
		
		ArrayList pinIds = new ArrayList();
		while(reader.Read()) {
			ArrayList pinId = new ArrayList();
			int id = Convert.ToInt32(reader.GetValue(0));
			pinId.Add(id);
			pinIds.Add(pinId);
		}
		return pinIds;
	}
	
	/// <summary>
	/// Runs the statement through ExecuteReader, which yields no rows. The reader is still kept
	/// until the next call or CloseDB.
	/// </summary>
	public virtual void DeleteTableContents(string tableName) {
		string sqlQuery = "DELETE FROM " + tableName;
		reader?.Close();
		dbcmd = dbcon.CreateCommand();
		dbcmd.CommandText = sqlQuery;
		reader = dbcmd.ExecuteReader();
	}
	
	/// <summary>
	/// col and colType are parallel and each needs at least one element. For example, ["id","name"]
	/// with ["INTEGER","TEXT"] builds "CREATE TABLE t(id INTEGER, name TEXT)".
	/// </summary>
	public virtual void CreateTable(string name, UnityScript.Lang.Array col, UnityScript.Lang.Array colType) {
		string sqlQuery = "CREATE TABLE " + name + "(" + col[0] + " " + colType[0];
		for (int i = 1; i < col.length; i++) {
			sqlQuery += ", " + col[i] + " " + colType[i];
		}
		sqlQuery += ")";
		reader?.Close();
		dbcmd = dbcon.CreateCommand();
		dbcmd.CommandText = sqlQuery;
		reader = dbcmd.ExecuteReader();
	}
	
	/// <summary>
	/// The value is pasted in verbatim, so text values must carry their own SQL quotes.
	/// </summary>
	public virtual void InsertIntoSingle(string tableName, string colName, string value) {
		string sqlQuery = "INSERT INTO " + tableName + "(" + colName + ") VALUES (" + value + ")";
		reader?.Close();
		dbcmd = dbcon.CreateCommand();
		dbcmd.CommandText = sqlQuery;
		reader = dbcmd.ExecuteReader();
	}
	
	/// <summary>
	/// Columns and values are joined in separate loops, so the two arrays must have equal length
	/// and matching order.
	/// </summary>
	public virtual void InsertIntoSpecific(string tableName, UnityScript.Lang.Array col, UnityScript.Lang.Array values) {
		string sqlQuery = "INSERT INTO " + tableName + "(" + col[0];
		for (int i = 1; i < col.length; i++) {
			sqlQuery += ", " + col[i];
		}
		sqlQuery += ") VALUES (" + values[0];
		for (int i = 1; i < values.length; i++) {
			sqlQuery += ", " + values[i];
		}
		sqlQuery += ")";
		reader?.Close();
		dbcmd = dbcon.CreateCommand();
		dbcmd.CommandText = sqlQuery;
		reader = dbcmd.ExecuteReader();
	}
	
	/// <summary>
	/// Values are matched to the table's columns in declaration order.
	/// </summary>
	public virtual void InsertInto(string tableName, UnityScript.Lang.Array values) {
		string sqlQuery = "INSERT INTO " + tableName + " VALUES (" + values[0];
		for (int i = 1; i < values.length; i++) {
			sqlQuery += ", " + values[i];
		}
		sqlQuery += ")";
		reader?.Close();
		dbcmd = dbcon.CreateCommand();
		dbcmd.CommandText = sqlQuery;
		reader = dbcmd.ExecuteReader();
	}
	
	/// <summary>
	/// Must follow a successful OpenDB. Once dbcon is null, every other method fails until OpenDB
	/// runs again.
	/// </summary>
	public virtual void CloseDB() {
		reader?.Close();
		reader = null;
		dbcmd?.Dispose();
		dbcmd = null;
		dbcon.Close();
		dbcon = null;
	}
}
