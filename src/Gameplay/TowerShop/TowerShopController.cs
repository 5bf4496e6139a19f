/*
 * Shop popup whose Reload re-runs each tower slot's enable logic to refresh its labels and unlock
 * state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay.TowerShop
{
    public class TowerShopController : BasePopup
    {
        public ItemSlot[] itemSlot;
        public void Reload()
        {
            for(int i = 0; i < itemSlot.Length; i++)
            {
                itemSlot[i].Reload();
            }
        }
    }
}
