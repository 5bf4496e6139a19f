/*
 * Quit popup with no behaviour beyond what BasePopup provides.
 */
using UnityEngine;
using UnityEngine.UI;
using Gameplay.UI.QuitPopup;
using Gameplay;

namespace Gameplay
{
    public class QuitPopupController : BasePopup
    {

    }
}
