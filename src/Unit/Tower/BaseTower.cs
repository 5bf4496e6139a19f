using UnityEngine;

namespace Unit.Tower
{
    /// <summary>
    /// Base class for pooled towers, one prefab per id, level and branch; subclasses override Init.
    /// </summary>
    public class BaseTower : MonoBehaviour
    {
        public int id;
        public int level;
        public int branch;
        public string myName;
        public string description;
        public Sprite[] icon;

        public virtual void Init()
        {

        }
    }
}
