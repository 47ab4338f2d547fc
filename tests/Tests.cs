/*
 * Each test drives the scripts through the same Program calls the host uses (Load, Send, Frame,
 * Press), then checks static state and the objects in GameObject.scene. Every test loads its own
 * scene first, because statics and the scene list carry over from whichever test ran before.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scripts share static state, so every test stays in this one class, which xunit runs one test at a time.
public class Tests
{
    /// <summary>
    /// Returns the first T in the loaded scene; with none, indexing the empty array throws.
    /// </summary>
    static T Find<T>() where T : Component => GameObject.FindObjectsOfType<T>()[0];

    [Fact]
    public void SplashAndMainMenuLoadScenesQuitAndOpenThePage()
    {
        Program.Load("Splash");
        // LoadLevel only records the request, so the test loads the next scene itself.
        Program.Send("LoadLevel", "MainMenu");
        Assert.Equal("MainMenu", SceneManager.requested);
        Program.Load("MainMenu");
        Program.Send("LoadLevel", "Arena");
        Assert.Equal("Arena", SceneManager.requested);
        Program.Send("QuitGame");
        Assert.True(Application.quitAsked);
        Program.Send("LoadURL");
        Assert.Equal("https://developer.example/", Application.openedURL);
    }

    [Fact]
    public void PauseMenuEasesTimeAndLeavesTheArena()
    {
        // Setting pause beforehand shows that ArenaController.Start clears it on load.
        ArenaController.pause = true; // left over from an arena quit while paused
        Program.Load("Arena");
        Assert.False(ArenaController.pause);
        Animator anim = Find<PauseMenu>().GetComponent<Animator>();

        // The press pauses the game during its one frame, and the next frames ease Time.timeScale
        // downward. One frame in, the scale is already between 0.1 and 0.9, and a frame later it
        // is lower still.
        Program.Press("Pause");
        Program.Frame();
        float eased = Time.timeScale;
        Program.Frame();
        Assert.True(ArenaController.pause && anim.GetBool("Pause"));
        Assert.InRange(eased, 0.1f, 0.9f);
        Assert.True(Time.timeScale < eased);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);

        // A second press unpauses.
        Program.Press("Pause");
        Assert.False(ArenaController.pause);
        // The game is paused again so that the Continue button has something to undo.
        Program.Press("Pause");
        Program.Send("B_Continue");
        // Thirty frames are enough for the scale to ease back to arenaTimeScale (0.5) within 0.01.
        // The static is reset to 1 afterwards so later tests start from the normal scale.
        ArenaController.arenaTimeScale = 0.5f;
        for (int i = 0; i < 30; i++) Program.Frame();
        ArenaController.arenaTimeScale = 1f;
        Assert.False(anim.GetBool("Pause"));
        Assert.Equal(0.5f, Time.timeScale, 0.01f);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        Program.Send("B_Restart");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("Arena", SceneManager.requested);
        // The scale is lowered first so the assert shows that Quit, like Restart, sets it back to
        // 1.
        Time.timeScale = 0.5f;
        Program.Send("B_Quit");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("MainMenu", SceneManager.requested);
    }

    [Fact]
    public void CrowdPutsTwoRowsOfSkinnedPeasantsInEachGroupFacingTheOrigin()
    {
        Program.Load("Arena");
        CrowdController crowd = Find<CrowdController>();
        Peasant[] peasants = GameObject.FindObjectsOfType<Peasant>();
        // The near group is at z -10 and the far group at z 20, so the sign of z tells which group
        // a peasant belongs to: 20 in each.
        Assert.Equal(20, peasants.Count(p => p.transform.position.z < 0));
        Assert.Equal(20, peasants.Count(p => p.transform.position.z > 0));
        foreach (Peasant p in peasants)
        {
            // This is the unit vector pointing from the peasant toward the origin; its forward
            // must match it within 0.001.
            Vector3 toOrigin = p.transform.position * (-1 / p.transform.position.magnitude);
            Assert.True((p.transform.forward - toOrigin).magnitude < 0.001f);
            // Instantiate has repointed limbs at the copy's own Renderer rather than the
            // template's.
            Assert.Same(p.GetComponent<Renderer>(), p.limbs[0]);
            Assert.Contains(p.limbs[0].sharedMaterial, crowd.skins);
            Assert.InRange(p.GetComponent<Animator>().GetFloat("Speed"), 0.7f, 1f);
        }
        // Skins go only to the copies; the template's Renderer keeps no material.
        Assert.Null(crowd.peasant.GetComponent<Renderer>().sharedMaterial);
    }

    [Fact]
    public void EffectsMoveTurnAndPlayTheirOwnParticleSystem()
    {
        Program.Load("Arena");
        Effects fx = Find<Effects>();
        Effects.Slice(new Vector3(1, 2, 3), new Vector3(1, 0, 0));
        Assert.True(fx.bloodParts.isPlaying);
        Assert.False(fx.sparkFX.isPlaying);
        // The direction (0, 0, -2) comes back as the unit forward (0, 0, -1) in the check below.
        Effects.Spark(new Vector3(4, 5, 6), new Vector3(0, 0, -2));
        Assert.True(fx.sparkFX.isPlaying);
        Assert.Equal("(1.0, 2.0, 3.0) (1.0, 0.0, 0.0)", $"{fx.bloodParts.transform.position} {fx.bloodParts.transform.forward}");
        Assert.Equal("(4.0, 5.0, 6.0) (0.0, 0.0, -1.0)", $"{fx.sparkFX.transform.position} {fx.sparkFX.transform.forward}");
    }

    [Fact]
    public void TeamsSpawnAndTargetTheNearestLivingEnemy()
    {
        Program.Load("Arena");
        Character[] f = GameObject.FindObjectsOfType<Character>();
        // The teams stand in columns at x 5, 8 and 11, Blue at z 0 and Red at z 10, listed in
        // scene order.
        Assert.Equal(new[] {
            "Blue (5.0, 0.0, 0.0)", "Blue (8.0, 0.0, 0.0)", "Blue (11.0, 0.0, 0.0)",
            "Red (5.0, 0.0, 10.0)", "Red (8.0, 0.0, 10.0)", "Red (11.0, 0.0, 10.0)" },
            f.Select(c => $"{c.GetComponent<Renderer>().sharedMaterial.name} {c.transform.position}"));
        Character[] targets() => f.Select(c => c.GetComponent<AIBrain>().target).ToArray();
        // Targets are refreshed by FixedUpdate messages alone, with no Update or full Frame in
        // between.
        void steps() { for (int i = 0; i < 3; i++) Program.Send("FixedUpdate"); }

        steps();
        // Each fighter's nearest enemy is the one 10 away in the same column.
        Assert.Equal(new[] { f[3], f[4], f[5], f[0], f[1], f[2] }, targets());
        f[3].health = 0;
        steps();
        // With f[3] dead, f[0] picks f[4] at about 10.44 away (√109) over f[5] at about 11.66
        // (√136).
        Assert.Equal(new[] { f[4], f[4], f[5], f[0], f[1], f[2] }, targets());
        f[4].health = f[5].health = 0;
        steps();
        // Once every Red fighter is dead, the Blue targets become null. The Red fighters, though
        // dead, still target the living Blue ones.
        Assert.Equal(new Character[] { null, null, null, f[0], f[1], f[2] }, targets());
    }
}
