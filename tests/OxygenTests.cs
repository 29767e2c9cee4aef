/*
 * Tests the oxygen game components, building each scene from helpers. Player and Survivor set up
 * the two oxygen holders, and Light builds the blinking tag light that probes and beacons use.
 * Probe wires a player's probe at a survivor on the layer its mask selects, while Spawned and
 * EndScreen drive the spawner and the results screen. Tests step time in whole seconds so drain
 * rates give round numbers, then read displayed text, playing sounds and active flags.
 */
using UnityEngine;
using Xunit;

// The oxygen game and the example.
public class OxygenTests : Scene {
	/// <summary>
	/// Each call adds a fresh AudioSource, so every sound slot can be checked on its own with
	/// isPlaying.
	/// </summary>
	static AudioSource Sound(Component on) { return on.gameObject.AddComponent<AudioSource>(); }

	// A tag light as the probe's prefab holds it.
	static GameObject Light() {
		// The Renderer with Blink2Mat is a child under a FixFollow root, and callers store the
		// root, so they reach the lamp with GetComponentInChildren.
		Renderer lamp = Make<Renderer>("lamp");
		Blink2Mat blink = lamp.gameObject.AddComponent<Blink2Mat>();
		blink.normalMat = new Material();
		blink.flashMat = new Material();
		blink.flashTime = 0.75f;
		lamp.transform.parent = Make<FixFollow>("light").transform;
		return lamp.transform.parent.gameObject;
	}

	static OxygenPlayerChar Player() {
		OxygenPlayerChar player = Make<OxygenPlayerChar>("player");
		// Drains 1 a second idle, 2 a second moving and 0.5 per jump, from a maximum of 10.
		player.oxygenLevelMax = 10;
		player.oxygenUseIdle = 1;
		player.oxygenUseMoving = 2;
		player.oxygenUseJump = 0.5f;
		player.jumpKey = KeyCode.Space;
		player.standBreatheSound = Sound(player);
		player.runBreatheSound = Sound(player);
		player.oxygenWarningSound = Sound(player);
		player.jumpSounds = new[] { Sound(player) };
		player.landSounds = new[] { Sound(player) };
		player.oxygenLevelDisplay = Make<TextMesh>("display");
		player.oxygenWarningDisplay = new GameObject("warning");
		return player;
	}

	static OxygenCharacter Survivor(float z) {
		OxygenCharacter survivor = Make<OxygenCharacter>("survivor");
		// Layer 8 is the one the probe's mask in Probe selects.
		survivor.gameObject.layer = 8;
		survivor.gameObject.AddComponent<Collider>();
		Make<SignalBeacon>("beacon").transform.parent = survivor.transform;
		survivor.transform.position = new Vector3(0, 0, z);
		return survivor;
	}

	// A player with its probe aimed at a survivor 2 units ahead.
	static OxygenProbe Probe(out OxygenCharacter survivor) {
		OxygenPlayerChar player = Player();
		// Idle drain is off, so the player's level stays at 10 and only transfers change it.
		player.oxygenUseIdle = 0;
		OxygenProbe probe = Make<OxygenProbe>("probe");
		probe.transform.parent = player.transform;
		probe.myMaster = player;
		// Bit 8 matches the survivor's layer, so the probe can pick it out.
		probe.oxygenContainerMask.value = 1 << 8;
		probe.oxygenTakeKey = KeyCode.T;
		probe.oxygenGiveKey = KeyCode.G;
		probe.intercomm = Sound(probe);
		probe.oxTransferLoop = Sound(probe);
		probe.lightBeacon = Engine.Prefab(Light());
		probe.probeDisplay = Make<OxygenProbeDisplay>("panel");
		probe.probeDisplay.txtItemStatus = probe.probeDisplay.gameObject.AddComponent<TextMesh>();
		survivor = Survivor(2);
		return probe;
	}

