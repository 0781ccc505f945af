/*
 * Turns the current scene into lines of the form "topic: text" and prints each one only when it
 * differs from the last line printed under that topic. Print picks the menu lines when a
 * ButtonsNotifier exists and the race lines otherwise. Host calls it after start-up and after each
 * command, so mostly what a command changed shows up.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Prints what a player would see: the menu's visible panels, labels, enabled buttons, car sprite,
/// bars, locks and switches, or the race's state. A line that has not changed since the last print
/// is not repeated.
/// </summary>
public static class View
{
    /// <summary>
    /// Keyed by topic and kept across scene loads: after "scene: Menu", a later "scene: PhysicsCar"
    /// prints because its text changed.
    /// </summary>
    static readonly Dictionary<string, string> shown = new Dictionary<string, string>();

    public static void Print()
    {
        ButtonsNotifier menu = Host.Find<ButtonsNotifier>();
        foreach (string line in menu != null ? Menu(menu) : Race())
        {
            // Every line yielded below must contain a colon; without one, IndexOf gives -1 and
            // Substring throws.
            string topic = line.Substring(0, line.IndexOf(':'));
            if (shown.TryGetValue(topic, out string last) && last == line) continue;
            shown[topic] = line;
            Console.WriteLine("  " + line);
        }
    }

    static IEnumerable<T> All<T>() where T : Component
    {
        // Only objects active in the hierarchy count, so a component under an inactive parent is
        // left out.
        return Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>());
    }

    static string Names(IEnumerable<Component> components)
    {
        return string.Join(" ", components.Select(c => c.gameObject.name));
    }

    /// <summary>
    /// At most two decimals with a dot: 1 prints "1", 0.5 prints "0.5" and 0.666 prints "0.67".
    /// </summary>
    static string Number(float value) { return value.ToString("0.##", CultureInfo.InvariantCulture); }

    /// <summary>
    /// "on" means a positive x scale; zero or a negative scale reads "off".
    /// </summary>
    static string On(UI2DSprite sprite) { return sprite.transform.localScale.x > 0 ? "on" : "off"; }

    static IEnumerable<string> Menu(ButtonsNotifier menu)
    {
        yield return "scene: " + MenuScene.Name;
        yield return "panels: " + Names(All<UIPanel>().Where(p => p.alpha > 0));
        yield return "labels: " + string.Join(" | ", All<UILabel>().Where(l => l.text != "").Select(l => l.gameObject.name + "=" + l.text));
        // A button counts only when both the component and its isEnabled flag are on.
        yield return "buttons enabled: " + Names(All<UIButton>().Where(b => b.enabled && b.isEnabled));
        yield return "car shown: " + (menu.selectedCar.sprite2D == null ? "none" : menu.selectedCar.sprite2D.name);
        // Each group is named after its first element with trailing zeros trimmed, so speedBar0
        // gives "speedBar 1 1 1" while all three fills are full.
        yield return "bars: " + string.Join(" | ", new[] { menu.speedBar, menu.handlingBar, menu.brakingBar }
            .Select(bars => bars[0].gameObject.name.TrimEnd('0') + " " + string.Join(" ", bars.Select(b => Number(b.fillAmount)))));
        yield return "locks shown: " + Names(All<UI2DSprite>().Where(s => s.gameObject.name.EndsWith("Locked") && s.alpha > 0));
        yield return "hidden objects: " + string.Join(" ", Engine.Objects.Where(o => !o.activeSelf).Select(o => o.name));
        yield return "audio: listener volume " + Number(AudioListener.volume) + ", music " + (menu.audio[0].isPlaying ? "playing" : "stopped")
            + " at volume " + Number(menu.audio[0].volume) + ", ReplayState " + PlayerPrefs.GetInt("ReplayState");
        yield return "switches: sound " + On(menu.sound) + ", replay " + On(menu.replay) + ", music " + On(menu.music)
            + ", control " + (menu.control01.transform.localScale.x > 0 ? "tilt" : "analog");
        yield return "more buttons: " + string.Join(" ", new[] { menu.Facebook, menu.Rating, menu.NoAds, menu.Restore }
            .Select(b => b.gameObject.name + " scale " + Number(b.transform.localScale.x) + " at " + b.transform.localPosition));
        // currentCar counts from 1 while the Shared arrays count from 0; a currentCar of 0 would
        // make the index -1 and throw.
        int car = menu.currentCar - 1;
        yield return "saved data: mode " + Shared.Instance.mode + ", env " + Shared.Instance.env + ", car " + menu.currentCar
            + " velocity " + Shared.Instance.carVelocity[car] + " handling " + Shared.Instance.carHandling[car] + " braking " + Shared.Instance.carBraking[car];
        // A day counts as lit only when exactly white; MenuScene starts every day at 0.5 grey.
        yield return "daily rewards lit: " + Names(menu.DayRewards.Where(d => d.color.r == 1 && d.color.g == 1 && d.color.b == 1));
    }

    static string Active(IEnumerable<GameObject> objects)
    {
        // Uses activeSelf, so an object counts as active even when its parent is not, unlike All.
        return string.Join(" ", objects.Where(o => o.activeSelf).Select(o => o.name));
    }

    // The angle in degrees, 0 to 360, of a rotation about one axis, from its quaternion component.
    static string Angle(float axisPart, float w)
    {
        // A rotation of θ about one axis has sin(θ/2) on that axis and cos(θ/2) in w, so Atan2
        // gives θ/2 and doubling gives θ back. For example, 90° about x gives 0.7071 and 0.7071,
        // Atan2 gives 45°, and the result is 90, while -90° wraps to 270.
        double degrees = 2 * Math.Atan2(axisPart, w) * 180 / Math.PI;
        return Number((float)((degrees % 360 + 360) % 360));
    }

    static string Steering(CarCamTarget target)
    {
        // Reads CarCamTarget's private float fields h and v; if either is renamed, GetField
        // returns null and the line throws.
        return string.Join(" ", new[] { "h", "v" }.Select(axis => axis + " " + Number((float)typeof(CarCamTarget)
            .GetField(axis, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(target))));
    }

    static IEnumerable<string> Race()
    {
        yield return "scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        ChangeCar changeCar = Host.Find<ChangeCar>();
        // Without a ChangeCar, only the scene line is printed.
        if (changeCar == null) yield break;
        GameObject car = changeCar.gui.car == null ? null : changeCar.gui.car.gameObject;
        yield return "active car: " + Active(changeCar.Cars) + ", CarGUI.car on " + (car == null ? "none" : car.name);
        yield return "control: " + Active(Host.Find<ChangeControl>().Ctrls) + ", environment: " + Active(Host.Find<ChangeEnv>().Envs);
        // Only the targets following the GUI's car are listed, then both dummies whatever car they
        // follow; Cast<Component> lets the two lists join.
        yield return "targets: " + string.Join(" | ", All<CarCamTarget>().Where(t => t.car == car).Cast<Component>()
            .Concat(new[] { changeCar.DummyCameraTarget, changeCar.DummyCameraTarget2 })
            .Select(t => t.gameObject.name + " at " + t.transform.position + (t is CarCamTarget cam ? " steering " + Steering(cam) : "")));
        // Player wheels come from active objects only, while the traffic wheel is the first
        // AICarWheel that Find meets, active or not.
        yield return "wheels: " + string.Join(" ", All<CarWheel>().Select(w => w.car.gameObject.name + " " + Angle(w.transform.localRotation.x, w.transform.localRotation.w)))
            + " | traffic " + Angle(Host.Find<AICarWheel>().transform.localRotation.x, Host.Find<AICarWheel>().transform.localRotation.w);
        yield return "indicators: ChangingLane " + Host.Find<TransformCarControllerAI2Way>().ChangingLane + ", lit "
            + Names(All<Indicator2Way>().Where(i => i.GetComponent<Renderer>().enabled));
        Transform swarm = Host.Find<SwarmCenter>().transform;
        yield return "swarm heading: " + Angle(swarm.localRotation.y, swarm.localRotation.w);
        yield return "car selector: " + Active(Host.Find<CarSelector>().cars);
        RenderTexture screen = Engine.LastRendered;
        yield return "screen: " + (screen == null || screen.blitSource == null ? "nothing" : screen.blitSource.name + " through "
            + screen.blitMaterial.shader.name + " with _RampTex " + screen.blitMaterial.GetTexture("_RampTex").name);
    }
}
