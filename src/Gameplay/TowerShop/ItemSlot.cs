/*
 * Tower shop slot that shows its tower's name and first icon and, on each enable or Reload, shows
 * either the buy button or the unlocked marker from the user's unlock flags.
 */
using Gameplay;
using Unit.Tower;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Gameplay.TowerShop
{
    public class ItemSlot : MonoBehaviour
    {
     
        public Text towerName;
        public Image towerImage;
        public Image damage;
        public Image speed;
        public Image slow;
        public Image aoe;
        public Text price;
        public Button buyButton;
        public GameObject unlocked;
        public Text description;
        public BaseTower myTower;
        public string productID;
        private void OnEnable()
        {
            if (myTower)
            {
                towerName.text = myTower.myName;
                towerImage.sprite = myTower.icon[0];
    
                // Each id has two flags, chosen by branch: id 2 with branch 1 reads entry 4, with
                // branch 2 entry 5.
                if(Singleton<UserData>.Instance.pTowerData[myTower.id * 2 + myTower.branch-1])
                {
                    buyButton.gameObject.SetActive(false);
                    unlocked.SetActive(true);
                }
                else
                {
                    buyButton.gameObject.SetActive(true);
                    unlocked.SetActive(false);
                }
            }
        }

        public void ShowTowerInfo()
        {
            description.text = myTower ? myTower.description : string.Empty;
        }
        
        public void OnClickBuy()
        {
            // With no tower assigned, the description is cleared; otherwise the call makes no
            // change.
            if (!myTower)
            {
                description.text = string.Empty;
                return;
            }
        }
        public void Reload()
        {
            // Re-runs the enable logic so the unlock state is read again.
            OnEnable();
        }
    }
}