	[Fact]
	public void PlayerOxygenDrainsShowsAndRunsOut() {
		OxygenPlayerChar player = Player();
		// One idle second takes 10 to 9, shown with two digits and one decimal.
		Run(1, 1);
		Assert.Equal("09.0", player.oxygenLevelDisplay.text);
		Assert.True(player.standBreatheSound.isPlaying);
		Input.Press(KeyCode.W);
		Input.Press(KeyCode.Space);
		// Moving plus one jump costs 2 + 0.5, so 9 drops to 6.5.
		Run(1, 1);
		Assert.Equal("06.5", player.oxygenLevelDisplay.text);
		Assert.True(player.runBreatheSound.isPlaying);
		Assert.False(player.standBreatheSound.isPlaying);
		Assert.True(player.jumpSounds[0].isPlaying);
		// At 2 a second the level falls to 0.5 after three more seconds, so the player remains;
		// the next second takes it below zero and destroys it. These numbers hold only if the held
		// jump key is not charged again.
		Run(3, 1);
		Assert.True(player);
		Run(1, 1);
		Assert.False(player);
	}

	[Fact]
	public void EachDangerLevelWarnsOnceForThreeSeconds() {
		OxygenPlayerChar player = Player();
		// Draining 1 a second gives levels 9 down to 3. The sound plays in the seconds the level
		// reaches 8 and 3, and the warning shows at 8 and the two seconds after it, then again at
		// 3.
		player.oxygenDangerLevels = new float[] { 8, 3 };
		string sounds = "", shown = "";
		for(int i = 0; i < 7; i++) {
			Run(1, 1);
			sounds += player.oxygenWarningSound.isPlaying ? 1 : 0;
			shown += player.oxygenWarningDisplay.active ? 1 : 0;
		}
		Assert.Equal("0100001", sounds);
		Assert.Equal("0111001", shown);
	}

	[Fact]
	public void PlayerLandsOnAPersonOnceThenPassesThrough() {
		OxygenPlayerChar player = Player();
		Make<Collider>("person").tag = "person";
		for(int i = 0; i < 2; i++) {
			Input.Press(KeyCode.Space);
			Run(1);
			Input.Release(KeyCode.Space);
			// Move with a zero vector is called after each jump frame; the land sound must play on
			// the first pass only.
			player.GetComponent<CharacterController>().Move(Vector3.zero);
			Assert.Equal(i == 0, player.landSounds[0].isPlaying);
		}
	}

	[Fact]
	public void SurvivorDrainsBeepsTradesOxygenAndDies() {
		OxygenCharacter survivor = Survivor(0);
		survivor.oxygenLevelMax = 10;
		survivor.oxygenUse = 1;
		// Draining 1 a second from 10 gives 9, 8, 7, 6, 5. The beep index counts the thresholds
		// reached, so 9 gives 0, 8 to 6 give 1, and 5 gives 2.
		survivor.beepThresholds = new[] { 8, 5 };
		survivor.heartBeeps = new[] { Sound(survivor), Sound(survivor), Sound(survivor) };
		SignalBeacon beacon = survivor.GetComponentInChildren<SignalBeacon>();
		string beeps = "";
		for(int i = 0; i < 5; i++) {
			Run(1, 1);
			beeps += System.Array.IndexOf(survivor.heartBeeps, beacon.beepSound);
		}
		Assert.Equal("01112", beeps);
		// OxygenGive takes from the survivor and returns the amount, so 5 less 2 leaves 3.
		// OxygenTake then adds 1 to make 4, which lasts three more seconds but not a fourth.
		Assert.Equal(2, survivor.OxygenGive(2));
		survivor.OxygenTake(1);
		Assert.Equal(4, survivor.GetOxygenLevels());
		Run(3, 1);
		Assert.True(survivor.isAlive());
		Run(1, 1);
		Assert.False(survivor.isAlive());
		Assert.False(beacon.active);
	}

