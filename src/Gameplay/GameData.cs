using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// State of the level being played: pause, gold, active enemies and the lines they walk.
    /// </summary>
    public class GameData
    {
        public bool IsGamePaused;
        public int Gold;
        public int NumberOfEnemyActive;
        public List<List<Vector3>> LinePoints = new List<List<Vector3>>();

        public int NumberOfLine
        {
            get { return LinePoints.Count; }
        }

        /// <summary>
        /// The points of line i in walking order.
        /// </summary>
        public List<Vector3> GetLinePoint(int i)
        {
            return LinePoints[i];
        }
    }
}
