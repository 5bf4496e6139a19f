/*
 * A popup for the gem shop that adds nothing to BasePopup's behaviour.
 */
using Gameplay;
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay.GemShop
{
    public class GemShopPopupController : BasePopup
    {

    }
}