	[Fact]
	public void OxygenGiveGivesAllAPartOrNothing() {
		OxygenCharacter survivor = Survivor(0);
		survivor.oxygenLevelMax = 5;
		Run(1);
		// The level starts at its maximum of 5. Giving 2 leaves 3, asking for 4 returns just those
		// 3, and an empty survivor returns 0.
		Assert.Equal(2, survivor.OxygenGive(2));
		Assert.Equal(3, survivor.OxygenGive(4));
		Assert.Equal(0, survivor.OxygenGive(1));
	}

	[Fact]
	public void SignalBeaconBeepsAndFlashesItsLight() {
		SignalBeacon beacon = Make<SignalBeacon>();
		beacon.beepSound = Sound(beacon);
		beacon.pingInterval = 1;
		beacon.lightBeacon = Light();
		Renderer lamp = beacon.lightBeacon.GetComponentInChildren<Renderer>();
		Blink2Mat blink = lamp.GetComponent<Blink2Mat>();

		// At one second the ping is due: the beep plays, strength is 10, the lamp shows the flash
		// material, and a beacon with a light counts as tagged.
		Run(2, 0.5f);
		Assert.True(beacon.beepSound.isPlaying);
		Assert.Equal(10, beacon.GetPingStrength());
		Assert.Same(blink.flashMat, lamp.material);
		Assert.True(beacon.TagStatus());

		// Half a second later the beep has ended, strength reads 9.5 and the lamp is back to its
		// normal material.
		Run(1, 0.5f);
		Assert.False(beacon.beepSound.isPlaying);
		Assert.Equal(9.5f, beacon.GetPingStrength());
		Assert.Same(blink.normalMat, lamp.material);
	}

	[Fact]
	public void InactiveBeaconHidesItsLightAndSoundsDeathOnce() {
		SignalBeacon beacon = Make<SignalBeacon>();
		beacon.deathSound = Sound(beacon);
		beacon.lightBeacon = Light();
		// An inactive beacon hides its light and plays the death sound on the first frame only.
		beacon.active = false;
		Run(1);
		Assert.True(beacon.deathSound.isPlaying);
		Assert.False(beacon.lightBeacon.active);
		Run(1);
		Assert.False(beacon.deathSound.isPlaying);
	}

	/// <summary>
	/// Places an active beacon at z 20 and another at nearZ, active as asked, both with strength 50
	/// and falloff 0. It then runs one frame for the device at the origin.
	/// </summary>
	static HomingDevice Homing(float nearZ, bool nearActive) {
		HomingDevice homing = Make<HomingDevice>();
		homing.signalDisplay = Make<TextMesh>("display");
		homing.signalBar = new GameObject("bar").transform;
		foreach(float z in new[] { nearZ, 20 }) {
			SignalBeacon beacon = Make<SignalBeacon>("beacon");
			beacon.pingStrengthMax = 50;
			beacon.pingFalloff = 0;
			beacon.active = z == 20 || nearActive;
			beacon.transform.position = new Vector3(0, 0, z);
		}
		Run(1);
		return homing;
	}

	[Fact]
	public void HomingDeviceShowsTheNearestBeaconsStrength() {
		HomingDevice homing = Homing(10, true);
		// The nearest active beacon, 10 away, reads 50 / 10 = 5, shown with one decimal and copied
		// to the bar's x scale.
		Assert.Equal("5.0", homing.signalDisplay.text);
		Assert.Equal(5, homing.signalBar.localScale.x, 4);
	}

	[Fact]
	public void HomingDeviceSkipsInactiveBeacons() {
		HomingDevice homing = Homing(5, false);
		// The inactive beacon at 5 is skipped, so the one at 20 gives 50 / 20 = 2.5. With none
		// active, the text reads .0 with no leading digit and the bar is 0.
		Assert.Equal("2.5", homing.signalDisplay.text);
		foreach(SignalBeacon beacon in GameObject.FindObjectsOfType(typeof(SignalBeacon)))
			beacon.active = false;
		Run(1);
		Assert.Equal(".0", homing.signalDisplay.text);
		Assert.Equal(0, homing.signalBar.localScale.x);
	}

