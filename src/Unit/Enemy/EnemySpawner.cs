/*
 * Pools enemies in 23 per-id stacks, for ids 0 to 22. GetEnemy returns the last pushed enemy for
 * an id and reactivates it, or instantiates the prefab from Resources. It then parents the result
 * under the spawner. PushEnemy deactivates an enemy, which fires its OnDisable reset, and stacks
 * it by its own id field.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Unit.Enemy
{
    public class EnemySpawner : SingletonMonoBehaviour<EnemySpawner>
    {
        List<List<EnemyController>> poolEnemy = new List<List<EnemyController>>();

        public EnemySpawner()
        {
            for (int i = 0; i < 23; i++)
            {
                var myList = new List<EnemyController>();
                poolEnemy.Add(myList);
            }
        }
        private void Awake()
        {

        }

        public EnemyController GetEnemy(int id)
        {
            
            // Ids above 22 fall back to the last prefab, so a request for id 30 yields enemy type
            // 22.
            if (id>22)
            {
                id = 22;
            }

            EnemyController result = null;
            if (id >= poolEnemy.Count)
            {
                result = InstantiateEnemy(id);
            }
            else if (poolEnemy[id].Count == 0)
            {
                result = InstantiateEnemy(id);
            }
            else
            {
                result = poolEnemy[id][poolEnemy[id].Count - 1];
                result.gameObject.SetActive(true);
                poolEnemy[id].Remove(result);
            }

            result.transform.parent = transform;
            return result;
        }

        EnemyController InstantiateEnemy(int id)
        {
            GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(Constant.PrefabPath.Enemy(id)));
            var enemy = go.GetComponent<EnemyController>();
            return enemy;
        }

        /// <summary>
        /// The pool is last in, first out: the enemy pushed most recently is the next one GetEnemy
        /// returns for that id.
        /// </summary>
        public void PushEnemy(EnemyController enemy)
        {
            enemy.gameObject.SetActive(false);

            poolEnemy[enemy.id].Add(enemy);
        }
    }
}
