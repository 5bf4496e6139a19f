/*
 * Short-lived area blast that damages enemies touching its circle collider, then returns itself to
 * ExplosionSpawner. Enabling it plays its sound and starts a timer of timeLife seconds that ends
 * in PushExplosion. Init sets the damage and radius and keeps the collider on for timeDamage
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;

namespace Unit.Explosion
{
    public class BaseExplosion : MonoBehaviour
    {
        public int id;
        float damage;
        public CircleCollider2D circleCollider;
        public Animator myAnimator;
        AudioSource audioSource;
        public float timeLife=0.2f;
        public float timeDamage = 0.1f;

        void Awake()
        {
            audioSource = GetComponent<AudioSource>();
        }

        /// <summary>
        /// Only enemies whose colliders enter the trigger while it is enabled are hit. With the
        /// defaults, damage lands in the first 0.1 of the blast's 0.2 seconds.
        /// </summary>
        public virtual void Init(float dam, float radius)
        {
            this.damage = dam;
            circleCollider.radius = radius;
            circleCollider.enabled = true;
            Invoke("DisableCollider", timeDamage);
            myAnimator.Play("explosion");
        }

        void OnTriggerEnter2D(Collider2D collision)
        {
            // Any collider tagged Enemy is expected to carry an EnemyController, since its
            // TakeDamage is called directly.
            if (collision.tag == Constant.Tag.Enemy)
            {
                var ec = collision.GetComponent<Unit.Enemy.EnemyController>();
                ec.TakeDamage(damage);
            }
        }

        void OnEnable()
        {
            // Each blast tags its return timer with its own id, so Reset2 stops only this one.
            Timing.RunCoroutine(IEReturnPool(timeLife), Segment.Update, "explode" + GetInstanceID());
            if (audioSource!=null)
            {
                audioSource.Play();
            }
        }

        protected void ReturnPool()
        {
            SingletonMonoBehaviour<ExplosionSpawner>.Instance.PushExplosion(this);
        }

        IEnumerator<float> IEReturnPool(float timeLife)
        {
            yield return Timing.WaitForSeconds(timeLife); 
            ReturnPool();
        }

        void DisableCollider()
        {
            circleCollider.enabled = false;
        }

        /// <summary>
        /// Stops both the pending return to the pool and the scheduled collider shutoff.
        /// </summary>
        public virtual void Reset2()
        {
            Timing.KillCoroutines("explode" + GetInstanceID());
            this.CancelInvoke();
        }
    }
}
