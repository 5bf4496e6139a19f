/*
 * Item component holding an id, display data and a price. Init, ActiveItem and Reset do nothing
 * here, so subclasses supply the behaviour.
 */
using UnityEngine;

namespace Unit.Item
{
    public class BaseItem : MonoBehaviour
    {
        public int id;
        public string myName;
        public string description;
        public int price;
        public Sprite selectedSprite;
        public Sprite normalSprite;

        public virtual void Init()
        {

        }
        public virtual void ActiveItem()
        {

        }

        public virtual void Reset ()
        {
            
        }
    }
}
