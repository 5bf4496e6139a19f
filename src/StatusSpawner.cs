/*
 * Recycles status effect objects through per-id stacks. GetStatus reuses the last pooled instance
 * for an id and reactivates it, or loads a new one from Resources; unlike the other spawners, it
 * leaves the parent unchanged. PushStatus cancels the pending Expire call and hides the status at
 * once. A MovementEffects coroutine adds the status back to the pool only 0.1 seconds later, so
 * GetStatus cannot hand it out during that gap.
 */
using UnityEngine;
using System.Collections.Generic;
using MovementEffects;
using Unit.Status;

public class StatusSpawner : SingletonMonoBehaviour<StatusSpawner>
{
    public List<List<BaseStatus>> poolStatus = new List<List<BaseStatus>>();

    public StatusSpawner()
    {
        for (int i = 0; i < 5; i++)
        {
            var myList = new List<BaseStatus>();
            poolStatus.Add(myList);
        }
    }

    public BaseStatus GetStatus(int id)
    {

        BaseStatus result = null;
        if (id >= poolStatus.Count)
        {
            result = InstantiateStatus(id);
        }
        else if (poolStatus[id].Count == 0)
        {
            result = InstantiateStatus(id);
        }
        else
        {
            result = poolStatus[id][poolStatus[id].Count - 1];
            result.gameObject.SetActive(true);
            poolStatus[id].Remove(result);
        }

        return result;
    }

    BaseStatus InstantiateStatus(int id)
    {
        GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(Constant.PrefabPath.Status(id)));
        var status = go.GetComponent<BaseStatus>();
        return status;
    }

    public void PushStatus(BaseStatus status)
    {
        
        status.CancelInvoke("Expire");
        status.gameObject.SetActive(false);
        Timing.RunCoroutine(Push(status), Segment.Update);

    }

    System.Collections.Generic.IEnumerator<float> Push(BaseStatus status)
    {
        yield return Timing.WaitForSeconds(0.1f);
        poolStatus[status.id].Add(status);
    }
}
