/*
 * Each frame while the player lives, a distance check, a 90-degree view cone and an eye raycast
 * set the EnemyBase state, and the enemy turns toward its target when the player is seen. A notice
 * prefab spawns once per sighting and is destroyed on loss of sight; two flags pair those calls.
 */
using UnityEngine;

public class EnemyTracePlayer : MonoBehaviour
{
    public float maxViewDistance = 5f;

    private const float ViewAngle = 90f;
    private bool _canInsNotice = true;
    private Transform _target;
    public LayerMask targetLayer;
    public Transform eyePosition;
    private EnemyBase _enemy;
    private GameObject _tracePlayerNotice;
    private GameObject _tempTracePlayerNotice;
    private bool _canDesNotice;

    private void Start()
    {
        // Turns off collisions between layers 10 and 11 for the whole physics scene, not only this
        // enemy.
        Physics.IgnoreLayerCollision(10, 11);
        _target = GameObject.FindWithTag("Player").transform;
        _enemy = GetComponent<EnemyBase>();
        _tracePlayerNotice = ALNOZO.LoadResource<GameObject>(ResPath.TracePlayerNotice);
    }

    private void Update()
    {
        if (!PlayerActPanel.Instance.isDie)
        {
            EnemyViewRange();
            return;
        }

        // While the player is dead, sight checks are skipped and the state is forced to idle every
        // frame.
        _enemy.nowEnemyState = EnemyBase.EnemyState.IdleState;
    }

    // 敌人视野可视范围
    private void EnemyViewRange()
    {
        // 自身位置
        var p = transform.position;
        
        // 玩家的位置比最大视野距离近
        if (ALNOZO.CompareTwoPointLess(_target.position, p, maxViewDistance))
        {
            // 玩家在视野范围内
            if (Vector3.Angle(_target.position - p, transform.forward) <= ViewAngle / 2f)
            {
                // 没有障碍物阻挡
                if (IsNothingBetweenPlayerAndSelf())
                {
                    // 如果玩家离自己巡逻距离近，停止巡逻并追踪玩家
                    if (ALNOZO.CompareTwoPoint(transform.position, _enemy.target.position, _enemy.agent.stoppingDistance))
                    {
                        // Both branches turn toward the enemy's own target; the stopping-distance
                        // test only chooses between the trace and attack states.
                        LookAtTarget();
                        _enemy.nowEnemyState = EnemyBase.EnemyState.TraceTargetState;   
                    }
                    else
                    {
                        LookAtTarget(); 
                        _enemy.nowEnemyState = EnemyBase.EnemyState.AttackTargetState;   
                    }
                    
                    // 产生一次追踪玩家广播表情
                    InsTracePlayerNotice();
                }
                else
                {
                    _enemy.nowEnemyState = EnemyBase.EnemyState.PatrolState;
                    
                    // 销毁追踪玩家广播表情
                    DesTracePlayerNotice();
                }
            }
        }
        else
        {
            // Out of range resets to patrol, but a player in range and outside the 45-degree
            // half-angle leaves the state unchanged.
            _enemy.nowEnemyState = EnemyBase.EnemyState.PatrolState;
            
            // 销毁追踪玩家广播表情
            DesTracePlayerNotice();
        }
    }

    // 产生一次追踪玩家广播表情
    private void InsTracePlayerNotice()
    {
        // Repeated sightings spawn one notice until a loss of sight re-arms this flag.
        if (!_canInsNotice) return;
        _tempTracePlayerNotice = Instantiate(_tracePlayerNotice);
        _canInsNotice = false;
        _canDesNotice = true;
    }

    // 销毁追踪玩家广播表情
    private void DesTracePlayerNotice()
    {
        _canInsNotice = true;
        if (!_canDesNotice) return;
        if (_tempTracePlayerNotice != null) Destroy(_tempTracePlayerNotice);
        _canDesNotice = false;
    }

    // 自身与玩家直接没有阻挡物
    private bool IsNothingBetweenPlayerAndSelf()
    {
        // 眼睛发射射线
        var p = eyePosition.position;
        Physics.Raycast(new Ray(p, _target.position - p), out var hitInfo, 10f, targetLayer);
        // A miss counts as clear, so a player beyond the 10-unit ray still passes.
        return hitInfo.transform == null || hitInfo.transform.root.tag.Equals("Player");
    }

    // 看向目标
    public void LookAtTarget()
    {
        var relativePos = (_enemy.target.position - transform.position);
        relativePos.y = 0;

        // Eases the turn: at 60 fps t is about 0.05, covering roughly 5% of the remaining angle
        // each frame.
        transform.rotation =
            Quaternion.Slerp(
                transform.rotation,
                Quaternion.LookRotation(relativePos),
                Time.deltaTime * 3
            );
    }
}
