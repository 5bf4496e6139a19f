/*
 * Item shop popup owning the shared description label and the slots: it blanks the label on each
 * enable, and Reload makes every slot refresh its owned count.
 */
using Gameplay;
using Unit.Item;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;

namespace Gameplay.ItemShop
{
    public class ItemShopPopupController : BasePopup
    {
        public Text itemDescription;
        public ItemSlot[] items;
        private void OnEnable()
        {
            itemDescription.text = string.Empty;
        }
        public void Reload()
        {
            for (int i = 0; i < items.Length; i++)
            {
                items[i].Reset();
            }
        }
    }
}
