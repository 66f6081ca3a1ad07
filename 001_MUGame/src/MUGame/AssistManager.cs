/*
 * Lazily created singleton that gives the folder where captures are saved, creating the folder
 * under persistentDataPath if it does not exist yet.
 */
using System.IO;
using UnityEngine;

namespace MUGame
{
    /// <summary>
    /// 拍照和录像的辅助：给出保存目录
    /// </summary>
    public class AssistManager
    {
        private const string CAPTURE_FOLDER = "Capture";

        private static AssistManager instance;

        public static AssistManager GetInstance()
        {
            if (instance == null)
            {
                instance = new AssistManager();
            }
            return instance;
        }

        /// <summary>
        /// persistentDataPath 下的拍摄目录，不存在时创建，末尾带 '/'
        /// </summary>
        public string GetPath()
        {
            string path = Path.Combine(Application.persistentDataPath, CAPTURE_FOLDER);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            // The trailing '/' lets callers append a file name directly, for example
            // ".../Capture/" + name.
            return path + "/";
        }
    }
}
