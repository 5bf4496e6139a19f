/*
 * Moves one pooled enemy along a randomly chosen path, tracks its health and hands it back to
 * EnemySpawner when it dies or reaches the end. Init picks a line from GameData and starts
 * movement. Update then steps the enemy toward jittered waypoints and switches the walk animation
 * by heading. TakeDamage lowers health; at zero it plays a death animation, pays gold and possibly
 * gems, and schedules OnDeath. Disabling the enemy runs Reset, which returns its statuses to
 * StatusSpawner and restores starting values.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using MovementEffects;
using UnityEngine.UI;
using Gameplay;
using Unit.Status;

namespace Unit.Enemy
{
    public class EnemyController : MonoBehaviour
    {

        public enum ENEMY_TYPE
        {
            NORMAL,
            FLY
        }

        public enum AnimationState
        {
            None,
            MoveRight,
            MoveLeft,
            MoveUp,
            MoveDown,
            Die,
        }


        public ENEMY_TYPE MY_TYPE;
        public int id;
        public string myName;

        public float originSpeed;
        public float speed;
        public int goldBonus;
        public int life;
        public string description;
        public int gemDrop;
        public int dropRate;


        /// <summary>
        /// UpdateMove compares this against a squared distance, so 0.0025 means the enemy counts as
        /// arrived within 0.05 units of a waypoint.
        /// </summary>
        public float closeDistance = 0.0025f;

        protected Vector3 lastPoint;

        [HideInInspector]
        public Vector3 targetPoint;
        [HideInInspector]
        public Vector3 dir;
        public Transform effectPoint;
        public bool isMoving;

        public float totalHealthPoint;
        public float currentHealthPoint;

        public Image healthBar;
        public Animator animator;
        public Animator textAnim;
        public Text gemText;
        public SpriteRenderer myRenderer;

        public List<BaseStatus> status = new List<BaseStatus>();

        public AnimationState animationState;

        protected List<Vector3> listPoint = new List<Vector3>();

        /// <summary>
        /// Starts at 1 because point 0 of the path is the spawn position, so the enemy heads for
        /// point 1 first.
        /// </summary>
        protected int indexOfTargetPoint = 1;

        protected float distance;

        /// <summary>
        /// Set on the first OnCompletedMission call so the escape is reported once, even though
        /// UpdateMove keeps calling it each frame near the last waypoint.
        /// </summary>
        bool isComplete;

        protected IEnumerator<float> coroutine;
        public enum EnemySize
        {
            Small,
            Normal,
            Large,
            Boss
        }

        public EnemySize enemySize;

        void Awake()
        {
            gameObject.tag = Constant.Tag.Enemy;
        }

        void Start()
        {
            currentHealthPoint = totalHealthPoint;
        }

        /// <summary>
        /// Returns every attached status to StatusSpawner before emptying the list, so no status
        /// stays tied to a pooled enemy. The final CancelInvoke drops any pending OnDeath or Push
        /// call.
        /// </summary>
        protected void Reset()
        {
            distance = 0;
            speed = originSpeed;
            isMoving = false;
            indexOfTargetPoint = 1;

            currentHealthPoint = totalHealthPoint;
            animationState = AnimationState.None;
            
            myRenderer.flipX = false;
            myRenderer.color = Color.white;

            healthBar.fillAmount = 1;
            gameObject.layer = 10;
            isComplete = false;

            for (int i = 0; i < status.Count; i++)
            {
                status[i].CancelInvoke();
                SingletonMonoBehaviour<StatusSpawner>.Instance.PushStatus(status[i]);
                
            }
            status.Clear();
            CancelInvoke();
        }

        /// <summary>
        /// Sets the start point.
        /// </summary>
        protected void StartSetPoint()
        {
            // Random.Range with int arguments excludes the upper bound, so the line index runs
            // from 0 to NumberOfLine - 1.
            int myLine = Random.Range(0, Singleton<GameData>.Instance.NumberOfLine);
            listPoint = Singleton<GameData>.Instance.GetLinePoint(myLine);

            if (listPoint.Count > 1)
            {
                lastPoint = listPoint[0];
                // Depth follows height: a point at y = 2 gets z = 0.2.
                lastPoint.z = lastPoint.y / 10;

                // Each waypoint after the spawn point is shifted by up to 0.3 units in x and y, so
                // enemies on the same line spread out.
                targetPoint = listPoint[1] + new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f));
                targetPoint.z = targetPoint.y / 10;

                transform.position = lastPoint;
                ChangeMoveAnimation(targetPoint);
            }
        }

        void Update()
        {
            UpdateMove();
        }

        /// <summary>
        /// Restores speed and health, places the enemy at a path start and turns movement on.
        /// </summary>
        public virtual void Init()
        {
            gemText.text = "+" + gemDrop;
            speed = originSpeed;
            currentHealthPoint = totalHealthPoint;
            StartSetPoint();
            StartMove();
        }

        protected void UpdateMove()
        {
            if (!isMoving)
            {
                return;
            }

            // MoveTowards never overshoots, so the enemy lands exactly on targetPoint when move
            // exceeds the remaining gap.
            float move = speed * Time.deltaTime;

            transform.position = Vector3.MoveTowards(transform.position, targetPoint, move);

            distance += move;

            if (Vector3.SqrMagnitude(transform.position-targetPoint)<closeDistance)
            {
                // Index Count - 1 is the final waypoint. With 4 points, arriving at index 3
                // completes the mission instead of advancing.
                if (indexOfTargetPoint >= listPoint.Count - 1)
                {
                    OnCompletedMission();
                }
                else
                {
                    indexOfTargetPoint++;
                    targetPoint = listPoint[indexOfTargetPoint] + new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f));
                    targetPoint.z = targetPoint.y / 10;
                    ChangeMoveAnimation(targetPoint);
                }
            }
        }

        /// <summary>
        /// Reports the escape to GameplayManager, moves the enemy to layer 0 and pools it 0.1
        /// seconds later through Push.
        /// </summary>
        protected void OnCompletedMission()
        {
            if (isComplete)
            {
                return;
            }
            isComplete = true;

            SingletonMonoBehaviour<GameplayManager>.Instance.OnEnemyCompletedMission();
            gameObject.layer = 0;
            Invoke("Push", 0.1f);

        }

        void Push()
        {
            SingletonMonoBehaviour<EnemySpawner>.Instance.PushEnemy(this);
        }


        public void StartMove()
        {
            this.isMoving = true;
        }

        /// <summary>
        /// Heading is in degrees from -180 to 180. Above 120 or at most -120 is left, above 60 is
        /// up, above -60 is right, and the rest is down. A target straight above gives 90, which
        /// selects move_up. A trigger fires only when the state changes, so repeated calls in one
        /// direction don't restart the animation.
        /// </summary>
        protected void ChangeMoveAnimation(Vector3 targetPoint)
        {
            dir = targetPoint - transform.position;
            float heading = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;

            if (heading > 120)
            {
                if (animationState != AnimationState.MoveLeft)
                {
                    animator.SetTrigger("move_left");
                    animationState = AnimationState.MoveLeft;
                }
                
            }
            else if (heading > 60)
            {
                if (animationState != AnimationState.MoveUp)
                {
                    animator.SetTrigger("move_up");
                    animationState = AnimationState.MoveUp;

                }
                
            }
            else if (heading > -60)
            {
                if (animationState != AnimationState.MoveRight)
                {
                    animator.SetTrigger("move_right");
                    animationState = AnimationState.MoveRight;

                }
                
            }
            else if (heading > -120)
            {
                if (animationState != AnimationState.MoveDown)
                {
                    animator.SetTrigger("move_down");
                    animationState = AnimationState.MoveDown;
                }
                
            }
            else
            {
                if (animationState!= AnimationState.MoveLeft)
                {
                    animator.SetTrigger("move_left");
                    animationState = AnimationState.MoveLeft;

                }
            }
        }

        /// <summary>
        /// The outer check ignores hits on a dead enemy, so death rewards are paid once. Clamping
        /// keeps health within 0 to totalHealthPoint.
        /// </summary>
        public void TakeDamage(float healthPoint)
        {
            
            if (currentHealthPoint > 0)
            {
                currentHealthPoint -= healthPoint;

                currentHealthPoint = Mathf.Clamp(currentHealthPoint, 0, totalHealthPoint);


                healthBar.fillAmount = currentHealthPoint / totalHealthPoint;

                if (currentHealthPoint <= 0)
                {
                    // The death animation keeps the last horizontal facing. After moving up or
                    // down, or before any move, left or right is picked at random.
                    if (animationState == AnimationState.MoveLeft)
                    {
                        animator.SetTrigger("die_left");
                    }
                    else if (animationState == AnimationState.MoveRight)
                    {
                        animator.SetTrigger("die_right");
                    }
                    else
                    {
                        if (Random.Range(0, 2) == 0)
                        {
                            animator.SetTrigger("die_left");
                        }
                        else
                        {
                            animator.SetTrigger("die_right");
                        }
                    }

                    animationState = AnimationState.Die;

                    // Random.Range(0, 100) yields 0 to 99, so dropRate is a percent chance: with
                    // dropRate 25, rolls 0 to 24 grant the gems.
                    int rand = Random.Range(0, 100);
                    if (rand < dropRate)
                    {
                        textAnim.Play("up");
                        SingletonMonoBehaviour<GameplayManager>.Instance.gemEarned += gemDrop;
                    }
                    
                    isMoving = false;

                    Singleton<GameData>.Instance.Gold += goldBonus;
                    UIManagerSingleton<UIManager>.Instance.SetCrystal(Singleton<GameData>.Instance.Gold);
                    gameObject.layer = 0;
                    // OnDeath runs two seconds later; until then the enemy stays active but no
                    // longer moves.
                    Invoke("OnDeath", 2f);
                    PlayDeadSound();
                }
            }
        }

        void PlayDeadSound()
        {
            switch (enemySize)
            {
                case EnemySize.Small:
                    ApplicationEvent.EnemySound.SmallDead.Invoke();
                    break;
                case EnemySize.Normal:
                    ApplicationEvent.EnemySound.NormalDead.Invoke();
                    break;
                case EnemySize.Large:
                    ApplicationEvent.EnemySound.LargeDead.Invoke();
                    break;
                case EnemySize.Boss:
                    ApplicationEvent.EnemySound.BossDead.Invoke();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Expires each status, then pools the enemy. PushEnemy deactivates it, which also runs
        /// Reset through OnDisable.
        /// </summary>
        protected virtual void OnDeath()
        {
            
            for (int i = 0; i < status.Count; i++)
            {
                status[i].Expire();
            }

            SingletonMonoBehaviour<EnemySpawner>.Instance.PushEnemy(this);

            Reset();
        }
        
        public float GetDistance()
        {
            return distance;
        }

        /// <summary>
        /// OnEnable and OnDisable keep GameData's active enemy count in step whenever the pool
        /// hides or reuses the enemy.
        /// </summary>
        void OnEnable()
        {
            Singleton<GameData>.Instance.NumberOfEnemyActive++;
        }

        void OnDisable()
        {
            Singleton<GameData>.Instance.NumberOfEnemyActive--;
            Reset();
        }


    }
}
