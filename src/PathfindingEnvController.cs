/*
 * Runs one reach-the-target episode on a rectangular platform centered on this transform. Each
 * physics step adds a small penalty, then checks in order for reaching the target, hitting the
 * step limit and leaving the bounds. Any of these adds a terminal reward and latches the done
 * flag. Callers pass actions through Step, then read GetCurrentEnvironmentState,
 * GetAccumulatedReward and IsDone, call ClearAccumulatedReward after reading, and call
 * ResetEnvironment to start over. While done, FixedUpdate and Step do nothing. Reward keeps
 * accumulating over every FixedUpdate tick until it is cleared, so one read covers all ticks since
 * the last clear.
 */
using UnityEngine;

public class PathfindingEnvController : MonoBehaviour
{
    /// <summary>
    /// Awake logs this value before any caller may have assigned it, so those messages can show the
    /// default.
    /// </summary>
    public int EnvId { get; set; }

    [Header("References")]
    public AgentController agent;
    public Transform target;
    [Header("Environment Definition")]
    public Vector2 platformSize = new Vector2(50f, 50f); // X size (width), Z size (depth)
    public float agentSpawnY = 1f;
    public float targetSpawnY = 0.5f;
    [Tooltip("期望金币边缘与平台物理边缘的最小间隙")]
    public float spawnPadding = 0.5f; // 平台边缘的填充（安全边距）

    [Header("Environment Parameters")]
    public float agentMaxDistanceOffPlatform = 2f;
    private int _maxEpisodeSteps = 1000; // 默认值
    public int MaxEpisodeSteps
    {
        get { return _maxEpisodeSteps; }
        // The setter floors values at 10, so assigning 5 stores 10.
        set { _maxEpisodeSteps = Mathf.Max(10, value); }
    }

    [Header("Reward Settings")]
    public float rewardReachedTarget = 10.0f;
    public float penaltyOutOfBounds = -5.0f;
    public float penaltyMaxStepsReached = -2.0f;
    /// <summary>
    /// Over a full 1000-step episode this adds up to -5, and the step-limit penalty makes the total
    /// -7.
    /// </summary>
    public float penaltyPerFixedStep = -0.005f;

    private float currentAccumulatedReward;
    private bool currentDoneState;
    private int currentStepInEpisode;

    // --- MonoBehaviour Lifecycle ---
    void Awake()
    {
        if (agent == null)
        {
            // Passing true also searches inactive children.
            agent = GetComponentInChildren<AgentController>(true);
        }
        if (target == null)
        {
            // Find matches direct children by name only.
            Transform targetChild = transform.Find("Target");
            if (targetChild != null)
            {
                target = targetChild;
            }
        }

        if (agent == null)
        {
            Debug.LogError($"Env Controller (ID will be {EnvId}): AgentController not found!", this);
        }
        if (target == null)
        {
            Debug.LogError($"Env Controller (ID will be {EnvId}): Target Transform not assigned or found!", this);
        }
    }

    void Start()
    {
        if (_maxEpisodeSteps <= 0) { _maxEpisodeSteps = 1000; }

        // 初始化环境
        ResetEnvironment(null);
    }

    void FixedUpdate()
    {
        // Once done is latched, the counter, penalty and checks all freeze until ResetEnvironment.
        if (currentDoneState)
        {
            return;
        }

        // The step is counted before the checks, so with a limit of 1000 the 1000th tick ends the
        // episode.
        currentStepInEpisode++;
        currentAccumulatedReward += penaltyPerFixedStep;

        // 检查是否到达目标
        if (target != null && agent != null && Vector3.Distance(agent.transform.position, target.position) < 1.5f) // 1.5f 是拾取半径
        {
            // The reach check runs first, so a tick that also hits the step limit counts as
            // success. Distance is measured in 3D, so the default Y gap of 0.5 between agentSpawnY
            // and targetSpawnY uses up part of the 1.5 radius.
            currentAccumulatedReward += rewardReachedTarget;
            currentDoneState = true;
            return; // 立即返回，确保这一步的奖励被捕捉
        }

        // 检查最大步数
        if (currentStepInEpisode >= MaxEpisodeSteps)
        {
            currentAccumulatedReward += penaltyMaxStepsReached;
            currentDoneState = true;
            return;
        }

        // 检查是否超出边界
        if (agent != null)
        {
            // The bounds are a rectangle tested per axis in platform-relative X and Z. The fall
            // test ignores the rectangle and fires 5 units below the platform origin.
            Vector3 agentRelativePos = agent.transform.position - transform.position;
            bool outOfBoundsX = Mathf.Abs(agentRelativePos.x) > (platformSize.x / 2f + agentMaxDistanceOffPlatform);
            bool outOfBoundsZ = Mathf.Abs(agentRelativePos.z) > (platformSize.y / 2f + agentMaxDistanceOffPlatform);
            bool fellOff = agent.transform.position.y < (transform.position.y - 5.0f);

            if (outOfBoundsX || outOfBoundsZ || fellOff)
            {
                currentAccumulatedReward += penaltyOutOfBounds;
                currentDoneState = true;
            }
        }
    }

