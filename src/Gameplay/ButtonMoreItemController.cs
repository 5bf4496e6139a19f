/*
 * Handles the more-item button click: runs the base click handling, asks the UI manager to react,
 * then plays the click sound.
 */
using Gameplay;
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    public class ButtonMoreItemController : BaseButton
    {
        public override void OnClick()
        {
            base.OnClick();
            UIManagerSingleton<UIManager>.Instance.OnClickButtonMoreItem();
            SingletonMonoBehaviour<UISoundManager>.Instance.PlaySFXUIClick();
        }
    }
}
