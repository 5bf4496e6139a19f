// Stand-ins for DOTween (DG.Tweening) and Unity IAP (UnityEngine.Purchasing), which are not on
// this machine: the game only names these namespaces in a using, so they are empty.
namespace DG.Tweening { }

namespace UnityEngine.Purchasing { }
