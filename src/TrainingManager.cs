using System.Buffers;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MessagePack;
using MessagePack.Resolvers;
using UnityEngine;

/// <summary>
/// Joins the environments beneath it to the Python trainer: each physics step sends one batch of
/// observations and applies the batch of actions that comes back. The messages are MessagePack
/// maps back to back on the TCP stream, with no length prefix.
/// </summary>
public class TrainingManager : MonoBehaviour
{
    [Header("Trainer Connection")]
    public int port = 5005;

    [Header("Episodes")]
    public int maxEpisodeSteps = 1000;

    private PathfindingEnvController[] environments;
    private MessagePackSerializerOptions options;
    private NetworkStream stream;
    private MessagePackStreamReader reader;

    /// <summary>
    /// Blocks until one trainer connects, so no physics step runs before the trainer can answer it.
    /// </summary>
    void Start()
    {
        environments = GetComponentsInChildren<PathfindingEnvController>();
        for (int i = 0; i < environments.Length; i++)
        {
            environments[i].EnvId = i;
            environments[i].MaxEpisodeSteps = maxEpisodeSteps;
        }

        // The generated resolver knows only the message types; the standard one serves the rest,
        // such as lists of float.
        options = MessagePackSerializerOptions.Standard.WithResolver(
            CompositeResolver.Create(GeneratedMessagePackResolver.Instance, StandardResolver.Instance));

        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Debug.Log($"TrainingManager: waiting for the trainer on 127.0.0.1:{port}");
        stream = listener.AcceptTcpClient().GetStream();
        listener.Stop();
        reader = new MessagePackStreamReader(stream);
    }

    void FixedUpdate()
    {
        BatchDataToPython batch = new BatchDataToPython();
        foreach (PathfindingEnvController env in environments)
        {
            batch.EnvDataList.Add(new SingleEnvDataToPython(env.EnvId, env.GetCurrentEnvironmentState(), env.GetAccumulatedReward(), env.IsDone()));
            env.ClearAccumulatedReward();
        }

        BatchActionFromPython actions = Exchange(batch);
        if (actions == null)
        {
            // The trainer has gone: no more steps are sent, and the player quits.
            enabled = false;
            Application.Quit();
            return;
        }

        foreach (SingleEnvActionFromPython action in actions.ActionsList)
        {
            PathfindingEnvController env = environments[action.EnvId];
            if (env.IsDone())
            {
                env.ResetEnvironment(action.NextResetProximityFactor);
            }
            env.Step(action.Action);
        }
    }

    /// <summary>
    /// Null when the trainer has closed the connection.
    /// </summary>
    private BatchActionFromPython Exchange(BatchDataToPython batch)
    {
        try
        {
            MessagePackSerializer.Serialize(stream, batch, options);
            ReadOnlySequence<byte>? message = reader.ReadAsync(CancellationToken.None).AsTask().GetAwaiter().GetResult();
            return message.HasValue ? MessagePackSerializer.Deserialize<BatchActionFromPython>(message.Value, options) : null;
        }
        catch (IOException)
        {
            return null;
        }
    }
}
