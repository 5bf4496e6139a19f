/*
 * Holds the popups and crystal label that the level wires in. The show and hide methods only pass
 * through to BasePopup, which toggles the popup's object. The more-items popup is shown before it
 * is reloaded. SetCrystal writes the number as text, for example 100 becomes "100";
 * GameplayManager's Awake calls it with the starting gold, so crystal must already be set by then.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    /// <summary>
    /// Holds the in-game popups and the crystal counter, and shows or hides them for the buttons.
    /// </summary>
    public class UIManager : UIManagerSingleton<UIManager>
    {
        public OptionController optionPopup;
        public QuitPopupController quitPopup;
        public RestartPopupController restartPopup;
        public MoreItemPopupController moreItemPopup;
        public Text crystal;

        public void ShowOptionPopup()
        {
            optionPopup.Show();
        }

        public void HideOptionPopup()
        {
            optionPopup.Hide();
        }

        public void ShowQuitPopup()
        {
            quitPopup.Show();
        }

        public void HideQuitPopup()
        {
            quitPopup.Hide();
        }

        public void HideRestartPopup()
        {
            restartPopup.Hide();
        }

        public void OnClickButtonMoreItem()
        {
            moreItemPopup.Show();
            moreItemPopup.Reload();
        }

        public void SetCrystal(int crystal)
        {
            this.crystal.text = crystal.ToString();
        }
    }
}
