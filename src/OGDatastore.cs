using System.IO;
using UnityEngine;

/// <summary>
/// Keeps the GameDb in a file under Application.persistentDataPath, beside the schema version it
/// was written with.
/// </summary>
public class OGDatastore
{
	public GameDb GameDb;

	/// <summary>
	/// The record is kept as its own JSON text, since the engine's serializer skips a nested class
	/// that is not marked serializable.
	/// </summary>
	[System.Serializable]
	class GameDbFile
	{
		public int schemaVersion;
		public string gameDb;
	}

	string FilePath
	{
		get { return Path.Combine(Application.persistentDataPath, "gamedb.json"); }
	}

	/// <summary>
	/// No file, a file that can't be read, or one written under another schema version gives a
	/// fresh GameDb.
	/// </summary>
	public void Init()
	{
		GameDb = null;
		try
		{
			GameDbFile file = JsonUtility.FromJson<GameDbFile>(File.ReadAllText(FilePath));
			if(file.schemaVersion == GameDb.LatestGameDbSchemaVersion)
				GameDb = JsonUtility.FromJson<GameDb>(file.gameDb);
		}
		catch(System.Exception)
		{
		}

		if(GameDb == null)
			GameDb = new GameDb();
	}

	public void SaveGameDbToDisk()
	{
		GameDbFile file = new GameDbFile();
		file.schemaVersion = GameDb.LatestGameDbSchemaVersion;
		file.gameDb = JsonUtility.ToJson(GameDb);

		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(FilePath, JsonUtility.ToJson(file));
	}
}