	[Fact]
	public void ProbeMovesOxygenBothWaysAndTagsTheSurvivor() {
		OxygenProbe probe = Probe(out OxygenCharacter survivor);
		Input.Press(KeyCode.T);
		// One 0.1 s frame of taking moves 0.1: the survivor's 30 falls to 29.9 and the player
		// rises to 10.1, above its maximum of 10.
		Run(1);
		Assert.Same(survivor, probe.GetMyTarget());
		Assert.True(probe.intercomm.isPlaying);
		Assert.Equal(29.9f, survivor.GetOxygenLevels(), 4);
		Assert.Equal(10.1f, probe.myMaster.GetOxygenLevels(), 4);
		Input.Release(KeyCode.T);
		Input.Press(KeyCode.G);
		survivor.transform.position = new Vector3(0, 0, 2.5f);
		// Giving for two frames returns 0.2, so the survivor reaches 30.1 at 2.5 units, still in
		// reach. The tag light now on the survivor's beacon sits at the survivor's position.
		Run(2);
		Assert.Equal(30.1f, survivor.GetOxygenLevels(), 4);
		Near(survivor.transform.position, survivor.GetComponentInChildren<SignalBeacon>().lightBeacon.transform.position);
	}

	[Fact]
	public void ProbeNeedsReachAndGivesOnlyWhatThePlayerHas() {
		OxygenProbe probe = Probe(out OxygenCharacter survivor);
		// With a maximum of 0 the player has nothing to give, so the transfer loop never starts.
		// At 4 units the survivor is out of reach and there is no target.
		probe.myMaster.oxygenLevelMax = 0;
		Input.Press(KeyCode.G);
		Run(1);
		Assert.False(probe.oxTransferLoop.isPlaying);
		survivor.transform.position = new Vector3(0, 0, 4);
		Run(1);
		Assert.Null(probe.GetMyTarget());
	}

	[Fact]
	public void ScanPanelListsTheTargetsFilledFieldsAndHidesWithoutOne() {
		OxygenProbe probe = Probe(out OxygenCharacter survivor);
		GameObject backdrop = new GameObject("backdrop");
		backdrop.transform.parent = probe.probeDisplay.transform;
		survivor.name = "Ann Lee";
		survivor.sex = "F";
		survivor.position = "Medic";
		Run(1);
		// Only the fields set here appear after life signs and oxygen. The backdrop under the
		// panel shows with them, then hides, and the text empties once the survivor is out of
		// reach.
		Assert.Equal("==[SCAN DATA]==========\nlife signs: ACTIVE \noxygen: 30.00\nname: Ann Lee\nsex: F\nposition: Medic\n", probe.probeDisplay.txtItemStatus.text);
		Assert.True(backdrop.active);
		survivor.transform.position = new Vector3(0, 0, 4);
		Run(1);
		Assert.Equal("", probe.probeDisplay.txtItemStatus.text);
		Assert.False(backdrop.active);
	}

	/// <summary>
	/// Equal minimum and maximum counts fix the totals, ages 20 to 21 all come out as 20, and a
	/// spread of 10 keeps x and z within 5 of the spawner at height 3. The prefabs made here are
	/// not counted among the scene's objects, as the totals of 2 and 3 show.
	/// </summary>
	static Object[] Spawned(string position) {
		OxygenRandomSpawner spawner = Make<OxygenRandomSpawner>();
		spawner.transform.position = new Vector3(0, 3, 0);
		spawner.tankPrefab = Engine.Prefab(Make<Renderer>("tank").gameObject);
		spawner.personPrefab = Engine.Prefab(Make<OxygenCharacter>("person").gameObject);
		spawner.minTankCount = spawner.maxTankCount = 2;
		spawner.minPersonCount = spawner.maxPersonCount = 3;
		spawner.xSpread = spawner.ySpread = 10;
		spawner.minAge = 20;
		spawner.maxAge = 21;
		spawner.firstnamesMale = new[] { "Adam" };
		spawner.firstnamesFemale = new[] { "Eve" };
		spawner.lastnames = new[] { "Lee" };
		spawner.positions = new[] { position };
		spawner.crimes = new[] { "Theft" };
		Run(1);
		return GameObject.FindObjectsOfType(typeof(OxygenCharacter));
	}

