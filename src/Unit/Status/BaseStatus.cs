/*
 * Timed effect attached to an enemy. Init needs myHost set first. It parents the status at the
 * host's effect point, registers it in the host's list and schedules Expire. Expire detaches the
 * status and returns it to StatusSpawner.
 */
using System.Collections.Generic;
using UnityEngine;
using Unit.Enemy;
namespace Unit.Status
{
    public class BaseStatus : MonoBehaviour
    {
        public int id;
        public float timeOfEffect;
        public EnemyController myHost;


        public virtual void Init()
        {

            transform.parent = myHost.transform;
            transform.position = myHost.effectPoint.position;
            myHost.status.Add(this);
            Invoke("Expire", timeOfEffect);
        }

        public virtual void Expire()
        {
            transform.parent = SingletonMonoBehaviour<StatusSpawner>.Instance.transform;
            if (myHost)
            {
                myHost.status.Remove(this);
            }
            CancelInvoke("Expire");
            SingletonMonoBehaviour<StatusSpawner>.Instance.PushStatus(this);
        }

        /// <summary>
        /// Restarts the full timer: with timeOfEffect 3, a Rewind two seconds in makes the status
        /// last 5 seconds in total.
        /// </summary>
        public virtual void Rewind()
        {
            
            CancelInvoke("Expire");
            Invoke("Expire", timeOfEffect);
        }

        

    }
}
