/*
 * Checks the gameplay world around the player. This covers how shots set the animal's agent and
 * patrol going and at what speeds, that a destroyed animal ignores shots, that waypoints take the
 * ground height, the ragdoll's starting velocities, and the view check's cast. The random seed is
 * fixed at 7 before the scene is built, so the animal's state choices repeat from run to run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests {
    readonly Gameplay game;

    public WorldTests() {
        Host.NewScene();
        Random.InitState(7);
        game = Scenes.BuildGameplay();
        Host.Frame();
    }

    NavMeshAgent Agent { get { return game.animal.GetComponent<NavMeshAgent>(); } }
    Patrol Patrol { get { return game.animal.GetComponent<Patrol>(); } }

    // The animal's state at twelve 5-second ticks after the shots: its agent's speed, or 0 while
    // the agent is off.
    float[] StatesAfter(int shots) {
        for (int i = 0; i < shots; i++) {
            game.player.ShootButtonPressed();
        }
        // A sorted set keeps each distinct state once in ascending order, so the result compares
        // directly with arrays such as {0, 2, 4}. At every tick the agent and patrol must be on or
        // off together.
        SortedSet<float> states = new SortedSet<float>();
        for (int tick = 0; tick < 12; tick++) {
            Host.Run(5);
            Assert.Equal(Agent.enabled, Patrol.enabled);
            states.Add(Agent.enabled ? Agent.speed : 0);
        }
        return states.ToArray();
    }

    [Fact]
    public void ShotsSetTheAnimalMovingTowardAWaypointAtTheNextTick() {
        game.player.ShootButtonPressed();
        // The agent stays off until the next frame, then walks at 2 or 4 toward the first
        // waypoint. One second later the gap has shrunk by its speed, within 0.1.
        Assert.False(Agent.enabled);
        Host.Run(0.1f);
        Assert.True(Agent.enabled && Patrol.enabled);
        Assert.Contains(Agent.speed, new[] { 2f, 4f });
        Vector3 waypoint = Patrol.waypoints[0].position;
        float before = (waypoint - game.animal.transform.position).magnitude;
        Host.Run(1);
        Assert.Equal(before - Agent.speed, (waypoint - game.animal.transform.position).magnitude, 0.1);
    }

    [Theory]
    [InlineData(0, new float[] { 0 })]
    [InlineData(5, new float[] { 2, 4 })]
    [InlineData(6, new float[] { 0, 2, 4 })]
    public void TheShotCountDecidesWhichStatesComeUp(int shots, float[] states) {
        Assert.Equal(states, StatesAfter(shots));
    }

    [Fact]
    public void ADestroyedAnimalHearsNoMoreShots() {
        Object.Destroy(game.animal);
        // The captured log of a shot at the destroyed animal must hold no line containing Fired.
        Assert.DoesNotContain("Fired", Program.Capture(game.player.ShootButtonPressed));
    }

    [Fact]
    public void WaypointsTakeTheGroundHeightUnderThem() {
        Transform waypoint = Patrol.waypoints[0];
        Assert.Equal(4.8f, waypoint.position.y, 3);
        // Moving the waypoint to (250, 0, 550) and running a frame lifts it to the ground height
        // of 10 there.
        waypoint.position = new Vector3(250, 0, 550);
        Host.Frame();
        Assert.Equal(10f, waypoint.position.y, 3);
    }

    [Fact]
    public void TheRagdollStartsWithEveryBodyAtTheStartingVelocity() {
        Rigidbody[] bodies = game.ragdoll.gameObject.GetComponentsInChildren<Rigidbody>();
        Assert.Equal(3, bodies.Length);
        Assert.All(bodies, body => Assert.Equal(game.ragdoll.startingVelocity, body.velocity));
    }

    [Fact]
    public void TheViewCheckSeesWhatLiesInItsPathAndLogsWhatIsNearAhead() {
        // Facing its start direction, the view sees the rock but logs nothing for the hill. Turned
        // 90 degrees about y, it sees nothing.
        string log = Program.Capture(Host.Frame);
        Assert.True(game.view.isInView);
        Assert.Contains("InView: Rock", log);
        Assert.DoesNotContain("InView: Hill", log);
        game.view.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        Host.Frame();
        Assert.False(game.view.isInView);
    }
}
