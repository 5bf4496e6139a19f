using UnityEngine.Events;

/// <summary>
/// Game-wide events that the sound manager listens to.
/// </summary>
public static class ApplicationEvent
{
    public static class EnemySound
    {
        public static readonly UnityEvent SmallDead = new UnityEvent();
        public static readonly UnityEvent NormalDead = new UnityEvent();
        public static readonly UnityEvent LargeDead = new UnityEvent();
        public static readonly UnityEvent BossDead = new UnityEvent();
    }
}
