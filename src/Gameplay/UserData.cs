using System;

namespace Gameplay
{
    /// <summary>
    /// The player's saved data: gems, owned items and unlocked towers.
    /// </summary>
    [Serializable]
    public class UserData
    {
        public int Gem;
        public UserItemData UserItemData = new UserItemData();
        /// <summary>
        /// Two unlock flags per tower id, at id * 2 + branch - 1.
        /// </summary>
        public bool[] pTowerData = new bool[8];
    }

    /// <summary>
    /// Owned count of each item, indexed by item id.
    /// </summary>
    [Serializable]
    public class UserItemData
    {
        public int[] quantityOfItem = new int[5];
    }
}
