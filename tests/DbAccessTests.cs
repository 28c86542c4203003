/*
 * Each test runs dbAccess against its own SQLite file: the constructor points Application.dataPath
 * at a fresh temporary folder, opens test.sqlite, makes two tables and fills them, and Dispose
 * closes the connection and deletes the folder. The platform tests then reuse that file by copying
 * it to where iOS and Android builds look. Tests run one at a time because they all set the static
 * Application fields.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using UnityArray = UnityScript.Lang.Array;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>dbAccess called directly, on an SQLite file made in a temporary folder.</summary>
public class DbAccessTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets its own random folder and its
	/// own database.
	/// </summary>
	readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
	readonly dbAccess db = new dbAccess();

	public DbAccessTests()
	{
		Application.platform = RuntimePlatform.OSXPlayer;
		Application.dataPath = folder;
		// On OSXPlayer, OpenDB leaves test.sqlite in this folder, which is where the iOS and
		// Android tests copy it from.
		Directory.CreateDirectory(Application.streamingAssetsPath);
		db.OpenDB("test.sqlite");
		db.CreateTable("heartModels", new UnityArray("id", "name"), new UnityArray("INTEGER", "TEXT"));
		db.CreateTable("heartModel_pins", new UnityArray("id", "name", "heartModelId"), new UnityArray("INTEGER", "TEXT", "INTEGER"));
		// Text values carry their own SQL quotes, and they read back without them, as the first
		// test shows.
		db.InsertInto("heartModels", new UnityArray(1, "'Aorta'"));
		db.InsertInto("heartModels", new UnityArray(2, "'Left ventricle'"));
		db.InsertInto("heartModel_pins", new UnityArray(10, "'Apex'", 2));
		db.InsertInto("heartModel_pins", new UnityArray(11, "'Aortic arch'", 1));
		db.InsertInto("heartModel_pins", new UnityArray(12, "'Anterior wall'", 2));
	}

	public void Dispose()
	{
		db.CloseDB();
		Directory.Delete(folder, true);
	}

	[Fact]
	public void ReadFullTableGivesEveryRowAsAListOfItsValues()
	{
		ArrayList rows = db.ReadFullTable("heartModels");

		Assert.Equal(2, rows.Count);
		// SQLite INTEGER columns read back as long, hence 1L and not 1.
		Assert.Equal(new object[] { 1L, "Aorta" }, ((ArrayList)rows[0]).ToArray());
		Assert.Equal(new object[] { 2L, "Left ventricle" }, ((ArrayList)rows[1]).ToArray());
	}

	[Fact]
	public void NamesOfAPartAndAPinAndThePinsOfAPartAreReadById()
	{
		Assert.Equal(new[] { "Left ventricle" }, db.heartModelReadDB("heartModels", 2));
		Assert.Equal("Aortic arch", db.heartModelPinReadDB("heartModel_pins", 11));

		ArrayList pins = db.selectedHeartModelPinsReadDB("heartModel_pins", 2);

		// These ids are compared as int, not long, so the rows of this method hold ints. Pin 11
		// belongs to part 1 and is left out.
		Assert.Equal(new object[] { 10, 12 }, pins.ToArray().Select(p => ((ArrayList)p)[0]));
	}

	[Fact]
	public void InsertsAddRowsWithAllColumnsOneColumnOrTheNamedColumns()
	{
		db.CreateTable("notes", new UnityArray("id", "text"), new UnityArray("INTEGER", "TEXT"));
		db.InsertInto("notes", new UnityArray(1, "'all'"));
		db.InsertIntoSingle("notes", "text", "'single'");
		// The columns are named in a different order from the table's, and each value still
		// reaches its named column.
		db.InsertIntoSpecific("notes", new UnityArray("text", "id"), new UnityArray("'specific'", 3));

		ArrayList rows = db.ReadFullTable("notes");

		Assert.Equal(new object[] { 1L, "all" }, ((ArrayList)rows[0]).ToArray());
		// No id was given, so the column holds NULL, which reads back as DBNull.Value.
		Assert.Equal(new object[] { DBNull.Value, "single" }, ((ArrayList)rows[1]).ToArray());
		Assert.Equal(new object[] { 3L, "specific" }, ((ArrayList)rows[2]).ToArray());
	}

	[Fact]
	public void DeleteTableContentsEmptiesTheTableAndKeepsIt()
	{
		db.DeleteTableContents("heartModel_pins");

		Assert.Empty(db.ReadFullTable("heartModel_pins"));
		Assert.Empty(db.selectedHeartModelPinsReadDB("heartModel_pins", 2));
		db.InsertInto("heartModel_pins", new UnityArray(13, "'Again'", 1));
		Assert.Single(db.ReadFullTable("heartModel_pins"));
	}

	[Fact]
	public void CloseDBRightAfterOpenDBClosesTheConnection()
	{
		db.CloseDB();
		db.OpenDB("test.sqlite");

		db.CloseDB();

		// Reading after CloseDB throws here. Reopening afterwards leaves Dispose an open
		// connection to close.
		Assert.Throws<NullReferenceException>(() => db.ReadFullTable("heartModels"));
		db.OpenDB("test.sqlite");
	}

	[Fact]
	public void RowsWrittenBeforeCloseDBAreReadAfterOpeningAgain()
	{
		db.CloseDB();
		db.OpenDB("test.sqlite");

		Assert.Equal(2, db.ReadFullTable("heartModels").Count);
	}

	[Fact]
	public void OnIOSTheFileIsOpenedFromRawUnderTheDataPath()
	{
		Application.platform = RuntimePlatform.IPhonePlayer;
		Directory.CreateDirectory(Path.Combine(folder, "Raw"));
		// An iOS build finds the file under Raw in the data path, not under StreamingAssets.
		File.Copy(Path.Combine(Application.streamingAssetsPath, "test.sqlite"), Path.Combine(folder, "Raw", "ios.sqlite"));
		dbAccess ios = new dbAccess();

		ios.OpenDB("ios.sqlite");

		Assert.Equal(2, ios.ReadFullTable("heartModels").Count);
		ios.CloseDB();
	}

	[Fact]
	public void OnAndroidTheFileIsCopiedFromThePackageOverAnyEarlierCopy()
	{
		Application.platform = RuntimePlatform.Android;
		Application.persistentDataPath = Directory.CreateDirectory(Path.Combine(folder, "persistent")).FullName;
		Directory.CreateDirectory(Path.Combine(folder, "assets"));
		File.Copy(Path.Combine(Application.streamingAssetsPath, "test.sqlite"), Path.Combine(folder, "assets", "android.sqlite"));
		// This stale copy is not a database. Reading the three pins back shows that OpenDB
		// replaced it with the file from assets.
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "android.sqlite"), "an earlier copy");
		dbAccess android = new dbAccess();

		android.OpenDB("android.sqlite");

		Assert.Equal(3, android.ReadFullTable("heartModel_pins").Count);
		android.CloseDB();
	}
}
