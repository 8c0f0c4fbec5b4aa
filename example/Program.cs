// Does the Unity player's part and no more, since Unity is not on these machines: builds in code
// the scene that Unity would load, then runs the stand-in physics step over it until the player
// quits. Usage: Player [environments = 4] [port = 5005]
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        int environmentCount = args.Length > 0 ? int.Parse(args[0]) : 4;
        int port = args.Length > 1 ? int.Parse(args[1]) : 5005;

        bool quitting = false;
        Application.quitting += () => quitting = true;
        GameObject scene = BuildScene(environmentCount, port).gameObject;
        while (!quitting)
        {
            PlayerLoop.FixedStep(scene);
        }
    }

    /// <summary>
    /// The environments lie side by side, two platform widths apart, so their platforms never
    /// overlap; the TrainingManager is added last, above them all.
    /// </summary>
    public static TrainingManager BuildScene(int environmentCount, int port)
    {
        GameObject scene = new GameObject("Training");
        for (int i = 0; i < environmentCount; i++)
        {
            PathfindingEnvController env = BuildEnvironment();
            env.transform.position = new Vector3(i * 2f * env.platformSize.x, 0f, 0f);
            env.transform.SetParent(scene.transform);
        }
        TrainingManager manager = scene.AddComponent<TrainingManager>();
        manager.port = port;
        return manager;
    }

    /// <summary>
    /// The children come before the root's controller, so that its Awake finds them.
    /// </summary>
    public static PathfindingEnvController BuildEnvironment()
    {
        GameObject root = new GameObject("Environment");

        GameObject agent = new GameObject("Agent");
        agent.transform.SetParent(root.transform);
        agent.AddComponent<Rigidbody>();
        agent.AddComponent<AgentController>();

        GameObject target = new GameObject("Target");
        target.transform.SetParent(root.transform);

        return root.AddComponent<PathfindingEnvController>();
    }
}