    // --- Observation Methods ---
    public EnvironmentStateData GetCurrentEnvironmentState()
    {
        EnvironmentStateData envState = new EnvironmentStateData();

        // 代理观测
        if (agent != null)
        {
            envState.AgentData = agent.GetAgentObservation();
        }
        else
        {
            envState.AgentData = new AgentObservationData(); // 默认值
        }

        // 目标观测
        if (target != null)
        {
            envState.TargetData = new TargetObservationData {
                Position = new System.Collections.Generic.List<float> { target.position.x, target.position.y, target.position.z }
            };
        }
        else
        {
            envState.TargetData = new TargetObservationData(); // 默认值
        }

        // 派生观测
        if (agent != null && target != null)
        {
            Vector3 vectorToTarget = target.position - agent.transform.position;
            envState.DistanceToTarget = vectorToTarget.magnitude;

            // This guard avoids normalizing a near-zero vector.
            if (envState.DistanceToTarget > 0.001f)
            {
                Vector3 directionToTarget = vectorToTarget.normalized;
                // Y is dropped after normalizing, so the pair is not unit length when heights
                // differ. For example, the vector (3, 0.5, 4) has magnitude about 5.025 and gives
                // roughly (0.597, 0.796).
                envState.RelativeDirectionToTarget = new System.Collections.Generic.List<float> { directionToTarget.x, directionToTarget.z };
            }
            else
            {
                envState.RelativeDirectionToTarget = new System.Collections.Generic.List<float> { 0.0f, 0.0f };
            }
        }
        
        envState.RemainingStepsInEpisode = Mathf.Max(0, MaxEpisodeSteps - currentStepInEpisode);
        return envState;
    }

    // --- Reward Handling ---
    public float GetAccumulatedReward()
    {
        // The value includes every tick since the last ClearAccumulatedReward, not just the latest
        // one.
        return currentAccumulatedReward;
    }

    public void ClearAccumulatedReward()
    {
        currentAccumulatedReward = 0f;
    }

    // --- Done State Handling ---
    public bool IsDone()
    {
        return currentDoneState;
    }

    // --- Step and Reset ---
    public void Step(float[] actionValues)
    {
        // While done, actions are ignored until ResetEnvironment clears the flag.
        if (currentDoneState)
        {
            return;
        }
        if (agent != null)
        {
            agent.SetContinuousAction(actionValues);
        }
    }

    public void ResetEnvironment(float? proximityFactor)
    {
        // Latching done keeps FixedUpdate and Step idle when there is no agent.
        if (agent == null)
        {
            Debug.LogError($"Env {EnvId}: Agent is null, cannot reset environment properly.");
            currentDoneState = true;
            return;
        }

        // The agent always respawns at the platform center, raised by agentSpawnY, with a random
        // yaw.
        Vector3 agentResetPos = transform.position + new Vector3(0, agentSpawnY, 0);
        
        Quaternion agentResetRot = Quaternion.Euler(0, Random.Range(0f, 360f), 0f);
        
        agent.ResetAgentState(agentResetPos, agentResetRot);

        // 将目标默认放置在平台上
        RandomlyPlaceTarget(proximityFactor);

        // Resetting clears the reward, so a caller must read the terminal step's reward before
        // calling reset.
        currentDoneState = false;
        currentStepInEpisode = 0;
        ClearAccumulatedReward();
    }

    // --- Helper Methods ---
    private Vector3 GetRandomXZOnPlatformUnpadded(float localYValue) // localYValue 是点相对于平台的Y偏移
    {
        // Points can land right at the platform edge; RandomlyPlaceTarget applies the padding
        // afterwards.
        float halfW = platformSize.x / 2f;
        float halfD = platformSize.y / 2f;
        float randomX = Random.Range(-halfW, halfW);
        float randomZ = Random.Range(-halfD, halfD);
        
        return new Vector3(randomX, localYValue, randomZ);
    }

