/*
 * Restart popup adding no behaviour beyond what BasePopup provides.
 */
using UnityEngine;
using UnityEngine.UI;
using Gameplay.UI.RestartPopup;
using Gameplay;
namespace Gameplay
{
    public class RestartPopupController : BasePopup
    {

    }
}
