/*
 * Builds the race scene's objects in an order that lets later steps refer to earlier ones. The
 * seven player cars and their camera targets come first, because ChangeCar's two dummies point at
 * the first car. Then come the controls, environments, a traffic car, the swarm centre, the car
 * selector, the camera effect and the spawner.
 */
using UnityEngine;

/// <summary>
/// Builds the race scene "PhysicsCar" as its scene file would hold it: seven player cars with
/// their wheels, the display, the camera targets and ChangeCar; the tilt and analog controls; three
/// environments; a traffic car with its wheel and indicators; the swarm centre, the car selector,
/// the camera with its colour correction, and the traffic spawner.
/// </summary>
public static class RaceScene
{
    public const string Name = "PhysicsCar";

    public static void Build()
    {
        ChangeCar changeCar = new GameObject("ChangeCar").AddComponent<ChangeCar>();
        changeCar.gui = new GameObject("CarGUI").AddComponent<CarGUI>();
        changeCar.Cars = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            // The cars are PlayerCar01 to PlayerCar07, all at one spawn point; velo rises by 0.2
            // per car, so the first has 1 and the seventh 2.2.
            GameObject car = changeCar.Cars[i] = new GameObject("PlayerCar0" + (i + 1));
            car.transform.position = new Vector3(2, 0.5f, 40);
            TransformCarController controller = car.AddComponent<TransformCarController>();
            controller.velo = 1 + i * 0.2f;
            GameObject wheel = new GameObject("Wheel");
            // The wheel is a child of its car, and its CarWheel is given that car's controller.
            wheel.transform.parent = car.transform;
            wheel.AddComponent<CarWheel>().car = controller;

            CarCamTarget target = new GameObject("CarCam" + (i + 1) + "Target").AddComponent<CarCamTarget>();
            target.car = car;
            // The target's name, CarCam1Target to CarCam7Target, is also the name of the ChangeCar
            // field it fills; a name missing from ChangeCar makes GetField return null and Build
            // throw.
            typeof(ChangeCar).GetField(target.gameObject.name).SetValue(changeCar, target);
        }
        // Both dummy targets follow the first car: this one with dist 5 at height 2, the next with
        // dist 12 at height 6.
        changeCar.DummyCameraTarget = Dummy("DummyCameraTarget", 5, 2, changeCar.Cars[0]);
        changeCar.DummyCameraTarget2 = Dummy("DummyCameraTarget2", 12, 6, changeCar.Cars[0]);

        new GameObject("ChangeControl").AddComponent<ChangeControl>().Ctrls =
            new[] { new GameObject("TiltControl"), new GameObject("AnalogControl") };
        new GameObject("ChangeEnv").AddComponent<ChangeEnv>().Envs =
            new[] { new GameObject("Env01"), new GameObject("Env02"), new GameObject("Env03") };

        TransformCarControllerAI2Way traffic = new GameObject("TrafficCar").AddComponent<TransformCarControllerAI2Way>();
        Child(traffic.gameObject, "TrafficWheel").AddComponent<AICarWheel>();
        foreach (bool isLeft in new[] { true, false })
        {
            GameObject light = Child(traffic.gameObject, isLeft ? "LeftIndicator" : "RightIndicator");
            // Both indicator renderers start off; View lists an indicator as lit only while its
            // Renderer is enabled.
            light.AddComponent<Renderer>().enabled = false;
            Indicator2Way indicator = light.AddComponent<Indicator2Way>();
            indicator.isLeft = isLeft;
            indicator.car = traffic;
        }

        new GameObject("SwarmCenter").AddComponent<SwarmCenter>().speed = 20;

        CarSelector selector = new GameObject("CarSelector").AddComponent<CarSelector>();
        selector.cars = new GameObject[7];
        // The selector's cars are its own children, Car01 to Car07, which are separate from the
        // player cars.
        for (int i = 0; i < 7; i++) selector.cars[i] = Child(selector.gameObject, "Car0" + (i + 1));

        ColorCorrectionEffect effect = new GameObject("Camera").AddComponent<ColorCorrectionEffect>();
        // View's screen line prints this shader's name and the name of the texture found under
        // _RampTex.
        effect.shader = new Shader { name = "Hidden/Color Correction Effect" };
        effect.textureRamp = new Texture { name = "GrayscaleRamp" };

        new GameObject("AICarsSpawner").AddComponent<AICarsSpawner>();
    }

    static DummyTarget Dummy(string name, float dist, float height, GameObject car)
    {
        DummyTarget dummy = new GameObject(name).AddComponent<DummyTarget>();
        // Only the height is placed; x and z stay zero.
        dummy.transform.position = new Vector3(0, height, 0);
        dummy.dist = dist;
        dummy.car = car;
        return dummy;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }
}