    private void RandomlyPlaceTarget(float? proximityFactor)
    {
        if (target == null || agent == null)
        {
            Debug.LogWarning($"Env {EnvId}: Cannot place target, agent or target reference is missing.");
            return;
        }

        // 获取目标自身的半径（取X轴缩放的一半）
        float targetCoinRadius = target.localScale.x * 0.5f;
        // The radius is half the X scale. For example, a scale of 1 gives 0.5, so with the default
        // padding the center keeps 1.0 from each edge.
        if (targetCoinRadius <= 0f) targetCoinRadius = 0.1f; // 防止半径为0导致的问题

        // 金币中心与平台边缘之间需要保留的距离
        float minCenterDistanceFromEdge = spawnPadding + targetCoinRadius;

        float chosenX, chosenZ;

        // 金币中心与环境中心之间的最小距离
        float minAbsoluteDistanceFromEnvCenter = 1f;

        // Proximity mode places the target on a circle whose radius is interpolated between 1 and
        // the largest radius that fits. For example, a 50x50 platform with a 1.0 edge margin gives
        // a maximum of 24, and a factor of 0.5 gives a distance of 12.5.
        if (proximityFactor.HasValue)
        {
            float clampedPFNorm = Mathf.Clamp01(proximityFactor.Value);

            // 先求出最大可能的放置半径，然后根据proximityFactor缩放
            float actualMaxPlacementRadius = Mathf.Min(platformSize.x, platformSize.y) / 2f - minCenterDistanceFromEdge;
            actualMaxPlacementRadius = Mathf.Max(minAbsoluteDistanceFromEnvCenter, actualMaxPlacementRadius); // 确保不小于最小距离

            float currentDistance = 0f;
            // Once the usable radius collapses to 1, any positive factor gives a distance of 1. A
            // factor of 0 gives the same through Lerp.
            if (actualMaxPlacementRadius <= minAbsoluteDistanceFromEnvCenter && clampedPFNorm > 0f)
            {
                // 如果平台太小，最大放置半径不大于最小距离，则使用最小距离
                Debug.LogWarning($"Env {EnvId}: Platform might be too small for varied target distances with current padding/radius. Target will spawn near min distance.");
                currentDistance = minAbsoluteDistanceFromEnvCenter;
            }
            else
            {
                currentDistance = Mathf.Lerp(minAbsoluteDistanceFromEnvCenter, actualMaxPlacementRadius, clampedPFNorm);
            }

            // The radius comes from the shorter side, so the circle stays inside the padded
            // rectangle.
            float randomAngle = Random.Range(0f, Mathf.PI * 2f);
            chosenX = Mathf.Cos(randomAngle) * currentDistance;
            chosenZ = Mathf.Sin(randomAngle) * currentDistance;
        }
        else
        {
            Vector3 randomPoint = GetRandomXZOnPlatformUnpadded(0f);
            // 确保目标不会离环境中心太近
            int attempts = 0;
            // This retries up to 20 times. After that the last sample is kept even if it lies
            // within 1 unit of the center.
            while (new Vector2(randomPoint.x, randomPoint.z).magnitude < minAbsoluteDistanceFromEnvCenter && attempts < 20)
            {
                randomPoint = GetRandomXZOnPlatformUnpadded(0f);
                attempts++;
            }
            chosenX = randomPoint.x;
            chosenZ = randomPoint.z;
        }

        // Clamping mainly affects uniform placement, which ignores padding. A limit floored at 0
        // pins that axis to the center on a tiny platform.
        float finalMaxAllowedX = (platformSize.x / 2f) - minCenterDistanceFromEdge;
        float finalMaxAllowedZ = (platformSize.y / 2f) - minCenterDistanceFromEdge;
        finalMaxAllowedX = Mathf.Max(0f, finalMaxAllowedX); // 确保不为负
        finalMaxAllowedZ = Mathf.Max(0f, finalMaxAllowedZ);

        chosenX = Mathf.Clamp(chosenX, -finalMaxAllowedX, finalMaxAllowedX);
        chosenZ = Mathf.Clamp(chosenZ, -finalMaxAllowedZ, finalMaxAllowedZ);

        // 加上平台中心的世界坐标来得到最终世界坐标
        Vector3 envCenterWorldPos = transform.position;
        target.position = new Vector3(
            envCenterWorldPos.x + chosenX,
            envCenterWorldPos.y + targetSpawnY,
            envCenterWorldPos.z + chosenZ
        );
    }
}
