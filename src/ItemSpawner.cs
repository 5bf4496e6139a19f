/*
 * Keeps hidden item objects in per-id stacks for reuse. GetItem takes the most recently pushed
 * item for an id and reactivates it. When that stack is empty or the id has no list, it
 * instantiates the prefab from Resources instead. Either way the item is parented under the
 * spawner. PushItem deactivates an item and files it under its own id.
 */
using UnityEngine;
using System.Collections.Generic;
using Unit.Item;

    /// <summary>
    /// Item pool indexed by id with five lists, one per item id from 0 to 4.
    /// </summary>
    public class ItemSpawner : SingletonMonoBehaviour<ItemSpawner>
    {
        List<List<BaseItem>> poolItem = new List<List<BaseItem>>();

        public ItemSpawner()
        {
            for (int i = 0; i < 5; i++)
            {
                var myList = new List<BaseItem>();
                poolItem.Add(myList);
            }
        }
        

        public BaseItem GetItem(int id)
        {
            
            BaseItem result = null;
            if (id >= poolItem.Count)
            {
                result = InstantiateItem(id);
            }
            else if (poolItem[id].Count == 0)
            {
                result = InstantiateItem(id);
            }
            else
            {
                result = poolItem[id][poolItem[id].Count - 1];
                result.gameObject.SetActive(true);
                poolItem[id].Remove(result);
            }

            result.transform.parent = transform;
            return result;
        }

        BaseItem InstantiateItem(int id)
        {
            GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(Constant.PrefabPath.Item(id)));
            var item = go.GetComponent<BaseItem>();
            return item;
        }

        public void PushItem(BaseItem item)
        {
            item.gameObject.SetActive(false);

            // The item's id field picks the stack, so it has to fall within the lists built in the
            // constructor.
            poolItem[item.id].Add(item);
        }
    }
