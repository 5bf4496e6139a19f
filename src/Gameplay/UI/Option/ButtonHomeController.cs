/*
 * Options home button: after the base click handling it shows the quit popup and plays the click
 * sound.
 */
using UnityEngine;

namespace Gameplay.UI.Option
{
    public class ButtonHomeController : BaseButton
    {
        public override void OnClick()
        {
            base.OnClick();
            UIManagerSingleton<UIManager>.Instance.ShowQuitPopup();
            SingletonMonoBehaviour<UISoundManager>.Instance.PlaySFXUIClick();
        }
    }
}
