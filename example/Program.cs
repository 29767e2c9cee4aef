// Does the engine's part for the oxygen game scene. It builds the scene from the game's
// own classes, as the editor's scene would hold them, plays it on the engine stand-in with scripted
// keys, and prints what the player sees.
using System;
using UnityEngine;

public static class Program {
	/// <summary>
	/// One frame is 1/30 s. Play's print on every 90th frame therefore falls every 3 s, and the
	/// walk step of 5 * Frame is 1/6 m a frame, or 5 m a second.
	/// </summary>
	const float Frame = 1 / 30f;
	/// <summary>
	/// Survivors are put on this layer, and the probe's mask is 1 &lt;&lt; 8 = 256. Only objects on
	/// layer 8 pass a test of the form layerMask &amp; 1 &lt;&lt; layer, which is the test the
	/// stub's Raycast uses.
	/// </summary>
	const int SurvivorLayer = 8;
	static OxygenPlayerChar player;
	static TextMesh oxygenText, signalText, timerText;
	static GameObject warning;
	static int frames;

	/// <summary>
	/// The GameObject constructor puts the object in the scene. AddComponent adds any
	/// RequireComponent types first, so T's required components already sit on the new object.
	/// </summary>
	static T Add<T>(string name) where T : Component, new() { return new GameObject(name).AddComponent<T>(); }

