/*
 * Exercises the movement and effect components in frame-stepped scenes. Each test builds objects
 * with Make, sets public fields, presses keys through Input, advances time with Run, and checks
 * positions with Near or checks whether an object still exists. Aimed and Target build the shared
 * setups for the gun and proximity-damage tests, and Shot records who fired at it.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Sits on the struck object; SetLastShooter stores the object it is given in shooter, which the
/// gun tests read back.
/// </summary>
public class Shot : MonoBehaviour {
	public GameObject shooter;
	void SetLastShooter(GameObject by) { shooter = by; }
}

// Movement and effects.
public class MovementTests : Scene {
	/// <summary>
	/// Tags the camera as the main one, so components that look up Camera.main find it.
	/// </summary>
	static Camera MainCamera() {
		Camera camera = Make<Camera>("camera");
		camera.tag = "MainCamera";
		return camera;
	}

	[Fact]
	public void WASDPanMovesAlongTheCameraHeading() {
		// A yaw of 90 turns the heading from +z to +x, so W should move along +x and A, its left,
		// along +z. Two 0.5 s frames make one second, which gives 3 on each axis.
		MainCamera().transform.rotation = Quaternion.Euler(0, 90, 0);
		WASDPan pan = Make<WASDPan>();
		Input.Press(KeyCode.W);
		Input.Press(KeyCode.A);
		Run(2, 0.5f);
		Near(new Vector3(3, 0, 3), pan.transform.position);
	}

	[Fact]
	public void WorldToScreenTestFindsTheScreenPixel() {
		MainCamera();
		WorldToScreenTest probe = Make<WorldToScreenTest>();
		probe.transform.position = new Vector3(1, -2, 10);
		Run(1);
		// The expected z keeps the probe's depth of 10 in front of the camera.
		Near(new Vector3(451.9615f, 196.0770f, 10), probe.screenPos);
	}

	[Fact]
	public void SpinFollowHoversOverItsTargetAndGoesWithIt() {
		SpinFollow spin = Make<SpinFollow>();
		spin.target = new GameObject("target");
		spin.target.transform.position = new Vector3(1, 0, 3);
		spin.rotationSpeed = 180;
		// Turning 180 degrees a second for 0.5 s is a 90-degree turn, so forward swings from +z to
		// +x while the spinner sits 2 above the target.
		Run(1, 0.5f);
		Near(new Vector3(1, 2, 3), spin.transform.position);
		Near(new Vector3(1, 0, 0), spin.transform.forward);
		// Once its target is destroyed, the spinner must remove itself within two frames; a
		// destroyed object converts to false.
		GameObject.Destroy(spin.target);
		Run(2);
		Assert.False(spin);
	}

	[Fact]
	public void TeleportTrailSpawnsDelayedCopiesThatVanishAtTheDestination() {
		TeleportTrail trail = Make<TeleportTrail>();
		trail.destination = new GameObject("destination").transform;
		trail.destination.position = new Vector3(2, 0, 0);
		trail.speed = 4;
		trail.startDelay = 0;
		trail.startInterval = 0.5f;
		trail.extraTrails = 2;
		// Speed 4 over a 0.25 s frame is 1 unit, so the original reaches x 1 while the two extra
		// copies wait at 0. Their delays differ by startInterval.
		Run(1, 0.25f);
		Object[] trails = GameObject.FindObjectsOfType(typeof(TeleportTrail));
		Assert.Equal(3, trails.Length);
		Assert.Equal(new[] { 1f, 0f, 0f }, System.Array.ConvertAll(trails, t => ((TeleportTrail)t).transform.position.x));
		Assert.Equal(0.5f, ((TeleportTrail)trails[2]).startDelay - ((TeleportTrail)trails[1]).startDelay);
		// The next unit brings the original to the destination at x 2, where it is removed.
		Run(1, 0.25f);
		Assert.False(trail);
		// Six more frames give the delayed copies time to arrive and vanish too.
		Run(6, 0.25f);
		Assert.Empty(GameObject.FindObjectsOfType(typeof(TeleportTrail)));
	}

	[Fact]
	public void RandomObjActivatorLeavesExactlyOneActive() {
		RandomObjActivator activator = Make<RandomObjActivator>();
		activator.objList = new[] { new GameObject("a"), new GameObject("b"), new GameObject("c") };
		Run(1);
		Assert.Single(activator.objList, o => o.active);
	}

	[Fact]
	public void RigidbodyLiteMovesByItsVelocity() {
		RigidbodyLite body = Make<RigidbodyLite>();
		body.moving = true;
		body.velocity = new Vector3(2, 0, -1);
		// Two half-second frames at (2,0,-1) per second move the body by exactly its velocity;
		// with moving false it must stay put.
		Run(2, 0.5f);
		Near(new Vector3(2, 0, -1), body.transform.position);
		body.moving = false;
		Run(1);
		Near(new Vector3(2, 0, -1), body.transform.position);
	}

	/// <summary>
	/// Puts the gun under a player, and a ship 5 ahead on z whose child hull carries the Rigidbody
	/// (mass 2) and Collider the shot must hit.
	/// </summary>
	static GravGun Aimed(out Shot ship) {
		GravGun gun = Make<GravGun>("gun");
		gun.transform.parent = new GameObject("player").transform;
		ship = Make<Shot>("ship");
		Rigidbody hull = Make<Rigidbody>("hull");
		hull.gameObject.AddComponent<Collider>();
		hull.mass = 2;
		hull.transform.parent = ship.transform;
		ship.transform.position = new Vector3(0, 0, 5);
		return gun;
	}

	[Fact]
	public void GravGunPushesWhatItHitsAndNamesTheShooter() {
		GravGun gun = Aimed(out Shot ship);
		Input.Press(KeyCode.Mouse0);
		Run(1);
		// The hit pushes along +z, the gun-to-ship direction, and the shooter recorded is the
		// gun's parent, not the gun.
		Near(new Vector3(0, 0, 150), ship.GetComponentInChildren<Rigidbody>().velocity);
		Assert.Same(gun.transform.parent.gameObject, ship.shooter);
	}

	[Fact]
	public void GravGunMissDoesNothing() {
		GravGun gun = Aimed(out Shot ship);
		// Range 4 falls short of the ship 5 away, so neither the velocity nor the shooter changes.
		gun.range = 4;
		Input.Press(KeyCode.Mouse0);
		Run(1);
		Near(Vector3.zero, ship.GetComponentInChildren<Rigidbody>().velocity);
		Assert.Null(ship.shooter);
	}

	/// <summary>
	/// Builds a Player-tagged Killable with 10 health and a trigger-zone child that deals 6. The
	/// rock starts 5 away with the given tag, and one frame lets the scene settle before the test
	/// moves it.
	/// </summary>
	static Killable Target(string otherTag, out Collider rock) {
		Killable ship = Make<Killable>("ship");
		ship.tag = "Player";
		ship.health = 10;
		ProxomityDamage zone = Make<ProxomityDamage>("zone");
		zone.transform.parent = ship.transform;
		zone.subject = ship;
		zone.damage = 6;
		zone.gameObject.AddComponent<Collider>().isTrigger = true;
		rock = Make<Collider>("rock");
		rock.tag = otherTag;
		rock.transform.position = new Vector3(5, 0, 0);
		Run(1);
		return ship;
	}

	[Fact]
	public void ProxomityDamageHurtsUntilTheSubjectIsDestroyed() {
		Killable ship = Target("Enemy", out Collider rock);
		// Each pass moves the rock into the zone and out again, so each entry costs 6: health goes
		// from 10 to 4, still alive, then to -2, which destroys the ship.
		for(int i = 0; i < 2; i++) {
			Assert.True(ship);
			rock.transform.position = Vector3.zero;
			Run(1);
			rock.transform.position = new Vector3(5, 0, 0);
			Run(1);
		}
		Assert.Equal(-2, ship.health);
		Assert.False(ship);
	}

	[Fact]
	public void ProxomityDamageSparesItsOwnTag() {
		Killable ship = Target("Player", out Collider rock);
		// A rock tagged Player, like the ship, does no damage.
		rock.transform.position = Vector3.zero;
		Run(1);
		Assert.Equal(10, ship.health);
	}
}
