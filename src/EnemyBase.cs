/*
 * Shared enemy setup and movement helpers. InitEnemy must run first: it fetches the NavMeshAgent,
 * the Animator, the player's transform and the p1 to p3 patrol points. After that the state
 * methods write the matching number into the Animator's "EnemyState" integer, and StartPatrol
 * steers the agent to the point currently picked.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyBase : MonoBehaviour
{
    /// <summary>
    /// The enum values are cast directly to the integer that the Animator parameter receives.
    /// </summary>
    public enum EnemyState
    {
        IdleState=0,
        PatrolState=1,
        TraceTargetState=2,
        AttackTargetState=3
    }

    //导航网格组件
    [HideInInspector]
    public NavMeshAgent agent;
    //敌人状态动画的ID
    private int _enemyStateId;
    //敌人动画组件
    protected Animator Anm;
    //玩家的位置
    [HideInInspector]
    public Transform target;
    //当前状态
    [HideInInspector]
    public EnemyState nowEnemyState;
    //巡逻点列表
    public Transform[] patrolPoints;
    /// <summary>
    /// Index into patrolPoints. It starts at 0 and is redrawn by ResetPatrolPoint.
    /// </summary>
    private int _randPoint;

    protected void InitEnemy()
    {
        agent = GetComponent<NavMeshAgent>();
        Anm = GetComponent<Animator>();
        _enemyStateId = Animator.StringToHash("EnemyState");
        // If no object is tagged Player, or p1, p2 or p3 is missing, InitEnemy throws at that
        // lookup.
        target = GameObject.FindWithTag("Player").transform;

        //由于产生在指定地点的怪物，其巡逻的地点列表需要添加进数组中

        patrolPoints = new Transform[3];
        patrolPoints[0] = GameObject.Find("p1").transform;
        patrolPoints[1] = GameObject.Find("p2").transform;
        patrolPoints[2] = GameObject.Find("p3").transform;

        if(patrolPoints.Length!=0)
        {
            // The first call comes at once and then one every 20 seconds, so each enemy may switch
            // points at that rate, possibly to the same point again.
            InvokeRepeating("ResetPatrolPoint", 0, 20.0f);
        }
        

    }

     protected virtual void EnemyIdleState()
    {
        Anm.SetInteger(_enemyStateId, (int)EnemyState.IdleState);
    }

    protected virtual void EnemyPatrolState()
    {
        Anm.SetInteger(_enemyStateId, (int)EnemyState.PatrolState);
    }

    protected virtual void EnemyTraceState()
    {
        Anm.SetInteger(_enemyStateId, (int)EnemyState.TraceTargetState);
    }

    protected virtual void EnemyAttackTargetState()
    {
        Anm.SetInteger(_enemyStateId, (int)EnemyState.AttackTargetState);
    }

    protected virtual void StartPatrol()
    {
        if(patrolPoints.Length!=0)
        {
            agent.SetDestination(patrolPoints[_randPoint].position);
        }
        
    }

    private void ResetPatrolPoint()
    {
        if (patrolPoints.Length != 0)
        {
            // The int overload excludes the upper bound, so with three points the index is 0, 1 or
            // 2.
            _randPoint = Random.Range(0, patrolPoints.Length);
        }
    }
    
}