	public static void Main() {
		// The stub's Camera.mainCamera finds the camera by this tag.
		Add<Camera>("Main Camera").tag = "MainCamera";

		player = Add<OxygenPlayerChar>("Player");
		player.tag = "Player";
		player.oxygenUseIdle = 1;
		player.oxygenUseMoving = 2;
		player.oxygenUseJump = 3;
		player.oxygenDangerLevels = new float[] { 50, 20 };
		player.jumpKey = KeyCode.Space;
		player.standBreatheSound = player.gameObject.AddComponent<AudioSource>();
		player.runBreatheSound = player.gameObject.AddComponent<AudioSource>();
		player.oxygenWarningSound = player.gameObject.AddComponent<AudioSource>();
		player.jumpSounds = new[] { player.gameObject.AddComponent<AudioSource>() };
		player.landSounds = new[] { player.gameObject.AddComponent<AudioSource>() };
		player.oxygenLevelDisplay = oxygenText = Add<TextMesh>("Oxygen display");
		player.oxygenWarningDisplay = warning = new GameObject("Warning display");
		// No HomingDevice is added in this method, so GetComponent finds only one that is already
		// on the player.
		HomingDevice homing = player.GetComponent<HomingDevice>();
		homing.signalDisplay = signalText = Add<TextMesh>("Signal display");
		homing.signalBar = new GameObject("Signal bar").transform;

		Renderer lamp = Add<Renderer>("Lamp");
		Blink2Mat blink = lamp.gameObject.AddComponent<Blink2Mat>();
		blink.normalMat = new Material();
		blink.flashMat = new Material { color = new Color(1, 0, 0, 1) };
		// The lamp is parented under the tag light before that object becomes a prefab. Prefab's
		// recursive removal then takes the lamp out of the scene too, and Instantiate copies both
		// together.
		lamp.transform.parent = Add<FixFollow>("Tag light").transform;

		OxygenProbe probe = Add<OxygenProbe>("Probe");
		// As a child, the probe follows the player's position, and Hold finds it again with
		// GetComponentInChildren.
		probe.transform.parent = player.transform;
		probe.myMaster = player;
		probe.oxygenContainerMask.value = 1 << SurvivorLayer;
		probe.oxygenTakeKey = KeyCode.T;
		probe.oxygenGiveKey = KeyCode.G;
		probe.intercomm = probe.gameObject.AddComponent<AudioSource>();
		probe.oxTransferLoop = probe.gameObject.AddComponent<AudioSource>();
		// Prefab takes the object out of the scene without destroying it, so its FixFollow and
		// Blink2Mat never start or update; only copies made by Instantiate run.
		probe.lightBeacon = Engine.Prefab(lamp.transform.parent.gameObject);
		probe.probeDisplay = Add<OxygenProbeDisplay>("Scan panel");
		probe.probeDisplay.txtItemStatus = probe.probeDisplay.gameObject.AddComponent<TextMesh>();

		OxygenCharacter survivor = Add<OxygenCharacter>("Survivor");
		survivor.tag = "person";
		// Layer 8 matches the probe's mask. In the stub, the added Collider is a solid sphere of
		// radius 0.5.
		survivor.gameObject.layer = SurvivorLayer;
		survivor.gameObject.AddComponent<Collider>();
		survivor.oxygenUse = 0.4f;
		survivor.beepThresholds = new[] { 20, 10 };
		survivor.heartBeeps = new[] { survivor.gameObject.AddComponent<AudioSource>(), survivor.gameObject.AddComponent<AudioSource>(), survivor.gameObject.AddComponent<AudioSource>() };
		SignalBeacon beacon = Add<SignalBeacon>("Beacon");
		beacon.transform.parent = survivor.transform;
		beacon.pingStrengthMax = 50;
		beacon.deathSound = beacon.gameObject.AddComponent<AudioSource>();

		OxygenRandomSpawner spawner = Add<OxygenRandomSpawner>("Spawner");
		spawner.transform.position = new Vector3(0, 0, 30);
		// Prefab removes the survivor and its beacon child from the scene. FindObjectsOfType then
		// sees only the copies made by Instantiate, not this original.
		spawner.personPrefab = Engine.Prefab(survivor.gameObject);
		spawner.tankPrefab = Engine.Prefab(new GameObject("Oxygen tank"));
		spawner.minTankCount = 2;
		spawner.maxTankCount = 5;
		spawner.minPersonCount = 3;
		spawner.maxPersonCount = 6;
		spawner.xSpread = 40;
		spawner.ySpread = 40;
		spawner.minAge = 18;
		spawner.maxAge = 70;
		spawner.firstnamesMale = new[] { "Adam", "Boris", "Carl" };
		spawner.firstnamesFemale = new[] { "Dana", "Eva", "Freya" };
		spawner.lastnames = new[] { "Holt", "Ivers", "Jansen" };
		spawner.positions = new[] { "Engineer", "Medic", "Inmate" };
		spawner.crimes = new[] { "Theft", "Arson", "Smuggling" };

		Timer timer = Add<Timer>("Timer");
		timerText = timer.gameObject.AddComponent<TextMesh>();
		timer.countdownMode = true;
		timer.timer = 60;
		timer.activeObj = player.gameObject;
		OxygenEndscreen end = Add<OxygenEndscreen>("End screen");
		end.txtDisplay = end.gameObject.AddComponent<TextMesh>();
		end.timer = timer;
		// While inactive, the end screen gets neither Start nor Update. AddComponent left its text
		// at "", and the final loop waits for that to change. The timer is given this object as
		// timerStopActiveObj.
		end.gameObject.SetActive(false);
		timer.timerStopActiveObj = end.gameObject;

		// Half a second of frames lets every component run Start, including components that Start
		// creates, before the survivors are searched for.
		Play(0.5f);

		// Turn toward the nearest survivor and walk up to it.
		OxygenCharacter target = null;
		// The first survivor found seeds the search, and any nearer active survivor replaces it.
		foreach(OxygenCharacter c in UnityEngine.Object.FindObjectsOfType(typeof(OxygenCharacter)))
			if(target == null || Distance(c) < Distance(target))
				target = c;
		Vector3 way = target.transform.position - player.transform.position;
		// The yaw comes from atan2(x, z): for way = (10, 0, 10) it is 45 degrees, and forward,
		// rotation * (0, 0, 1), then points along way in the x-z plane.
		player.transform.rotation = Quaternion.Euler(0, (float)(Math.Atan2(way.x, way.z) * 180 / Math.PI), 0);
		Console.WriteLine("Walking to the nearest survivor, {0:0.0} m away", Distance(target));
		// Holding W makes the stub's GetAxis("Vertical") give 1 for scripts that read it; the
		// walking itself is done by the Move call in the loop.
		Input.Press(KeyCode.W);
		// Distance is measured in 3D, and walking stops once the player is within 2 m.
		while(Distance(target) > 2) {
			player.GetComponent<CharacterController>().Move(player.transform.forward * (5 * Frame));
			Play(Frame);
		}
		Input.Release(KeyCode.W);

		// T is held for 2 s, 60 frames, then G for 1 s. GetKeyDown sees each key only in its first
		// frame, since Step clears the pressed set after each frame.
		Hold(KeyCode.T, "Taking oxygen", 2, target);
		Hold(KeyCode.G, "Giving oxygen back", 1, target);

		Console.WriteLine("Waiting for the countdown");
		while(end.txtDisplay.text == "")
			Play(Frame);
		Console.WriteLine(end.txtDisplay.text);
	}

	static float Distance(Component c) { return Vector3.Distance(c.transform.position, player.transform.position); }

	// Runs frames, printing the HUD every three seconds.
	static void Play(float seconds) {
		// Because t adds up floats, 0.5 s gives about 15 frames, and rounding can add one more.
		for(float t = 0; t < seconds; t += Frame) {
			Engine.Step(Frame);
			// frames is shared by all calls, so the very first frame prints, then every 90th
			// frame, 3 s apart.
			if(frames++ % 90 == 0)
				Console.WriteLine("[{0,4:0}s] oxygen {1}  signal {2}  timer {3}{4}", Time.time, oxygenText.text, signalText.text, timerText.text, warning.active ? "  WARNING" : "");
		}
	}

	static void Hold(KeyCode key, string what, float seconds, OxygenCharacter target) {
		Console.WriteLine(what);
		Input.Press(key);
		Play(seconds);
		Input.Release(key);
		// The probe is found among the player's children, where it was parented during setup.
		Console.Write(player.GetComponentInChildren<OxygenProbe>().probeDisplay.txtItemStatus.text);
		Console.WriteLine("Survivor oxygen {0:0.0}, your oxygen {1:0.0}", target.GetOxygenLevels(), player.GetOxygenLevels());
	}
}
