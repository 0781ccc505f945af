/*
 * Starts races from the menu and checks the race scene's scripts frame by frame: switching car,
 * control and environment, camera targets that read the car and the steering axes, wheel and swarm
 * rotation, traffic indicators, the car selector and the colour-correction blit. Components are
 * reached through Host.Find and named objects through the Object helper. Run feeds commands such
 * as presses, axis values, field sets and waits. Rotations are compared with AssertRotation
 * because two equal orientations can have different quaternion components.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RaceTests : Fresh
{
    /// <summary>Starts the game and a level from the menu, then plays the race scene's first frame.</summary>
    static ChangeCar Race(string levelButton = "OnLevelSelectionNextClick")
    {
        Launch();
        Run(levelButton, "wait 0.01");
        // Checking the scene name first makes a failed level start fail here, not later on a
        // missing component.
        Assert.Equal("PhysicsCar", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        return Host.Find<ChangeCar>();
    }

    /// <summary>
    /// Returns the first engine object with exactly this name, and throws if there is none, because
    /// First has no default.
    /// </summary>
    static GameObject Object(string name) { return Engine.Objects.First(o => o.name == name); }

    static void AssertRotation(Quaternion expected, Quaternion actual)
    {
        // A quaternion q and its negation -q describe the same rotation, so the absolute dot
        // product of two unit quaternions is compared with 1 to three decimal places. For example,
        // identity (0,0,0,1) against (0,0,0,-1) gives a dot of -1 and still passes.
        float dot = expected.x * actual.x + expected.y * actual.y + expected.z * actual.z + expected.w * actual.w;
        Assert.Equal(1, Math.Abs(dot), 3);
    }

    [Fact]
    public void ChangeCarShowsTheSavedCarAndCyclesThroughAllSeven()
    {
        // The saved id "04" selects Cars[3], so ids are one-based two-digit strings. Each press
        // advances the id, and after "07" the next press wraps back to "01".
        PlayerPrefs.SetString("SelectedCar", "04");
        ChangeCar changeCar = Race();

        Assert.Equal(new[] { "PlayerCar04" }, changeCar.Cars.Where(c => c.activeSelf).Select(c => c.name));
        Assert.Same(changeCar.Cars[3].GetComponent<TransformCarController>(), changeCar.gui.car);
        Assert.Same(changeCar.Cars[3], changeCar.CarCam4Target.car);
        Assert.Same(changeCar.Cars[3], changeCar.DummyCameraTarget.car);
        Assert.Same(changeCar.Cars[3], changeCar.DummyCameraTarget2.car);

        Run("press ChangeCar");
        Assert.Equal("05", PlayerPrefs.GetString("SelectedCar"));
        changeCar = Host.Find<ChangeCar>();
        Assert.True(changeCar.Cars[4].activeSelf);
        Assert.Same(changeCar.Cars[4], changeCar.CarCam5Target.car);

        Run("press ChangeCar", "press ChangeCar");
        Assert.True(Host.Find<ChangeCar>().Cars[6].activeSelf);
        Run("press ChangeCar");
        Assert.Equal("01", PlayerPrefs.GetString("SelectedCar"));
        Assert.Equal("PlayerCar01", Host.Find<CarGUI>().car.gameObject.name);
    }

    [Fact]
    public void ChangeControlFollowsTheMenuSettingAndSwitches()
    {
        Launch();
        // Choosing control type 02 in settings makes the race start with the analog control
        // active. Pressing ChangeCtrls then switches to tilt and saves "isTilt".
        Run("OnSettingsClick", "OnSettingsControl02Click", "OnSettingsBackClick", "OnLevelSelectionNextClick", "wait 0.01");
        Assert.False(Object("TiltControl").activeSelf);
        Assert.True(Object("AnalogControl").activeSelf);

        Run("press ChangeCtrls");
        Assert.Equal("isTilt", PlayerPrefs.GetString("Controller"));
        Assert.True(Object("TiltControl").activeSelf);
        Assert.False(Object("AnalogControl").activeSelf);
    }

    [Fact]
    public void ChangeEnvStartsWithTheChosenLevelAndMovesToTheNext()
    {
        // Before the third level's menu button is used, its "level3" preference is set to "no".
        // The environments then cycle from 03 to 01 to 02, with only the current one active.
        PlayerPrefs.SetString("level3", "no");
        Race("OnLevelSelectionNextClick3");
        Assert.Equal(new[] { false, false, true }, new[] { "Env01", "Env02", "Env03" }.Select(e => Object(e).activeSelf));

        Run("press ChangeEnv");
        Assert.Equal("01", Shared.Instance.env);
        Assert.True(Object("Env01").activeSelf);
        Assert.False(Object("Env03").activeSelf);
        Run("press ChangeEnv");
        Assert.True(Object("Env02").activeSelf);
    }

    [Fact]
    public void CameraTargetsFollowTheCarAndReadTheSteeringAxes()
    {
        ChangeCar changeCar = Race();
        // With the car at (3,1,100) and yawed 30 degrees, the first camera target sits at
        // (3,1.6,97) and takes the car's yaw. The two dummy targets sit at (0,2,95) and (0,6,88).
        changeCar.Cars[0].transform.position = new Vector3(3, 1, 100);
        changeCar.Cars[0].transform.localRotation = Quaternion.Euler(0, 30, 0);
        Run("set Shared Steeringmode 2", "axis Horizontal1 0.5", "axis Horizontal -0.3", "axis Vertical 1");

        CarCamTarget target = changeCar.CarCam1Target;
        // The private field h holds the steering value. With Steeringmode 2 it reads Horizontal1
        // (0.5); with Steeringmode 1 it reads Horizontal (-0.3).
        FieldInfo h = typeof(CarCamTarget).GetField("h", BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.Equal(new Vector3(3, 1.6f, 97), target.transform.position);
        AssertRotation(Quaternion.Euler(0, 30, 0), target.transform.rotation);
        Assert.Equal(0.5f, h.GetValue(target));
        Assert.Equal(new Vector3(0, 2, 95), changeCar.DummyCameraTarget.transform.position);
        Assert.Equal(new Vector3(0, 6, 88), changeCar.DummyCameraTarget2.transform.position);

        Run("set Shared Steeringmode 1");
        Assert.Equal(-0.3f, h.GetValue(target));
    }

    [Fact]
    public void WheelsTurnEachFrame()
    {
        Race();
        Transform wheel = Object("Wheel").transform;
        Transform trafficWheel = Object("TrafficWheel").transform;
        Quaternion traffic = trafficWheel.localRotation;

        // After the first frame the wheel is at 50 degrees, and once velo is set to 2 it reads
        // 150. After 0.1 s more it reads 90, while the traffic wheel has turned a further -180
        // degrees about x from where it started.
        AssertRotation(Quaternion.Euler(50, 0, 0), wheel.localRotation);
        Run("set PlayerCar01 velo 2");
        AssertRotation(Quaternion.Euler(150, 0, 0), wheel.localRotation);
        Run("wait 0.1");
        AssertRotation(Quaternion.Euler(90, 0, 0), wheel.localRotation);
        AssertRotation(traffic * Quaternion.Euler(-180, 0, 0), trafficWheel.localRotation);
    }

    [Fact]
    public void IndicatorsBlinkOnTheSideOfTheLaneChangeAndEndOff()
    {
        Race();
        Renderer left = Object("LeftIndicator").GetComponent<Renderer>();
        Renderer right = Object("RightIndicator").GetComponent<Renderer>();

        // A lane change of -1 lights only the left indicator. It is off at first, on after 0.6 s,
        // off again 0.45 s later and on again 0.4 s after that. Setting 0 leaves both indicators
        // off, and 1 lights only the right one.
        Run("set TrafficCar ChangingLane -1");
        Assert.False(left.enabled);
        Run("wait 0.6");
        Assert.True(left.enabled);
        Run("wait 0.45");
        Assert.False(left.enabled);
        Run("wait 0.4");
        Assert.True(left.enabled);
        Assert.False(right.enabled);

        Run("set TrafficCar ChangingLane 0", "wait 0.5");
        Assert.False(left.enabled);
        Run("set TrafficCar ChangingLane 1", "wait 0.6");
        Assert.True(right.enabled);
        Assert.False(left.enabled);
    }

    [Fact]
    public void SwarmCenterTurnsItsSpeedInDegreesASecond()
    {
        Race();
        Transform swarm = Object("SwarmCenter").transform;
        Quaternion start = swarm.localRotation;

        // A yaw of 30 degrees after 1.5 s means the swarm turns 20 degrees a second.
        Run("wait 1.5");
        AssertRotation(start * Quaternion.Euler(0, 30, 0), swarm.localRotation);
    }

    [Fact]
    public void CarSelectorShowsOnlyTheSelectedCar()
    {
        Race();
        // With no saved car, only Car01 is active in the selector.
        Assert.Equal(new[] { "Car01" }, Host.Find<CarSelector>().cars.Where(c => c.activeSelf).Select(c => c.name));
    }

    [Fact]
    public void ColorCorrectionBlitsEachFrameThroughItsRamp()
    {
        Race();
        ColorCorrectionEffect effect = Host.Find<ColorCorrectionEffect>();
        Run("wait 0.01");

        // LastRendered holds the screen after the wait. Its blit source is named after the current
        // frame count, and its material must carry the effect's shader and ramp texture as
        // _RampTex, which shows the effect ran on this frame.
        RenderTexture screen = Engine.LastRendered;
        Assert.Equal("frame " + Time.frameCount, screen.blitSource.name);
        Assert.Same(effect.shader, screen.blitMaterial.shader);
        Assert.Same(effect.textureRamp, screen.blitMaterial.GetTexture("_RampTex"));
    }
}
