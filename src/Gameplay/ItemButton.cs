using Unit.Item;
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    /// <summary>
    /// An entry of the in-game item list: the item's picture and its owned count.
    /// </summary>
    public class ItemButton : MonoBehaviour
    {
        public BaseItem item;
        public Image image;
        public Text quantity;

        public void Init()
        {
            image.sprite = item.normalSprite;
        }
    }
}
