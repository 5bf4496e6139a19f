using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// The level's starting gold, its lives and its lines, each a Transform whose children are the
    /// waypoints; hands them to GameData when the level starts.
    /// </summary>
    public class GameplayManager : SingletonMonoBehaviour<GameplayManager>
    {
        public int gold;
        public int life;
        public Transform[] lines;
        public int gemEarned;

        void Awake()
        {
            Singleton<GameData>.Instance.Gold = gold;
            Singleton<GameData>.Instance.LinePoints.Clear();
            foreach (Transform line in lines)
            {
                var points = new List<Vector3>();
                for (int i = 0; i < line.childCount; i++)
                {
                    points.Add(line.GetChild(i).position);
                }
                Singleton<GameData>.Instance.LinePoints.Add(points);
            }
            UIManagerSingleton<UIManager>.Instance.SetCrystal(gold);
        }

        public void OnEnemyCompletedMission()
        {
            life--;
        }
    }
}
