/*
 * EnemyScorpoin follows the same pattern of shared setup at Start and a per-frame state switch as
 * the other enemies. Unlike them, it accepts a missing HeadCol child.
 */
using UnityEngine;

public class EnemyScorpoin : EnemyBase
{
    private Transform _headCol;

    void Start()
    {
        InitEnemy();
        nowEnemyState = EnemyState.IdleState;

        Transform[] trans = GetComponentsInChildren<Transform>();

        for (int i = trans.Length - 1; i >= 0; i--)
        {
            if (trans[i].name.Equals("HeadCol"))
            {
                _headCol = trans[i];
            }
        }

        // Without a HeadCol child no collision pair is disabled, so the player collides with this
        // enemy as usual.
        if (_headCol != null)
        {
            Physics.IgnoreCollision(target.GetComponent<Collider>(), _headCol.GetComponent<Collider>());
        }

    }

    // Update is called once per frame
    void Update()
    {
        // The switch has no default branch, so a value outside the four states leaves the agent
        // and the animation untouched that frame.
        switch (nowEnemyState)
        {
            case EnemyState.IdleState:
                EnemyIdleState();
                agent.isStopped = true;
                break;
            case EnemyState.PatrolState:
                agent.isStopped = false;
                EnemyPatrolState();
                StartPatrol();
                break;
            case EnemyState.TraceTargetState:
                agent.isStopped = false;
                EnemyTraceState();
                // The player's position is read fresh every frame while tracing.
                agent.SetDestination(target.position);
                break;
            case EnemyState.AttackTargetState:
                agent.isStopped = true;
                EnemyAttackTargetState();
                break;
        }

    }


}
