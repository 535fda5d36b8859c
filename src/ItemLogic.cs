/*
 * A pickable item that offers itself to the player's pick button while the player is nearby. Every
 * physics step it looks for Player-tagged colliders in a small box around itself. While one is
 * found, it puts one of its callbacks in PlayerActPanel.Instance.pickButtonCallBack. When that
 * callback runs, it parents the item to a free collect slot on PlayerGameLogic.Instance, freezes
 * its physics, turns off this component and its Light, and clears the button.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class ItemLogic : MonoBehaviour
{
    public LayerMask layer;
    
    /// <summary>
    /// Chooses which callback is registered: 1, 2 or 3 slots. Any other value registers none. At
    /// the starting value of 3, ThreeCanCollectPickBtCallBack is used.
    /// </summary>
    private int _maxItemCanCollectAmount = 3;
    
    private Rigidbody _rigidbody;

    private Collider _collider;
    private void Start()
    {
        _rigidbody = GetComponent<Rigidbody>();
        _collider = GetComponent<Collider>();
    }

    private void FixedUpdate()
    {
        DetectPlayerIfInRange();
    }
    private void DetectPlayerIfInRange()
    {
        // The button is released first and taken again below only while the player is in range.
        if (ReferenceEquals(PlayerActPanel.Instance.pickButtonCallBack?.Target, this))
        {
            PlayerActPanel.Instance.pickButtonCallBack = null;
        }
        // The half-extents are Vector3.one/10, so the box is 0.2 units on each side. It is centred
        // on the item, unrotated, and only checks colliders on the layer mask.
        var colliders = Physics.OverlapBox(transform.position, (Vector3.one/10), Quaternion.identity, layer);
        if (colliders.Length.Equals(0))
        {
            return;
        }
        for (int i = 0; i < colliders.Length; i++)
        {
            // A collider counts as the player when its root object has the Player tag. When
            // several items are in range, the one that assigns the button last in a step keeps it.
            if (colliders[i].transform.root.CompareTag("Player"))
            {
                if (_maxItemCanCollectAmount == 1)
                {
                    PlayerActPanel.Instance.pickButtonCallBack = OneCanCollectPickBtCallBack;
                }
                else if (_maxItemCanCollectAmount == 2)
                {
                    PlayerActPanel.Instance.pickButtonCallBack = TwoCanCollectPickBtCallBack;
                }
                else if (_maxItemCanCollectAmount == 3) 
                {
                    PlayerActPanel.Instance.pickButtonCallBack = ThreeCanCollectPickBtCallBack;
                }
            }
        }
    }

    private void OneCanCollectPickBtCallBack()
    {
        var singleton = PlayerGameLogic.Instance;
        // In one-slot mode, only collectPosOne is checked.
        if (singleton.collectPosOne.childCount == 0)
        {
            var t = transform;
            t.SetParent(singleton.collectPosOne);
            ALNOZO.ResetTransform(t);
            _rigidbody.isKinematic = true;
            _collider.isTrigger = true;
            // Turning off this component stops FixedUpdate, so a carried item no longer claims the
            // button. The object must also have a Light, or the next line fails.
            GetComponent<ItemLogic>().enabled = false;
            GetComponent<Light>().enabled = false;
            PlayerActPanel.Instance.pickButtonCallBack = null;
        }
        else
        {
            // The button is cleared even when the slot is full. While the player stays in range,
            // the next FixedUpdate registers it again.
            PlayerActPanel.Instance.pickButtonCallBack = null;
            Debug.Log("不能再背了，老哥！");
        }
    }
    
    private void TwoCanCollectPickBtCallBack()
    {
        var singleton = PlayerGameLogic.Instance;
        var t = transform;
        if (singleton.collectPosOne.childCount == 0 || singleton.collectPosTwo.childCount == 0)
        {
            // Slot one is filled first. Slot two is used only once slot one holds a child.
            if (singleton.collectPosOne.childCount == 0 && singleton.collectPosTwo.childCount == 0)
            {
                t.SetParent(singleton.collectPosOne);
            }
            else if (singleton.collectPosOne.childCount > 0 && singleton.collectPosTwo.childCount == 0)
            {
                t.SetParent(singleton.collectPosTwo);
            }
            ALNOZO.ResetTransform(t);
            _rigidbody.isKinematic = true;
            _collider.isTrigger = true;
            GetComponent<ItemLogic>().enabled = false;
            GetComponent<Light>().enabled = false;
            PlayerActPanel.Instance.pickButtonCallBack = null;
        }
        else
        {
            PlayerActPanel.Instance.pickButtonCallBack = null;
            Debug.Log("不能再背了，老哥！");
        }
    }

    private void ThreeCanCollectPickBtCallBack()
    {
        var singleton = PlayerGameLogic.Instance;
        var t = transform;
        // Slots fill in order One, Two, Three. For example, with One taken and Two and Three
        // empty, TwoCollectPosLefState is true, so the item goes to collectPosTwo.
        if (!IsAllCollectPosHasBeenTake())
        {
            if (ThreeCollectPosLefState())
            {
                t.SetParent(singleton.collectPosOne);
            }else if (TwoCollectPosLefState())
            {
                t.SetParent(singleton.collectPosTwo);
            }else if (OneCollectPosLefState())
            {
                t.SetParent(singleton.collectPosThree);
            }
            ALNOZO.ResetTransform(t);
            _rigidbody.isKinematic = true;
            _collider.isTrigger = true;
            GetComponent<ItemLogic>().enabled = false;
            GetComponent<Light>().enabled = false;
            PlayerActPanel.Instance.pickButtonCallBack = null;
        }
        else
        {
            PlayerActPanel.Instance.pickButtonCallBack = null;
            Debug.Log("不能再背了，老哥！");
        }
    }

    /// <summary>
    /// This and the next two helpers test the three states that occur when slots fill strictly in
    /// order: zero, one or two slots taken.
    /// </summary>
    private bool ThreeCollectPosLefState()
    {
        var singleton = PlayerGameLogic.Instance;
        return singleton.collectPosOne.childCount == 0 && singleton.collectPosTwo.childCount == 0 && singleton.collectPosThree.childCount == 0;
    }

    private bool TwoCollectPosLefState()
    {
        var singleton = PlayerGameLogic.Instance;
        return singleton.collectPosOne.childCount > 0 && singleton.collectPosTwo.childCount == 0 && singleton.collectPosThree.childCount == 0;
    }

    private bool OneCollectPosLefState()
    {
        var singleton = PlayerGameLogic.Instance;
        return singleton.collectPosOne.childCount > 0 && singleton.collectPosTwo.childCount > 0 && singleton.collectPosThree.childCount == 0;
    }

    /// <summary>
    /// True only when all three slots hold at least one child. This is the full case that refuses
    /// the pick.
    /// </summary>
    private bool IsAllCollectPosHasBeenTake()
    {
        var singleton = PlayerGameLogic.Instance;
        return singleton.collectPosOne.childCount > 0 && singleton.collectPosTwo.childCount > 0 && singleton.collectPosThree.childCount > 0;
    }
    
    private void OnDrawGizmos()
    {
    }
}
