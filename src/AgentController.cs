/*
 * Moves a Rigidbody agent each physics step from a stored forward/turn pair, which axis input can
 * override while allowPlayerInput is set. Other code writes that pair through SetContinuousAction,
 * reads position, rotation, velocity and forward vector through GetAgentObservation, and teleports
 * the agent and zeroes its motion through ResetAgentState. If Awake finds no Rigidbody, the
 * component disables itself, so FixedUpdate never runs without one.
 */
using UnityEngine;

public class AgentController : MonoBehaviour
{
    [Header("Movement Settings")]
    public float moveSpeed = 5f;
    public float turnSpeed = 180f;
    /// <summary>
    /// Applied only when forward input is below -0.01, so with the defaults reversing runs at 5 *
    /// 0.5 = 2.5 units per second.
    /// </summary>
    [Range(0.1f, 1f)] public float backwardSpeedMultiplier = 0.5f;

    [Header("Player Input (For Testing)")]
    public bool allowPlayerInput = false;
    public string horizontalInputAxis = "Horizontal";
    public string verticalInputAxis = "Vertical";

    private Rigidbody rb;

    /// <summary>
    /// Last values from SetContinuousAction, each clamped to [-1, 1]. They persist across physics
    /// steps, so the agent keeps following the last command until it is replaced or reset.
    /// </summary>
    private float aiForwardInput;
    private float aiTurnInput;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
        if (rb == null)
        {
            Debug.LogError("AgentController: Rigidbody component is missing!", this);
            // Disabling stops FixedUpdate, so HandleMovement never dereferences a null rb. The
            // observation and reset methods check rb themselves.
            enabled = false;
            return;
        }
    }

    void FixedUpdate()
    {
        float finalForwardInput = aiForwardInput;
        float finalTurnInput = aiTurnInput;

        if (allowPlayerInput) //allow player input
        {
            float playerVertical = Input.GetAxis(verticalInputAxis);
            float playerHorizontal = Input.GetAxis(horizontalInputAxis);

            // Player values win only when either axis leaves the 0.01 dead zone. Otherwise the AI
            // values pass through unchanged.
            if (Mathf.Abs(playerVertical) > 0.01f || Mathf.Abs(playerHorizontal) > 0.01f)
            {
                finalForwardInput = playerVertical;
                finalTurnInput = playerHorizontal;
            }
        }

        HandleMovement(finalForwardInput, finalTurnInput);
    }

    private void HandleMovement(float forwardAmount, float turnAmount)
    {
        float effectiveMoveSpeed;
        if (forwardAmount < -0.01f)
        {
            effectiveMoveSpeed = moveSpeed * backwardSpeedMultiplier;
        }
        else
        {
            effectiveMoveSpeed = moveSpeed;
        }

        Vector3 moveDirection = transform.forward * forwardAmount;
        // Displacement per step is forwardAmount * speed * fixedDeltaTime. For example, 1 * 5 *
        // 0.02 moves the agent 0.1 units along its facing.
        rb.MovePosition(rb.position + moveDirection * effectiveMoveSpeed * Time.fixedDeltaTime);
        
        // For example, 1 * 180 * 0.02 gives 3.6 degrees of yaw per step. Multiplying on the right
        // rotates about the agent's own up axis.
        float turnAngle = turnAmount * turnSpeed * Time.fixedDeltaTime;
        Quaternion turnRotation = Quaternion.Euler(0f, turnAngle, 0f);
        rb.MoveRotation(rb.rotation * turnRotation);
    }

    // --- Methods for AI ---
    public void SetContinuousAction(float[] actions)
    {
        // Null or too short input stops the agent instead of keeping the previous command.
        // Elements past index 1 are ignored.
        if (actions == null || actions.Length < 2)
        {
            aiForwardInput = 0f;
            aiTurnInput = 0f;
            return;
        }
        aiForwardInput = Mathf.Clamp(actions[0], -1f, 1f);
        aiTurnInput = Mathf.Clamp(actions[1], -1f, 1f);
    }

    public AgentObservationData GetAgentObservation()
    {
        AgentObservationData obs = new AgentObservationData();
        Vector3 pos = transform.position;
        Quaternion rot = transform.rotation;
        Vector3 vel = (rb != null) ? rb.linearVelocity : Vector3.zero;
        Vector3 forward = transform.forward;

        obs.Position = new System.Collections.Generic.List<float> { pos.x, pos.y, pos.z };
        // These are raw quaternion components in x, y, z, w order, not Euler angles.
        obs.Rotation = new System.Collections.Generic.List<float> { rot.x, rot.y, rot.z, rot.w };
        obs.Velocity = new System.Collections.Generic.List<float> { vel.x, vel.y, vel.z };
        obs.ForwardVector = new System.Collections.Generic.List<float> { forward.x, forward.y, forward.z };
        
        return obs;
    }

    public void ResetAgentState(Vector3 newPosition, Quaternion newRotation)
    {
        transform.position = newPosition;
        transform.rotation = newRotation;
        if (rb != null)
        {
            // Clearing velocities keeps momentum from carrying into the new episode. Zeroing the
            // inputs keeps the agent still until the next action arrives.
            rb.linearVelocity = Vector3.zero;
            rb.angularVelocity = Vector3.zero;
        }
        aiForwardInput = 0f;
        aiTurnInput = 0f;
    }
}
