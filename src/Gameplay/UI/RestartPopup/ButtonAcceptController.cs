/*
 * Accept button for the restart popup: after the base click handling it asks the end-game board to
 * replay, then plays the confirm sound.
 */
using UnityEngine;
using UnityEngine.UI;
using Gameplay;
using UnityEngine.SceneManagement;

namespace Gameplay.UI.RestartPopup
{
    public class ButtonAcceptController : BaseButton
    {
        public EndGameBoard end;
        public override void OnClick()
        {
            base.OnClick();
            //REPLAY
            
            end.Replay();
            SingletonMonoBehaviour<UISoundManager>.Instance.PlaySFXUIConfirm();
        }
    }
}
