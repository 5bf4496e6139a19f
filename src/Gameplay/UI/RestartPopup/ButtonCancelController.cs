/*
 * Cancel button for the restart popup; while the end-game board reports playing the click does
 * nothing, not even the base handling, otherwise it hides the popup and plays the click sound.
 */
using UnityEngine;
using UnityEngine.UI;
using Gameplay;

namespace Gameplay.UI.RestartPopup
{
    public class ButtonCancelController : BaseButton
    {
        public EndGameBoard end;
        public override void OnClick()
        {
            if (!end.playing)
            {
                base.OnClick();
                UIManagerSingleton<UIManager>.Instance.HideRestartPopup();
                SingletonMonoBehaviour<UISoundManager>.Instance.PlaySFXUIClick();
            }
        }
    }
}