	[Fact]
	public void SpawnerFillsItsAreaWithNamedSurvivorsAndTanks() {
		Object[] people = Spawned("Inmate");
		Assert.Equal(2, GameObject.FindObjectsOfType(typeof(Renderer)).Length);
		Assert.Equal(3, people.Length);
		foreach(OxygenCharacter person in people) {
			Assert.Contains(person.sex + " " + person.name, new[] { "M Adam Lee", "F Eve Lee" });
			Assert.Equal("20 Inmate Theft", person.age + " " + person.position + " " + person.crime);
			Assert.InRange(person.transform.position.x, -5, 5);
			Assert.Equal(3, person.transform.position.y);
			Assert.InRange(person.transform.position.z, -5, 5);
		}
	}

	[Fact]
	public void SpawnerGivesACrimeOnlyToInmates() {
		// With a position other than Inmate, crime stays empty.
		foreach(OxygenCharacter person in Spawned("Guard"))
			Assert.Equal("", person.crime);
	}

	static OxygenEndscreen EndScreen(GameObject player) {
		// Makes three beacons: the one with a light counts as tagged, one is untagged, and the
		// inactive one counts as dead. Two seconds pass before the inactive timer and the end
		// screen are made.
		Make<SignalBeacon>("tagged").lightBeacon = Light();
		Make<SignalBeacon>("untagged");
		Make<SignalBeacon>("dead").active = false;
		Run(2, 1);
		Timer timer = Make<Timer>("timer");
		timer.gameObject.SetActive(false);
		timer.timer = 12.5f;
		timer.activeObj = player;
		OxygenEndscreen end = Make<OxygenEndscreen>("end");
		end.txtDisplay = end.gameObject.AddComponent<TextMesh>();
		end.timer = timer;
		Run(1);
		return end;
	}

	[Fact]
	public void EndScreenListsTheResults() {
		OxygenEndscreen end = EndScreen(new GameObject("player"));
		// The three beacons show as 1 tagged, 2 alive and 1 dead, with the timer's 12.5 remaining
		// and a player object present.
		Assert.Equal("END OF GAME RESULTS \n\nTime Remaining: 12.5\nInitial Survivors: 3\nYour Status: Alive\nTagged: 1\nAlive: 2\nDead: 1\n", end.txtDisplay.text);
	}

	[Fact]
	public void EndScreenCountsOnceAndShowsAPlayerWhoIsGoneAsDead() {
		OxygenEndscreen end = EndScreen(null);
		// A further frame leaves the counts unchanged, and a null player reads as dead.
		Run(1);
		Assert.EndsWith("Your Status: Dead\nTagged: 1\nAlive: 2\nDead: 1\n", end.txtDisplay.text);
	}

	[Fact]
	public void ExamplePlaysFromTheFirstHudToTheResults() {
		// Output captures what the example writes to the console: a timestamped oxygen line, a
		// scan with a generated name, and the results.
		string run = Output(Program.Main);
		Assert.Contains("[   0s] oxygen 100.0", run);
		Assert.Matches("name: [A-Z][a-z]+ [A-Z][a-z]+\\nsex: [MF]\\nage: [0-9]{2}\\n", run);
		Assert.Contains("Your Status: Alive\nTagged: 1\n", run);
	}
}
