/*
 * Plays the click and confirm sources on request, and connects each enemy size's static death
 * event to the matching source. The sources have to be assigned before OnEnable, which subscribes
 * their Play methods. OnDisable removes those same delegates. The events are static and outlive
 * the scene, so a reloaded scene would otherwise leave the old manager's listeners attached.
 */
using UnityEngine;

/// <summary>
/// Plays the UI click and confirm sounds, and each enemy size's death sound on its event.
/// </summary>
public class UISoundManager : SingletonMonoBehaviour<UISoundManager>
{
    public AudioSource click;
    public AudioSource confirm;
    public AudioSource smallDead;
    public AudioSource normalDead;
    public AudioSource largeDead;
    public AudioSource bossDead;

    void OnEnable()
    {
        ApplicationEvent.EnemySound.SmallDead.AddListener(smallDead.Play);
        ApplicationEvent.EnemySound.NormalDead.AddListener(normalDead.Play);
        ApplicationEvent.EnemySound.LargeDead.AddListener(largeDead.Play);
        ApplicationEvent.EnemySound.BossDead.AddListener(bossDead.Play);
    }

    void OnDisable()
    {
        ApplicationEvent.EnemySound.SmallDead.RemoveListener(smallDead.Play);
        ApplicationEvent.EnemySound.NormalDead.RemoveListener(normalDead.Play);
        ApplicationEvent.EnemySound.LargeDead.RemoveListener(largeDead.Play);
        ApplicationEvent.EnemySound.BossDead.RemoveListener(bossDead.Play);
    }

    public void PlaySFXUIClick()
    {
        click.Play();
    }

    public void PlaySFXUIConfirm()
    {
        confirm.Play();
    }
}
