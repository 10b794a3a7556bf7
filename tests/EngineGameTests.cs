using UnityEngine;
using Xunit;

// The game's own code over the engine stand-in's cameras, colliders, rigidbodies and triggers.
public class EngineGameTests
{
	// A level's bare bones: the camera looking at the construction plane, the vehicle goal, the level and game controllers.
	// worldScale is the BridgeController's WorldScaleFactor (the plane's x scale / 10).
	static BridgeController BuildLevel(float worldScale)
	{
		EngineHost.Reset();
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 0, 25 * worldScale);
		cam.transform.rotation = Quaternion.Euler(0, 180, 0);

		GameObject plane = new GameObject("ConstructionPlane");
		plane.transform.localScale = new Vector3(10 * worldScale, 10 * worldScale, 1);
		plane.AddComponent<MeshRenderer>();
		plane.AddComponent<BoxCollider>().size = new Vector3(10, 10, 0);
		plane.AddComponent<ConstructionPlane>();

		new GameObject("CursorOnPlane");
		new GameObject("Vehicle Start Position");
		GameObject goal = new GameObject("Vehicle Goal");
		goal.transform.position = new Vector3(-10 * worldScale, 0, 0);
		BoxCollider trigger = goal.AddComponent<BoxCollider>();
		trigger.isTrigger = true;
		trigger.size = new Vector3(2 * worldScale, 20 * worldScale, 5);
		goal.AddComponent<VehicleGoalTrigger>();
		new GameObject("LevelController").AddComponent<LevelController>();

		GameObject guiPrefab = new GameObject("GUI");
		guiPrefab.SetActive(false);
		GameObject controller = new GameObject("GameController");
		controller.SetActive(false);
		BridgeController bridge = controller.AddComponent<BridgeController>();
		bridge.guiPrefab = guiPrefab;
		controller.AddComponent<GameInputController>();
		controller.SetActive(true);
		// only what a test calls runs: no Start or Update of the controllers
		bridge.enabled = false;
		controller.GetComponent<GameInputController>().enabled = false;
		Object.FindObjectOfType<LevelController>().enabled = false;
		return bridge;
	}

	[Fact]
	public void CursorOnTheConstructionPlaneSnapsToTheGrid()
	{
		BridgeController bridge = BuildLevel(2f);
		GameInputController input = bridge.GetComponent<GameInputController>();
		Vector3 world = bridge.CoordWorld(new Vector2(2.6f, -1.2f));
		Input.SetMousePosition(Camera.main.WorldToScreenPoint(world));

		input.UpdateCursorPosOnPlane();

		Assert.True(input.IsCursorPosOnPlaneValid);
		Assert.Equal(new Vector2(3, -1), input.GridAlignedCursorPosOnPlane);
		EngineHost.Reset();
	}

	[Fact]
	public void ZoomingInMovesTheMainCameraTowardsThePlane()
	{
		BridgeController bridge = BuildLevel(2f);
		GameInputController input = bridge.GetComponent<GameInputController>();
		Assert.Equal(25f, input.GetCameraZoom(), 3);

		input.ZoomIn();

		Assert.Equal(25f - input.Zoom_Step, input.GetCameraZoom(), 3);
		Assert.Equal((25f - input.Zoom_Step) * 2f, Camera.main.transform.position.z, 3);
		EngineHost.Reset();
	}

	[Fact]
	public void LimitVelocityClampsARigidbodyToTheBridgeMaximum()
	{
		BridgeController bridge = BuildLevel(2f);
		Rigidbody body = new GameObject("Body").AddComponent<Rigidbody>();
		body.velocity = new Vector3(30, 40, 0);
		body.angularVelocity = new Vector3(0, 0, 50);

		BridgeController.LimitVelocity(body);

		Assert.Equal(bridge.MaxPhysicsVelocity * 2f, body.velocity.magnitude, 3);
		Assert.Equal(0.6f, body.velocity.normalized.x, 3);
		Assert.Equal(bridge.MaxPhysicsVelocityAngular, body.angularVelocity.magnitude, 3);
		EngineHost.Reset();
	}

	[Fact]
	public void AVehicleDrivenIntoTheGoalIsCountedByItsTrigger()
	{
		BridgeController bridge = BuildLevel(1f);
		VehicleGoalTrigger goal = Object.FindObjectOfType<VehicleGoalTrigger>();
		GameObject car = new GameObject("Car");
		car.transform.position = new Vector3(-4, 0, 0);
		Rigidbody body = car.AddComponent<Rigidbody>();
		body.useGravity = false;
		// held on its road: contacts are not simulated here
		body.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
		car.AddComponent<BoxCollider>();
		car.AddComponent<Vehicle>();
		body.velocity = new Vector3(-bridge.MaxPhysicsVelocity, 0, 0);

		EngineHost.Step(30); // half a second: 2.5 units, not yet at the goal's edge (x = -9)
		Assert.Equal(0, goal.GetVehicleTriggeredCount());
		Assert.True(car.transform.position.x < -6f);

		EngineHost.Step(60);
		Assert.Equal(1, goal.GetVehicleTriggeredCount());
		EngineHost.Reset();
	}

	[Fact]
	public void BoxAndSphereCollidersOverlapInWorldSpace()
	{
		EngineHost.Reset();
		GameObject boxObject = new GameObject("Box");
		boxObject.transform.position = new Vector3(10, 0, 0);
		boxObject.transform.localScale = new Vector3(4, 2, 2);
		BoxCollider box = boxObject.AddComponent<BoxCollider>();
		SphereCollider sphere = new GameObject("Sphere").AddComponent<SphereCollider>();
		sphere.radius = 1;

		sphere.transform.position = new Vector3(6.5f, 0, 0);   // box spans x 8..12
		Assert.False(UnityExtensions.DoCollidersOverlap(box, sphere));
		sphere.transform.position = new Vector3(7.5f, 0.5f, 0);
		Assert.True(UnityExtensions.DoCollidersOverlap((Collider)sphere, box));
		EngineHost.Reset();
	}
}
