/*
 * Checks two components that make one transform follow another. Each is added through EngineHost
 * with its fields set by name and is then driven frame by frame. MoverToTarget keeps the offset it
 * starts with, while SynchronisePosition copies the target's position in the update mode it is
 * given and skips the Y axis when told to.
 */
using UnityEngine;
using Xunit;

public class FollowTests
{
    public FollowTests()
    {
        EngineHost.Reset();
    }

    [Fact]
    public void MoverToTargetKeepsItsStartOffsetWhileTheTargetMoves()
    {
        var target = new GameObject("Target");
        var follower = new GameObject("Follower");
        follower.transform.position = new Vector3(1f, 2f, -3f);
        EngineHost.AddComponent<MoverToTarget>(follower,
            ("_forMoveTransform", follower.transform), ("_targetTransform", target.transform));
        // The first frame records the offset (1, 2, -3) while the target is still at the origin.
        EngineHost.Frame();

        target.transform.position = new Vector3(10f, 0f, 5f);
        EngineHost.Frame();

        // The target's new position (10, 0, 5) plus the offset (1, 2, -3) gives (11, 2, 2).
        Assert.Equal(new Vector3(11f, 2f, 2f), follower.transform.position);
    }

    [Theory]
    [InlineData("Update", true)]
    [InlineData("LateUpdate", true)]
    [InlineData("FixedUpdate", true)]
    [InlineData("AwakeOnly", false)]
    [InlineData("ForCustomSyncCallsOnly", false)]
    public void SynchronisePositionFollowsOnlyInItsModeAndOnlyOnItsAxes(string mode, bool followsEachFrame)
    {
        var target = new GameObject("Target");
        target.transform.position = new Vector3(1f, 1f, 1f);
        var follower = new GameObject("Follower");
        follower.transform.position = new Vector3(0f, 20f, 0f);
        // Y synchronisation is off, so the follower keeps its height of 20 in every mode.
        var synchroniser = EngineHost.AddComponent<SynchronisePosition>(follower,
            ("_synchronisationType", mode), ("_transformForSynchronisation", target.transform), ("_yAxisSynchronisation", false));
        // Read straight after the component is added, before any frame runs; only AwakeOnly has
        // moved the follower by then, to the target's X and Z.
        Vector3 afterAwake = follower.transform.position;

        target.transform.position = new Vector3(4f, 7f, -2f);
        EngineHost.Frame();

        Assert.Equal(mode == "AwakeOnly" ? new Vector3(1f, 20f, 1f) : new Vector3(0f, 20f, 0f), afterAwake);
        Assert.Equal(followsEachFrame ? new Vector3(4f, 20f, -2f) : afterAwake, follower.transform.position);

        // Clearing the target must leave the follower where it is, so the next frame, with the
        // target moved to zero, changes nothing.
        synchroniser.SetTarget(null);
        target.transform.position = Vector3.zero;
        EngineHost.Frame();
        Assert.Equal(followsEachFrame ? new Vector3(4f, 20f, -2f) : afterAwake, follower.transform.position);
    }
}
