/*
 * Runs the whole player through Program.Main on a background task and plays the trainer against it
 * over loopback TCP. Serialization, the exchange made on each physics step, resets and quitting
 * are all checked as a trainer sees them. Each test alternates ReadBatch and Send in strict order,
 * because the player blocks on every answer before it sends the next batch. Disposing the Trainer
 * closes the socket and waits for Main to return.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using MessagePack;
using Xunit;

public class TrainingManagerTests
{
    /// <summary>
    /// Plays the Python trainer's part on the loopback against the player as its Main runs it:
    /// each batch is read as plain maps, as msgpack's Unpacker reads it, and answered with plain
    /// maps holding doubles, as Python packs its floats.
    /// </summary>
    private sealed class Trainer : IDisposable
    {
        private readonly Task player;
        private readonly TcpClient client;
        private readonly MessagePackStreamReader reader;

        public Trainer(int environmentCount)
        {
            // Port 0 lets the OS pick a free port. The probe is stopped at once so the player can
            // listen on that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            // Main does not return until the player quits, so it runs on its own task. Its first
            // physics step waits in TrainingManager.Start for this connection.
            player = Task.Run(() => Program.Main(new[] { environmentCount.ToString(), port.ToString() }));
            // The player may not be listening yet, so the connection is retried every 20 ms.
            while (client == null)
            {
                try
                {
                    // Once the player task has ended, the filter no longer catches the error, so
                    // the connection failure surfaces instead of looping forever.
                    client = new TcpClient("127.0.0.1", port);
                }
                catch (SocketException) when (!player.IsCompleted)
                {
                    Thread.Sleep(20);
                }
            }
            // Messages carry no length prefix, so the stream reader splits them at MessagePack
            // boundaries.
            reader = new MessagePackStreamReader(client.GetStream());
        }

        public Dictionary<object, object>[] ReadBatch()
        {
            using CancellationTokenSource timeout = new CancellationTokenSource(TimeSpan.FromSeconds(30));
            // Value throws if the player closes the stream first. The 30 s token keeps a silent
            // player from hanging the test.
            ReadOnlySequence<byte> message = reader.ReadAsync(timeout.Token).AsTask().GetAwaiter().GetResult().Value;
            // Without a resolver, maps come back as object-keyed dictionaries and arrays come back
            // as object[].
            Dictionary<object, object> batch = MessagePackSerializer.Deserialize<Dictionary<object, object>>(message);
            return ((object[])batch["envDataList"]).Cast<Dictionary<object, object>>().ToArray();
        }

        public void Send(params Dictionary<string, object>[] actions)
        {
            // The keys are the wire names the player reads: actionsList here, and envId, action
            // and nextResetProximityFactor inside each entry.
            MessagePackSerializer.Serialize(client.GetStream(), new Dictionary<string, object> { ["actionsList"] = actions });
        }

        /// <summary>
        /// Closing the connection makes the player quit, so its Main returns.
        /// </summary>
        public void Dispose()
        {
            // The player's read then ends or fails, Exchange returns null, and Application.Quit
            // raises quitting, which ends Main's loop.
            client.Close();
            Assert.True(player.Wait(TimeSpan.FromSeconds(30)));
        }
    }

    private static Dictionary<string, object> Action(object envId, double forward, double turn)
    {
        // envId is an object so a test can send back the value exactly as it was read from a
        // batch.
        return new Dictionary<string, object> { ["envId"] = envId, ["action"] = new[] { forward, turn } };
    }

    private static Dictionary<object, object> Observation(Dictionary<object, object> entry)
    {
        return (Dictionary<object, object>)entry["observation"];
    }

    private static float[] Position(Dictionary<object, object> entry, string of)
    {
        object[] position = (object[])((Dictionary<object, object>)Observation(entry)[of])["position"];
        // Convert.ToSingle accepts whichever numeric type each value was packed as.
        return position.Select(Convert.ToSingle).ToArray();
    }

    private static float DistanceXZ(float[] a, float[] b)
    {
        // Y is left out because the agent and the target sit at different heights.
        return (float)Math.Sqrt((a[0] - b[0]) * (a[0] - b[0]) + (a[2] - b[2]) * (a[2] - b[2]));
    }

    private static int RemainingSteps(Dictionary<object, object> entry)
    {
        return Convert.ToInt32(Observation(entry)["remainingStepsInEpisode"]);
    }

    [Fact]
    public void TrainerReadsEveryEnvironmentAndDrivesItsAgent()
    {
        using Trainer trainer = new Trainer(2);

        Dictionary<object, object>[] first = trainer.ReadBatch();
        Assert.Equal(2, first.Length);
        for (int i = 0; i < first.Length; i++)
        {
            // Ids follow the order in which the manager finds the environments under the scene
            // root, which is the order they were built.
            Assert.Equal(i, Convert.ToInt32(first[i]["envId"]));
            // The first batch goes out before any action has arrived, so every environment still
            // shows its full 1000 steps and no reward.
            Assert.Equal(1000, RemainingSteps(first[i]));
            // BuildScene places environment i at i × 2 × platform width. Spacing of 100 means a
            // width of 50, and the agent spawns 1 above the centre.
            Assert.Equal(new[] { i * 100f, 1f, 0f }, Position(first[i], "agentData"));
            Assert.Equal(0f, Convert.ToSingle(first[i]["reward"]));
        }

        trainer.Send(Action(0, 1.0, 0.0), Action(1, 1.0, 0.0));
        Dictionary<object, object>[] second = trainer.ReadBatch();
        for (int i = 0; i < second.Length; i++)
        {
            Assert.Equal(999, RemainingSteps(second[i]));
            // One step at full forward moves the agent 5 × 0.02 = 0.1.
            Assert.Equal(0.1f, DistanceXZ(Position(first[i], "agentData"), Position(second[i], "agentData")), 4);
            // Only a target that happened to lie within reach of the spawn adds its reward.
            float reachedReward = (bool)second[i]["isDone"] ? 10f : 0f;
            Assert.Equal(reachedReward - 0.005f, Convert.ToSingle(second[i]["reward"]), 4);
        }
    }

    [Fact]
    public void DoneEnvironmentIsResetByItsNextActionAtTheProximityFactorSent()
    {
        using Trainer trainer = new Trainer(1);
        Dictionary<object, object> entry = trainer.ReadBatch()[0];
        // Up to 1000 rounds, so the loop ends whether the target, the bounds or the step limit of
        // 1000 ends the episode.
        for (int step = 0; step < 1000 && !(bool)entry["isDone"]; step++)
        {
            trainer.Send(Action(0, 1.0, 0.0));
            entry = trainer.ReadBatch()[0];
            // Each batch carries the reward since the last one: one step's penalty until the end.
            if (!(bool)entry["isDone"])
            {
                Assert.Equal(-0.005f, Convert.ToSingle(entry["reward"]), 4);
            }
        }
        Assert.True((bool)entry["isDone"]);

        // The reset action itself is zero, so the agent stays on the spawn point it is placed at.
        Dictionary<string, object> reset = Action(0, 0.0, 0.0);
        reset["nextResetProximityFactor"] = 0.5;
        trainer.Send(reset);
        entry = trainer.ReadBatch()[0];

        Assert.False((bool)entry["isDone"]);
        // The step that resets the environment also counts against the new episode, leaving 999.
        Assert.Equal(999, RemainingSteps(entry));
        // Environment 0 sits at the origin, so its agent spawns at (0, 1, 0).
        Assert.Equal(new[] { 0f, 1f, 0f }, Position(entry, "agentData"));
        // Factor 0.5 gives Lerp(1, 24, 0.5) = 12.5 between the centred agent and the target.
        Assert.Equal(12.5f, DistanceXZ(Position(entry, "agentData"), Position(entry, "targetData")), 3);
    }

    /// <summary>
    /// Actions may leave out environments; keys the scripts don't know are skipped; a factor sent
    /// as nil or left out places the target uniformly, so not at factor 0's distance of 1.
    /// </summary>
    [Fact]
    public void WireRulesThatATrainerReliesOn()
    {
        using Trainer trainer = new Trainer(2);
        Dictionary<object, object>[] batch = trainer.ReadBatch();
        // Done environments are sent no action, and the manager resets an environment only when an
        // action names it. They therefore stay done while the others keep running. The extra
        // policy key is one that no script reads.
        for (int step = 0; step < 1000 && !batch.All(entry => (bool)entry["isDone"]); step++)
        {
            trainer.Send(batch.Where(entry => !(bool)entry["isDone"])
                .Select(entry => new Dictionary<string, object> { ["policy"] = "unknown", ["envId"] = entry["envId"], ["action"] = new[] { 1.0, 0.0 } })
                .ToArray());
            batch = trainer.ReadBatch();
        }
        Assert.All(batch, entry => Assert.True((bool)entry["isDone"]));

        // Environment 0 gets an explicit nil factor, and environment 1 gets no factor at all.
        Dictionary<string, object> nilFactor = Action(0, 0.0, 0.0);
        nilFactor["nextResetProximityFactor"] = null;
        trainer.Send(nilFactor, Action(1, 0.0, 0.0));
        batch = trainer.ReadBatch();

        Assert.All(batch, entry =>
        {
            Assert.False((bool)entry["isDone"]);
            float distance = DistanceXZ(Position(entry, "agentData"), Position(entry, "targetData"));
            // The XZ distance is measured from the agent, which has just spawned at the centre;
            // the tolerance is 1e-3.
            Assert.True(Math.Abs(distance - 1f) > 1e-3f, $"target at {distance} from the centre");
        });
    }
}
