/*
 * Checks the agent's driving rules by running the physics step on the agent's own object, then
 * comparing its position and heading with distances worked out by hand from a speed of 5 units per
 * second and the 0.02 s fixed step. Each case starts from an agent that has run its first step, so
 * Start has happened, and has then been put back at the origin facing +Z.
 */
using UnityEngine;
using Xunit;

public class AgentControllerTests
{
    /// <summary>
    /// An agent of a started scene, set at the origin facing +Z; stepping its own object alone
    /// leaves the episode rules out.
    /// </summary>
    private static AgentController StartedAgent()
    {
        PathfindingEnvController env = Program.BuildEnvironment();
        // The first step runs Start on the agent and on the environment, and may move the agent;
        // the reset that follows puts the agent back.
        PlayerLoop.FixedStep(env.gameObject);
        env.agent.ResetAgentState(Vector3.zero, Quaternion.identity);
        return env.agent;
    }

    private static void AssertAt(AgentController agent, float x, float z)
    {
        // Four decimal places absorb float rounding. Y must stay 0 because the Rigidbody here
        // applies no gravity.
        Assert.Equal(x, agent.transform.position.x, 4);
        Assert.Equal(0f, agent.transform.position.y, 4);
        Assert.Equal(z, agent.transform.position.z, 4);
    }

    [Fact]
    public void ForwardActionMovesMoveSpeedTimesTheStepAlongTheHeading()
    {
        AgentController agent = StartedAgent();
        agent.SetContinuousAction(new[] { 1f, 0f });

        // One action drives both steps, because it is kept until it is replaced.
        PlayerLoop.FixedStep(agent.gameObject);
        PlayerLoop.FixedStep(agent.gameObject);

        // Two steps at 5 units per second over 0.02 s each: 2 × 0.1 = 0.2 along +Z.
        AssertAt(agent, 0f, 2 * 5f * 0.02f);
    }

    [Fact]
    public void ReverseMovesAtTheBackwardSpeedMultiplier()
    {
        AgentController agent = StartedAgent();
        agent.SetContinuousAction(new[] { -1f, 0f });

        PlayerLoop.FixedStep(agent.gameObject);

        // Full reverse: 5 × 0.5 × 0.02 = 0.05 backwards along Z.
        AssertAt(agent, 0f, -5f * 0.5f * 0.02f);
    }

    /// <summary>
    /// Out-of-range values act as full speed and a full turn; the move uses the heading from
    /// before the turn.
    /// </summary>
    [Theory]
    [InlineData(0f, 1f, 0f, 3.6f)]
    [InlineData(4f, -9f, 0.1f, -3.6f)]
    public void TurnIsTurnSpeedTimesTheStepAndActionsAreClamped(float forward, float turn, float expectedZ, float expectedDegrees)
    {
        AgentController agent = StartedAgent();
        agent.SetContinuousAction(new[] { forward, turn });

        PlayerLoop.FixedStep(agent.gameObject);

        AssertAt(agent, 0f, expectedZ);
        // A turn of θ about Y maps +Z to (sin θ, 0, cos θ). The 3.6 degrees is 180 degrees per
        // second over the 0.02 s step.
        float radians = expectedDegrees * Mathf.PI / 180f;
        Assert.Equal(Mathf.Sin(radians), agent.transform.forward.x, 4);
        Assert.Equal(Mathf.Cos(radians), agent.transform.forward.z, 4);
    }

    [Theory]
    [InlineData(null)]
    [InlineData(new[] { 1f })]
    public void MissingOrShortActionStopsTheAgent(float[] action)
    {
        AgentController agent = StartedAgent();
        // The full action is set first, so the test fails if a null or one-value action keeps it
        // instead of stopping the agent.
        agent.SetContinuousAction(new[] { 1f, 1f });
        agent.SetContinuousAction(action);

        PlayerLoop.FixedStep(agent.gameObject);

        AssertAt(agent, 0f, 0f);
        Assert.Equal(1f, agent.transform.forward.z, 4);
    }

    [Fact]
    public void PlayerAxesPastTheDeadZoneOverrideTheAi()
    {
        AgentController agent = StartedAgent();
        agent.allowPlayerInput = true;
        agent.SetContinuousAction(new[] { -1f, 0f });
        try
        {
            // The full Vertical axis moves the agent 0.1 forward, even though the AI asks for
            // reverse.
            Input.SetAxis("Vertical", 1f);
            PlayerLoop.FixedStep(agent.gameObject);
            AssertAt(agent, 0f, 0.1f);

            // 0.005 lies inside the dead zone, so the AI's reverse applies and takes 0.05 off the
            // 0.1.
            Input.SetAxis("Vertical", 0.005f);
            PlayerLoop.FixedStep(agent.gameObject);
            AssertAt(agent, 0f, 0.05f);
        }
        finally
        {
            // Input's axes are static and shared by every test, so this axis is zeroed whatever
            // the outcome.
            Input.SetAxis("Vertical", 0f);
        }
    }

    [Fact]
    public void WithoutARigidbodyTheAgentDisablesItself()
    {
        // A bare object, with no Rigidbody and no environment above it.
        GameObject gameObject = new GameObject("Agent");
        AgentController agent = gameObject.AddComponent<AgentController>();

        PlayerLoop.FixedStep(gameObject);

        Assert.False(agent.enabled);
        // The velocity observation still reads three zeros when there is no Rigidbody behind it.
        Assert.Equal(new System.Collections.Generic.List<float> { 0f, 0f, 0f }, agent.GetAgentObservation().Velocity);
    }
}
