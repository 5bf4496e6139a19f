/*
 * Cancel button for the quit popup that ignores clicks while the end-game board reports playing;
 * otherwise it hides the popup and plays the click sound.
 */
using UnityEngine;
using UnityEngine.UI;
using Gameplay;

namespace Gameplay.UI.QuitPopup
{
    public class ButtonCancelController : BaseButton
    {   public EndGameBoard end;
        public override void OnClick()
        {
            if (!end.playing)
            {
                base.OnClick();
                UIManagerSingleton<UIManager>.Instance.HideQuitPopup();
                SingletonMonoBehaviour<UISoundManager>.Instance.PlaySFXUIClick();
            }
        }
    }
}
