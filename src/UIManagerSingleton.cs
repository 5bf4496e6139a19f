using UnityEngine;

/// <summary>
/// Singleton base for the screen's UI managers.
/// </summary>
public class UIManagerSingleton<T> : SingletonMonoBehaviour<T> where T : MonoBehaviour
{
}
