/*
 * Drives one environment at a time with actions and physics steps, and checks its episode rules:
 * reaching the target, the step limit, leaving the bounds, and where a reset puts the agent and
 * the target. Nothing clears the reward here, as TrainingManager does after each batch, so every
 * expected total is 0.005 per step taken plus whatever the episode's end adds.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PathfindingEnvControllerTests
{
    /// <summary>
    /// A started environment away from the origin, in a fresh episode whose target lies at the
    /// platform's far rim, with the agent facing +Z.
    /// </summary>
    private static PathfindingEnvController StartedEnvironment()
    {
        PathfindingEnvController env = Program.BuildEnvironment();
        // Placing the environment away from the origin makes any check done in world coordinates,
        // rather than relative to the environment, come out wrong.
        env.transform.position = new Vector3(100f, 10f, -40f);
        // Runs Start on the controller and the agent before the reset.
        PlayerLoop.FixedStep(env.gameObject);
        env.ResetEnvironment(1f);
        env.agent.ResetAgentState(env.agent.transform.position, Quaternion.identity);
        return env;
    }

    private static int StepUntilDone(PathfindingEnvController env, int limit)
    {
        int steps = 0;
        // The limit makes a rule that never fires fail the assertion instead of hanging the test.
        while (!env.IsDone() && steps < limit)
        {
            PlayerLoop.FixedStep(env.gameObject);
            steps++;
        }
        return steps;
    }

    private static float DistanceFromCentreXZ(PathfindingEnvController env, Vector3 point)
    {
        // Height is left out because the target sits at a different height from the agent.
        return new Vector2(point.x - env.transform.position.x, point.z - env.transform.position.z).magnitude;
    }

    [Fact]
    public void AgentDrivenToTheTargetEndsTheEpisodeWithTheReward()
    {
        PathfindingEnvController env = StartedEnvironment();
        // The target is straight ahead of the agent, 3 units out and half a unit up.
        env.target.position = env.transform.position + new Vector3(0f, 0.5f, 3f);

        // Step sets the action once, and the physics steps below keep applying it at 0.1 per step.
        env.Step(new[] { 1f, 0f });
        int steps = StepUntilDone(env, 100);

        Assert.True(env.IsDone());
        // 16 to 18 steps is 1.6 to 1.8 units of travel, so the episode ends before the agent
        // reaches the target's exact spot.
        Assert.InRange(steps, 16, 18);
        // After 17 steps, for example: 10 − 17 × 0.005 = 9.915.
        Assert.Equal(10f - 0.005f * steps, env.GetAccumulatedReward(), 4);
    }

    /// <summary>
    /// A limit under 10 is raised to 10; once done, neither Step nor the physics step changes
    /// anything until a reset.
    /// </summary>
    [Fact]
    public void MaxEpisodeStepsEndsTheEpisodeAndThenNothingBuildsUp()
    {
        PathfindingEnvController env = StartedEnvironment();
        env.MaxEpisodeSteps = 3;

        // Ten steps are taken because the limit of 3 is raised to 10.
        Assert.Equal(10, StepUntilDone(env, 100));
        // Ten step penalties of 0.005 plus −2 for running out of steps: −2.05.
        Assert.Equal(-0.005f * 10 - 2f, env.GetAccumulatedReward(), 4);

        Vector3 agentPosition = env.agent.transform.position;
        // Once the episode is done, neither this action nor the physics step below may move the
        // agent or add a penalty.
        env.Step(new[] { 1f, 0f });
        PlayerLoop.FixedStep(env.gameObject);
        Assert.Equal(agentPosition, env.agent.transform.position);
        Assert.Equal(-0.005f * 10 - 2f, env.GetAccumulatedReward(), 4);
    }

    /// <summary>
    /// Bounds are checked on each axis separately. The last case lies 26.9 out on both X and Z,
    /// about 38 from the centre, and still counts as inside, while 27.1 on a single axis is
    /// outside. A drop of more than 5 below the centre counts as falling.
    /// </summary>
    [Theory]
    [InlineData(27.1f, 1f, 0f, true)]
    [InlineData(0f, 1f, -27.1f, true)]
    [InlineData(0f, -5.1f, 0f, true)]
    [InlineData(26.9f, -4.9f, 26.9f, false)]
    public void LeavingThePlatformsBoundsOrFallingEndsTheEpisode(float x, float y, float z, bool expectedDone)
    {
        PathfindingEnvController env = StartedEnvironment();
        env.target.position = env.transform.position;
        env.agent.transform.position = env.transform.position + new Vector3(x, y, z);

        PlayerLoop.FixedStep(env.gameObject);

        Assert.Equal(expectedDone, env.IsDone());
        // Ending the episode costs −5 on top of the step's −0.005.
        Assert.Equal(expectedDone ? -5.005f : -0.005f, env.GetAccumulatedReward(), 4);
    }

    [Fact]
    public void ResetPlacesTheAgentAtTheCentreAndTheTargetAtTheProximityDistance()
    {
        PathfindingEnvController env = StartedEnvironment();
        env.Step(new[] { 1f, 1f });
        env.agent.GetComponent<Rigidbody>().linearVelocity = new Vector3(1f, 0f, 0f);
        // This step moves and turns the agent and adds a penalty, and the reset must undo all of
        // it.
        PlayerLoop.FixedStep(env.gameObject);

        env.ResetEnvironment(0.5f);

        Vector3 centre = env.transform.position;
        Assert.Equal(new List<float> { centre.x, centre.y + 1f, centre.z }, env.agent.GetAgentObservation().Position);
        Assert.Equal(new List<float> { 0f, 0f, 0f }, env.agent.GetAgentObservation().Velocity);
        Assert.Equal(centre.y + 0.5f, env.target.position.y);
        // Factor 0.5 gives Lerp(1, 24, 0.5) = 12.5 from the centre, checked to three decimals.
        Assert.Equal(Mathf.Lerp(1f, 24f, 0.5f), DistanceFromCentreXZ(env, env.target.position), 3);
        Assert.False(env.IsDone());
        Assert.Equal(0f, env.GetAccumulatedReward());
        // The reset gives the new episode its full 1000 steps.
        Assert.Equal(1000, env.GetCurrentEnvironmentState().RemainingStepsInEpisode);

        // The agent keeps no input from the last episode.
        Vector3 agentPosition = env.agent.transform.position;
        PlayerLoop.FixedStep(env.gameObject);
        Assert.Equal(agentPosition, env.agent.transform.position);
    }

    [Fact]
    public void ResetWithoutAFactorPlacesTheTargetAnywhereOnThePaddedPlatform()
    {
        PathfindingEnvController env = StartedEnvironment();
        float leastDistance = float.MaxValue;
        // Two hundred draws with no factor. Each one must lie within ±24 of the centre on both X
        // and Z.
        for (int i = 0; i < 200; i++)
        {
            env.ResetEnvironment(null);
            Vector3 offset = env.target.position - env.transform.position;
            Assert.InRange(offset.x, -24f, 24f);
            Assert.InRange(offset.z, -24f, 24f);
            leastDistance = Mathf.Min(leastDistance, DistanceFromCentreXZ(env, env.target.position));
        }
        // None of the draws may land within 1 of the centre.
        Assert.True(leastDistance > 1f);
    }

    [Fact]
    public void StateGivesDistanceDirectionAndRemainingSteps()
    {
        PathfindingEnvController env = StartedEnvironment();
        // A 3-4-5 offset in XZ: distance 5, direction 3/5 = 0.6 and −4/5 = −0.8.
        env.target.position = env.agent.transform.position + new Vector3(3f, 0f, -4f);
        // No action has been set since the reset, so these two steps leave the agent where it is
        // while the count goes from 1000 to 998.
        PlayerLoop.FixedStep(env.gameObject);
        PlayerLoop.FixedStep(env.gameObject);

        EnvironmentStateData state = env.GetCurrentEnvironmentState();

        Assert.Equal(5f, state.DistanceToTarget, 4);
        Assert.Equal(0.6f, state.RelativeDirectionToTarget[0], 4);
        Assert.Equal(-0.8f, state.RelativeDirectionToTarget[1], 4);
        Assert.Equal(998, state.RemainingStepsInEpisode);
        Assert.Equal(env.target.position.x, state.TargetData.Position[0]);
    }
}
