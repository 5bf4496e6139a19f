/*
 * Toggles the game's paused state from a button, swapping the button's sprite, showing or hiding
 * the option popup, and freezing or restoring time. The Image is looked up once in Start and
 * reused by every later call, including SetSprite.
 */
using UnityEngine;
using UnityEngine.UI;
using Gameplay;

namespace Gameplay
{
    public class ButtonPauseController : BaseButton
    {
        public Sprite spritePause;
        public Sprite spriteResume;
        Image image;
        private void Start()
        {
            image = GetComponent<Image>();
        }
        public override void OnClick()
        {
            base.OnClick();
            
            // The flag is flipped first, so the branch below acts on the new state.
            Singleton<GameData>.Instance.IsGamePaused = !Singleton<GameData>.Instance.IsGamePaused;
            if (Singleton<GameData>.Instance.IsGamePaused)        
            {
                image.sprite = spriteResume;
                UIManagerSingleton<UIManager>.Instance.ShowOptionPopup();
                Time.timeScale = 0f;
            }
            else
            {
                Time.timeScale = 1f;
                image.sprite = spritePause;
                UIManagerSingleton<UIManager>.Instance.HideOptionPopup();
            }
            SingletonMonoBehaviour<UISoundManager>.Instance.PlaySFXUIClick();
        }
        public void SetSprite(Sprite s)
        {
            image.sprite = s;
        }
    }
} 
