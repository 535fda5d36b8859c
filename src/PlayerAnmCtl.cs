/*
 * Plays the player's hurt and death animations through its Animator. The instance that woke last
 * is kept in a static field, so other scripts can trigger these animations without a reference.
 */
using UnityEngine;

namespace PlayerLogic
{
    /// <summary>
    /// 玩家动画控制，挂在玩家身上
    /// </summary>
    public class PlayerAnmCtl : MonoBehaviour
    {
        public static PlayerAnmCtl Instance;

        private Animator _anm;

        private void Awake()
        {
            Instance = this;
            _anm = GetComponent<Animator>();
        }

        public void BeHurtAnm()
        {
            _anm.SetTrigger("BeHurt");
        }

        public void DieAnm()
        {
            _anm.SetBool("Die", true);
        }
    }
}
