using System.IO;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Saves UserData as JSON in userdata.json under the persistent data path and reads it back
    /// when the level starts.
    /// </summary>
    public class UserDataManager : SingletonMonoBehaviour<UserDataManager>
    {
        string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "userdata.json"); }
        }

        void Awake()
        {
            if (File.Exists(FilePath))
            {
                JsonUtility.FromJsonOverwrite(File.ReadAllText(FilePath), Singleton<UserData>.Instance);
            }
        }

        public void WriteItemData()
        {
            File.WriteAllText(FilePath, JsonUtility.ToJson(Singleton<UserData>.Instance));
        }
    }
}
