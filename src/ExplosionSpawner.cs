/*
 * Keeps inactive explosions in one list per id, for reuse. GetExplosion takes the most recently
 * pushed explosion of that id, or instantiates the prefab when that list is empty or the id has no
 * list. The result is always parented under the spawner. PushExplosion deactivates an explosion
 * and files it by its own id, so that id must be 0 to 3.
 */
using UnityEngine;
using System.Collections.Generic;
using Unit.Explosion;

/// <summary>
/// Explosion pool indexed by id, one list per tower family (ids 0 to 3).
/// </summary>
public class ExplosionSpawner : SingletonMonoBehaviour<ExplosionSpawner>
{
    List<List<BaseExplosion>> poolExplosion = new List<List<BaseExplosion>>();

    public ExplosionSpawner()
    {
        for (int i = 0; i < 4; i++)
        {
            poolExplosion.Add(new List<BaseExplosion>());
        }
    }

    public BaseExplosion GetExplosion(int id)
    {
        BaseExplosion result = null;
        // Ids of 4 or more fall through to a fresh instance instead of indexing past the lists.
        if (id >= poolExplosion.Count || poolExplosion[id].Count == 0)
        {
            GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(Constant.PrefabPath.Explosion(id)));
            result = go.GetComponent<BaseExplosion>();
        }
        else
        {
            result = poolExplosion[id][poolExplosion[id].Count - 1];
            result.gameObject.SetActive(true);
            poolExplosion[id].Remove(result);
        }

        result.transform.parent = transform;
        return result;
    }

    public void PushExplosion(BaseExplosion explosion)
    {
        explosion.gameObject.SetActive(false);

        poolExplosion[explosion.id].Add(explosion);
    }
}
