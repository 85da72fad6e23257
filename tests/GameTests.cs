/*
 * Checks the game through the console's own path: each test loads a level, plays commands as
 * Program.Play does, then asserts on the player, the pool, the Manager and named objects. Because
 * Manager.m, Pooler.pooler and the object list are static, every Play call first reloads a level,
 * which destroys all objects from the previous one.
 */
using UnityEngine;
using Xunit;

// One class: the game's state is static:
public class GameTests
{
    // Load a level, then the console's commands:
    static Player Play(int level, params string[] commands)
    {
        // Reloading here gives every call, even within one test, a fresh player and pool.
        Level.Load(level);
        foreach (string command in commands)
        {
            Program.Play(command);
        }
        return GameObject.Find("Player").GetComponent<Player>();
    }

    static Transform Find(string name) => GameObject.Find(name).transform;

    /// <summary>
    /// Counts the active pooled cubes, the same trail that State prints.
    /// </summary>
    static int Trail() => System.Array.FindAll(Pooler.pooler.cubes, c => c.activeInHierarchy).Length;

    [Fact]
    public void FirstTapStartsThePlayer()
    {
        Player player = Play(1, "tap");
        Assert.True(player.GetComponent<ConstantForce>().enabled);
        Assert.False(player.circle.activeInHierarchy || player.hand.activeInHierarchy);
    }

    [Fact]
    public void TapsTurnThePlayerButNotOnUI()
    {
        Assert.Equal(-90, Play(1, "tap", "tap").transform.rotation.eulerAngles.y);
        Assert.Equal(0, Play(1, "tap", "tap", "tap", "tap ui").transform.rotation.eulerAngles.y);
    }

    [Fact]
    public void FramesLeaveATrailUntilThePoolIsUsedUp()
    {
        Transform player = Play(1, "tap", "tap").transform;
        Transform last = Pooler.pooler.last.transform;
        // After the turning tap, the newest trail cube sits exactly where the player is and faces
        // the same way.
        Assert.Equal((player.position, player.rotation), (last.position, last.rotation));
        // Seventy frames outlast the 30 pooled cubes, after which last is expected to be null.
        Program.Play("run 70");
        Assert.Null(Pooler.pooler.last);
    }

    [Fact]
    public void EachLevelHasItsCubeAndOnePooler()
    {
        float[] scales = { 0.4f, 0.55f, 0.13f, 0.13f, 0.12f };
        for (int level = 1; level <= 5; level++)
        {
            Play(level);
            float s = scales[level - 1];
            Assert.Equal(new Vector3(s, s, s), Pooler.pooler.cube.transform.localScale);
            Assert.Same(Pooler.pooler.materials[level - 1], Pooler.pooler.cube.GetComponent<Renderer>().material);
        }
        // Still 30 cubes with none active after five loads, since each Load destroys the previous
        // level's objects.
        Assert.Equal((30, 0), (Pooler.pooler.cubes.Length, Trail()));

        Pooler first = Pooler.pooler;
        Pooler second = new GameObject("Pooler").AddComponent<Pooler>();
        second.gameObject.SendMessage("Awake");
        // The second Pooler is expected to be destroyed by its own Awake, so == null holds through
        // the destroyed check, while the first stays Pooler.pooler.
        Assert.True(second == null && first == Pooler.pooler);
    }

    [Fact]
    public void TouchedTileMovesToItsTarget()
    {
        // Five frames put Tile near y -0.82 (0.1 of the remaining distance each Update);
        // Platform's Animasion is never enabled, so it stays at 0.
        Play(1, "touch Wall", "touch Tile", "run 5");
        Assert.InRange(Find("Tile").position.y, -1.9f, -0.1f);
        Assert.Equal(0, Find("Platform").position.y);
    }

    [Fact]
    public void CrownSitsOnThePlayerAsTheLevelSays()
    {
        Player player = Play(2, "touch Crown");
        Assert.Same(player.transform, Find("Crown").parent);
        Assert.Equal((new Vector3(0, 0.5f, 0), new Vector3(650, 650, 650)), (Find("Crown").localPosition, Find("Crown").localScale));
        Play(4, "touch Crown");
        Assert.Equal(new Vector3(-0.03f, 0.53f, 0.03f), Find("Crown").localPosition);
    }

    [Fact]
    public void WinPointCompletesTheLevelUnlessTheGameIsOver()
    {
        Player player = Play(1, "tap", "run 3", "touch WinPoint", "run 10");
        Assert.True(player.GetComponent<AudioSource>().isPlaying && !Camera.main.GetComponent<AudioSource>().enabled);
        Assert.True(Manager.m.isLevelComplete && Manager.m.levelCompleteUI.activeInHierarchy);
        Assert.Equal(2, Trail());
        // Hitting the Wall first ends the game, so the WinPoint touched after it must not complete
        // the level.
        Play(1, "hit Wall", "touch WinPoint");
        Assert.False(Manager.m.isLevelComplete);
    }

    [Fact]
    public void WallEndsTheGameUnlessTheLevelIsComplete()
    {
        Player player = Play(1, "tap", "run 5", "hit Wall");
        Assert.Equal(player.transform.position, player.endCubePosition);
        Assert.False(Manager.m.isCameraFollow);
        Assert.True(Manager.m.isGameOver && Manager.m.gameOverUI.activeInHierarchy);
        Play(1, "touch WinPoint", "hit Wall");
        Assert.False(Manager.m.isGameOver || Manager.m.gameOverUI.activeInHierarchy);
    }

    [Fact]
    public void CameraFollowsThePlayerUntilCameraFollow()
    {
        Player player = Play(1, "tap", "run 10");
        // The camera keeps the offset (0, 5, -5) that Manager.Start took with the player at the
        // origin.
        Assert.Equal(player.transform.position + new Vector3(0, 5, -5), Find("Main Camera").position);
        Program.Play("touch CameraFollow");
        Program.Play("run 10");
        // The tap frame checks the force before Update enables it, so ten frames move the player
        // to z 1 and the camera stopped at (0, 5, -4).
        Assert.Equal(new Vector3(0, 5, -4), Find("Main Camera").position);
    }
}
