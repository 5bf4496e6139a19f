/*
 * Pools towers in nested lists indexed by id, level and branch. GetTower reuses the last stored
 * tower for those indices or instantiates the prefab, then activates it under the spawner;
 * PushTower deactivates a tower and stores it back under its own indices for reuse.
 */
using UnityEngine;
using Unit.Tower;
using System.Collections.Generic;

namespace Gameplay.Spawners
{
    public class TowerSpawner : SingletonMonoBehaviour<TowerSpawner>

    {
        //4 tower from,6 tower totals, 3 kind of level.i.e:(0_0,0_1,0_2) (1_0,1_1,1_2)...(5_0,5_1,5_2)
        private List<List<List<List<BaseTower>>>> poolTower = new List<List<List<List<BaseTower>>>>();
        
        /// <summary>
        /// Builds the pool up front with 4 entries at the first index, 6 at the second and 3 at the
        /// third, each ending in an empty list.
        /// </summary>
        public TowerSpawner()
        {
            int towerFamilyAmount = 4;//4 tower from;
            int towerCount = 6; //6 tower kind;
            int levelCount = 3;//3 kind of level;
            for (int i = 0; i < towerFamilyAmount; i++)
            {
                var tow = new List<List<List<BaseTower>>>();
                for (int j = 0; j < towerCount; j++)
                {
                    var lev = new List<List<BaseTower>>();
                    for (int k = 0; k < levelCount; k++)
                    {
                        var lis = new List<BaseTower>();
                        lev.Add(lis);
                    }
                    tow.Add(lev);
                }

                poolTower.Add(tow);
            }
        }
        public BaseTower GetTower(int id, int level, int branch)
        {
            BaseTower tower;
            // Any index outside the built pool, or an empty list, falls back to a fresh instance,
            // which joins the pool only once pushed.
            if (id >= poolTower.Count)
            {
                tower= InstantiateTower(id, level, branch);
            }
            else if (level >= poolTower[id].Count)
            {
                tower= InstantiateTower(id, level, branch);
            }
            else if (branch >= poolTower[id][level].Count)
            {
                tower= InstantiateTower(id, level, branch);
            }
            else if (poolTower[id][level][branch].Count == 0)
            {
                tower= InstantiateTower(id, level, branch);
            }
            else
            {
                // Takes the last stored tower, e.g. with three stored it takes index 2 and leaves
                // two.
                tower = poolTower[id][level][branch][poolTower[id][level][branch].Count - 1];
                poolTower[id][level][branch].Remove(tower);
            }

            tower.gameObject.SetActive(true);
            tower.transform.parent = transform;

            return tower;
           
        }

        BaseTower InstantiateTower(int id, int level, int branch)
        {
            GameObject t = Instantiate(Resources.Load(Constant.PrefabPath.Tower(id, level, branch))) as GameObject;

            BaseTower tower = t.GetComponent<BaseTower>();
            tower.Init();
            tower.gameObject.SetActive(true);
            return tower;
        }
        public void PushTower(BaseTower tower)
        {
            tower.gameObject.SetActive(false);
            // Indexes the pool directly, so the tower's id, level and branch must fall inside the
            // dimensions built in the constructor.
            poolTower[tower.id][tower.level][tower.branch].Add(tower);
        }
    }
}
