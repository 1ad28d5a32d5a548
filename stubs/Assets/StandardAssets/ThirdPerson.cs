// Stand-in for Unity's Standard Assets third-person characters (not in this repo): a character that moves its body, its input and AI drivers, called members only.
using UnityEngine;
using UnityEngine.AI;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonCharacter : MonoBehaviour
    {
        public float moveSpeed = 2f;
        public float turnSpeed = 10f;
        public bool crouching;

        // Speed follows the move's length, so callers scale it to walk or run. Crouching halves it.
        // A jump is not acted out: the engine stand-in has no gravity to bring the body down.
        public void Move(Vector3 move, bool crouch, bool jump)
        {
            move.y = 0;
            crouching = crouch;
            if (move != Vector3.zero)
            {
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(move), turnSpeed * Time.deltaTime);
            }
            Vector3 velocity = move * (crouch ? moveSpeed / 2 : moveSpeed);
            Rigidbody body = GetComponent<Rigidbody>();
            if (body && !body.isKinematic) body.velocity = new Vector3(velocity.x, body.velocity.y, velocity.z);
            else transform.position += velocity * Time.deltaTime;
        }
    }

    [RequireComponent(typeof(ThirdPersonCharacter))]
    public class ThirdPersonUserControl : MonoBehaviour
    {
        ThirdPersonCharacter character;
        bool jump;

        void Start() { character = GetComponent<ThirdPersonCharacter>(); }

        // Held until the next fixed step, which could otherwise miss a one-frame press.
        void Update() { jump |= Input.GetButtonDown("Jump"); }

        void FixedUpdate()
        {
            float h = Input.GetAxis("Horizontal"), v = Input.GetAxis("Vertical");
            Vector3 move = v * Vector3.forward + h * Vector3.right;
            if (Camera.main)
            {
                Transform cam = Camera.main.transform;
                move = v * Vector3.Scale(cam.forward, new Vector3(1, 0, 1)).normalized + h * cam.right;
            }
            character.Move(move, Input.GetKey(KeyCode.C), jump);
            jump = false;
        }
    }

    public class AICharacterControl : MonoBehaviour
    {
        public Transform target;
        NavMeshAgent agent;

        public void SetTarget(Transform target) { this.target = target; }

        void Update()
        {
            if (!agent) agent = GetComponentInChildren<NavMeshAgent>();
            if (target && agent && agent.enabled) agent.SetDestination(target.position);
        }
    }
}
