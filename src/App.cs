/*
 * Holds the player's soft currency, read from save.txt the first time App is used and written back
 * by SaveGame.
 */
using System.IO;
using UnityEngine;

public class User
{
	public long SoftCurrency;
}

public static class App
{
	private static readonly string savePath = Path.Combine(Application.persistentDataPath, "save.txt");

	/// <summary>
	/// Static fields initialize in text order, so savePath must stay above this line or Load sees
	/// it null.
	/// </summary>
	public static User User = Load();

	private static User Load()
	{
		User user = new User();
		if (File.Exists(savePath))
			user.SoftCurrency = long.Parse(File.ReadAllText(savePath));
		return user;
	}

	public static void SaveGame()
	{
		File.WriteAllText(savePath, User.SoftCurrency.ToString());
		Debug.Log("+++ SaveGame: " + User.SoftCurrency);
	}
}
