/*
 * A gem shop slot that, when its buy action fires, shows its serialized info text in the linked
 * description label.
 */
using Gameplay;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;

namespace Gameplay.GemShop
{
    public class ItemSlot : BasePopup
    {
        public string productID;
        public Text description;
        [SerializeField]
        public string info;
        public void OnClickBuy()
        {
            description.text = info;
        }
    }
}
