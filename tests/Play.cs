using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as the example does: the example's scene builders, frames, keys held and released.
static class Play
{
    /// <summary>
    /// Each test starts from here, so state left by an earlier test is reset first.
    /// </summary>
    public static void Start(string scene)
    {
        Scenes.Register();
        Host.output = TextWriter.Null;
        PixelPerfectCamera.zoomOut = false;
        Host.Start(scene);
        // Two frames let the new scene start before the test reads it.
        Host.RunFrames(2);
    }

    public static void Frames(int count) { Host.RunFrames(count); }

    /// <summary>
    /// Down and up land in separate frames, so both edges are seen.
    /// </summary>
    public static void Tap(string key)
    {
        Host.Press(key);
        Host.RunFrames(1);
        Host.Release(key);
        Host.RunFrames(1);
    }

    public static void Hold(string key, int frames)
    {
        Host.Press(key);
        Host.RunFrames(frames);
        // No frame runs after the release, so the caller must run one.
        Host.Release(key);
    }

    /// <summary>
    /// Only lines ending in ": " plus the text match.
    /// </summary>
    public static bool Printed(string text) { return Host.printed.Any(line => line.EndsWith(": " + text)); }

    public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

    public static SceneTrigger Trigger(string name) { return Object.FindObjectsOfType<SceneTrigger>().First(t => t.name == name); }

    // The first wave's enemy, woken and placed by Bud, with a commander that does nothing by itself
    public static Character Foe(int index, Vector3 offset)
    {
        Character foe = Trigger("firstWave").enemies[index];
        foe.gameObject.SetActive(true);
        foe.transform.position = Find<Character>("Bud").transform.position + offset;
        foe.ChangeController<CharacterCommander>();
        // One frame lets the woken enemy and its new commander take effect.
        Host.RunFrames(1);
        return foe;
    }

    // A blow as the game's AI deals it: an attack, a look at the target, the Attack event
    public static void Strike(Character attacker, Character target, AttackDefinition attack = null)
    {
        attacker.controller.currentAttack = new AttackInstance(attack ?? attacker.stats.GetAttack(0));
        attacker.controller.lookDirection = target.transform.position - attacker.transform.position;
        attacker.stateMachine.ProcessInputEvent(new InputEvent(InputEventType.Attack));
        // Forty frames let the attack play out before the caller checks.
        Host.RunFrames(40);
    }
}
