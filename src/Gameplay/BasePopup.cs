using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// A popup is shown and hidden by activating its own object.
    /// </summary>
    public class BasePopup : MonoBehaviour
    {
        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
