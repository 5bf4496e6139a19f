/*
 * Refreshes the item buttons: each button is re-initialised, then shown the user's quantity for
 * the item whose index matches its position in the array.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    public class MoreItemPopupController : BasePopup
    {
        public ItemButton[] itemBtn = new ItemButton[5];
        public  void Reload()
        {
            for(int i=0;i< itemBtn.Length; i++) {
                itemBtn[i].Init();
                itemBtn[i].quantity.text = Singleton<UserData>.Instance.UserItemData.quantityOfItem[i].ToString();
            }
        }
    }
}
