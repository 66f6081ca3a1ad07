using System.IO;
using UnityEngine;

namespace MUGame
{
    /// <summary>
    /// Takes the game's configuration database (ConfData.bytes, a SQLite file) as loaded by the
    /// preload and puts it where the database is opened from: a file of the same name under
    /// Application.persistentDataPath.
    /// </summary>
    public static class SQLiteLoad
    {
        public static string DBPath { get; private set; }

        public static void OnLoadFile(string name, Object db)
        {
            TextAsset text = db as TextAsset;
            OnLoadFile(name, text != null ? text.bytes : null);
        }

        public static void OnLoadFile(string name, byte[] db)
        {
            if (db == null)
            {
                Debug.LogError("SQLiteLoad: no data for " + name);
                return;
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            DBPath = Path.Combine(Application.persistentDataPath, Path.GetFileName(name));
            File.WriteAllBytes(DBPath, db);
            Debug.Log("SQLiteLoad: " + name + " (" + db.Length + " bytes) -> " + DBPath);
        }
    }
}
