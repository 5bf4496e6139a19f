/*
 * Option popup that holds a reference to the pause button.
 */
using UnityEngine;
using UnityEngine.UI;
using Gameplay.UI.Option;
using Gameplay;

namespace Gameplay
{
    public class OptionController : BasePopup
    {
        public ButtonPauseController pauseButton;
    }
}
