// A stand-in for the Standard Assets FirstPersonController of Unity, written for this project: it
// walks or runs the player by the Horizontal and Vertical axes.
namespace UnityStandardAssets.Characters.FirstPerson
{
    using UnityEngine;

    [RequireComponent(typeof(CharacterController))]
    public class FirstPersonController : MonoBehaviour
    {
        public bool m_IsWalking = true;
        public float walkSpeed = 5;
        public float runSpeed = 10;

        void Update()
        {
            m_IsWalking = !Input.GetButton("Fire3");
            float speed = m_IsWalking ? walkSpeed : runSpeed;
            transform.position += (transform.right * Input.GetAxis("Horizontal") + transform.forward * Input.GetAxis("Vertical")) * speed * Time.deltaTime;
        }
    }
}
