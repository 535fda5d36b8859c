/*
 * Reports player contact through a global event. A trigger touch by anything under a Player-tagged
 * root dispatches OnPlayerBeHit with this enemy as sender, and every enabled EnemyAttack's
 * HitPlayer receives it.
 */
using UnityEngine;

public class EnemyAttack : MonoBehaviour
{
    /// <summary>
    /// Listening only while enabled keeps disabled enemies out of the broadcast.
    /// </summary>
    private void OnEnable()
    {
        CEventDispatcher.GetInstance().AddEventListener(CEventType.OnPlayerBeHit, HitPlayer);
    }

    private void OnDisable()
    {
        CEventDispatcher.GetInstance().RemoveEventListener(CEventType.OnPlayerBeHit, HitPlayer);
    }

    private void OnTriggerEnter(Collider other)
    {
        // Checking the root's tag lets the colliders on the player's child objects count as the
        // player.
        if (other.transform.root.CompareTag("Player"))
        {
            CEventDispatcher.GetInstance().DispatchEvent(new CBaseEvent(CEventType.OnPlayerBeHit,this));
        }
    }

    private void HitPlayer(CBaseEvent c)
    {
        // Every enabled enemy hears the event, but only the one that touched the player hurts it.
        if (c.Sender != this)
        {
            return;
        }
        PlayerActPanel.Instance.OnPlayerBeHit();
        PlayerLogic.PlayerAnmCtl.Instance.BeHurtAnm();
    }
}
