using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    /// <summary>
    /// A button whose click runs OnClick; subclasses override it and call the base first.
    /// </summary>
    public class BaseButton : MonoBehaviour
    {
        void Awake()
        {
            GetComponent<Button>().onClick.AddListener(OnClick);
        }

        public virtual void OnClick()
        {
        }
    }
}
