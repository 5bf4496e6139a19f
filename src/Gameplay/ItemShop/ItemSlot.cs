/*
 * One item shop slot that fills its labels from the assigned item, spends the user's gems to buy
 * one unit, saves the item data, then has the popup refresh every slot. The owned count is read
 * from the user's item quantities, indexed by the item's id.
 */
using Unit.Item;
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay.ItemShop
{
    public class ItemSlot : MonoBehaviour
    {
        public ItemShopPopupController myManager;
        public BaseItem myItem;
        public Text itemName;
        public Image itemImage;
        public Text currentQuantity;
        public Text priceText;
        private void OnEnable()
        {
            if (myItem)
            {
                itemName.text = myItem.myName;
                itemImage.sprite = myItem.normalSprite;
                currentQuantity.text = "you own: " + Singleton<UserData>.Instance.UserItemData.quantityOfItem[myItem.id];
                priceText.text = myItem.price.ToString();
            }
        }
        public void Buy()
        {
            if (!myItem)
            {
                myManager.itemDescription.text = string.Empty;
                return;
            }
            // If gems fall short nothing changes; e.g. with 10 gems and a price of 4, the count
            // rises by one and 6 gems remain.
            if (Singleton<UserData>.Instance.Gem >= myItem.price)
            {

                
                Singleton<UserData>.Instance.UserItemData.quantityOfItem[myItem.id]++;

                Singleton<UserData>.Instance.Gem -= myItem.price;
                
                // Saved after both changes so the write includes the new count.
                SingletonMonoBehaviour<UserDataManager>.Instance.WriteItemData();

                myManager.Reload();
            }
        }

        /// <summary>
        /// Like OnEnable, an empty slot keeps whatever the scene set up.
        /// </summary>
        public void Reset()
        {
            if (myItem)
            {
                currentQuantity.text = "you own: " + Singleton<UserData>.Instance.UserItemData.quantityOfItem[myItem.id];
            }
        }

        public void ShowItemInfo()
        {
            myManager.itemDescription.text = myItem ? myItem.description : string.Empty;
        }
    }
}
