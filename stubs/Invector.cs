// Stand-in for the Invector third-person controller asset: health and the ground check (which the
// host sets), and the melee input that the scripts switch on and off.
using UnityEngine;

namespace Invector.CharacterController
{
    public class vThirdPersonController : MonoBehaviour
    {
        public float currentHealth = 100;
        public bool isGrounded;

        public bool isDead
        {
            get { return currentHealth <= 0; }
        }
    }

    public class vMeleeCombatInput : MonoBehaviour
    {
    }
}
