/*
 * Holds MessagePack message types for a stepping loop. An outgoing batch carries, per environment,
 * an observation, a reward and a done flag. An incoming batch carries, per environment, an action
 * array and an optional nullable float. Every type uses string keys, so the serialized maps carry
 * field names. Vectors are flattened into float lists in x, y, z order, or x, y, z, w for
 * rotations. Default constructors fill every list, so a freshly built object serializes no null
 * lists.
 */
using MessagePack;
using System.Collections.Generic;

[MessagePackObject]
public class AgentObservationData
{
    [Key("position")] public List<float> Position { get; set; }
    [Key("rotation")] public List<float> Rotation { get; set; }
    [Key("velocity")] public List<float> Velocity { get; set; }
    [Key("forwardVector")] public List<float> ForwardVector { get; set; }

    public AgentObservationData() {
        Position = new List<float> { 0f, 0f, 0f };
        // Defaults to the identity quaternion, with w = 1, rather than an all-zero quaternion.
        Rotation = new List<float> { 0f, 0f, 0f, 1f };
        Velocity = new List<float> { 0f, 0f, 0f };
        // Defaults to +Z, which is the forward direction of an unrotated Unity transform.
        ForwardVector = new List<float> { 0f, 0f, 1f };
    }
}

[MessagePackObject]
public class TargetObservationData
{
    [Key("position")] public List<float> Position { get; set; }
    public TargetObservationData() {
        Position = new List<float> { 0f, 0f, 0f };
    }
}

[MessagePackObject]
public class EnvironmentStateData
{
    [Key("agentData")] public AgentObservationData AgentData { get; set; }
    [Key("targetData")] public TargetObservationData TargetData { get; set; }
    /// <summary>
    /// Holds two values, the x and z components of the normalized 3D direction. They stay {0, 0}
    /// when agent or target is missing or the two coincide.
    /// </summary>
    [Key("relativeDirectionToTarget")] public List<float> RelativeDirectionToTarget { get; set; }
    [Key("distanceToTarget")] public float DistanceToTarget { get; set; }
    /// <summary>
    /// Set to MaxEpisodeSteps minus the steps already taken, floored at zero.
    /// </summary>
    [Key("remainingStepsInEpisode")] public int RemainingStepsInEpisode { get; set; }

    public EnvironmentStateData() {
        AgentData = new AgentObservationData();
        TargetData = new TargetObservationData();
        RelativeDirectionToTarget = new List<float> { 0f, 0f };
        DistanceToTarget = 0f;
        RemainingStepsInEpisode = 0;
    }
}

/// <summary>
/// Unity发送给Python单个环境的数据
/// </summary>
[MessagePackObject]
public class SingleEnvDataToPython
{
    [Key("envId")] public int EnvId { get; set; }
    [Key("observation")] public EnvironmentStateData Observation { get; set; }
    [Key("reward")] public float Reward { get; set; }
    [Key("isDone")] public bool IsDone { get; set; }

    public SingleEnvDataToPython() {
        Observation = new EnvironmentStateData();
    }

    /// <summary>
    /// Stores the given observation reference as is, including null, so the defaulting of the
    /// parameterless constructor does not apply here.
    /// </summary>
    public SingleEnvDataToPython(int id, EnvironmentStateData obs, float rwd, bool done) {
        EnvId = id;
        Observation = obs;
        Reward = rwd;
        IsDone = done;
    }
}

/// <summary>
/// Unity发送给Python的批量数据
/// 包含所有并行环境的数据
/// </summary>
[MessagePackObject]
public class BatchDataToPython
{
    [Key("envDataList")] public List<SingleEnvDataToPython> EnvDataList { get; set; }

    public BatchDataToPython() {
        EnvDataList = new List<SingleEnvDataToPython>();
    }
}

/// <summary>
/// Python发送给Unity单个环境的动作
/// </summary>
[MessagePackObject]
public class SingleEnvActionFromPython
{
    [Key("envId")] public int EnvId { get; set; }
    [Key("action")] public float[] Action { get; set; }
    /// <summary>
    /// Nullable, so a message can carry no value here. A null value serializes as nil rather than
    /// being dropped from the map.
    /// </summary>
    [Key("nextResetProximityFactor")] public float? NextResetProximityFactor { get; set; }

    public SingleEnvActionFromPython() {
        // An empty array reaches SetContinuousAction as "fewer than two values", which stops the
        // agent.
        Action = new float[0];
    }
    public SingleEnvActionFromPython(int id, float[] act, float? proxFactor = null) {
        EnvId = id;
        Action = act;
        NextResetProximityFactor = proxFactor;
    }
}

/// <summary>
/// Python发送给Unity的批量动作
/// 包含所有需要控制的环境的动作
/// </summary>
[MessagePackObject]
public class BatchActionFromPython
{
    [Key("actionsList")] public List<SingleEnvActionFromPython> ActionsList { get; set; }

    public BatchActionFromPython() {
        ActionsList = new List<SingleEnvActionFromPython>();
    }
}
