using UnityEngine;
using Xunit;

public class OxygenTests : Scene {
	[Fact]
	public void ExamplePlaysFromTheFirstHudToTheResults() {
		string run = Output(Program.Main);
		Assert.Contains("[   0s] oxygen 100.0", run);
		Assert.Matches("name: [A-Z][a-z]+ [A-Z][a-z]+\nsex: [MF]\nage: [0-9]{2}\n", run);
		Assert.Contains("Your Status: Alive\nTagged: 1\n", run);
	}

	[Fact]
	public void SignalBeaconBeepsAndFlashesItsLight() {
		SignalBeacon beacon = Make<SignalBeacon>();
		beacon.beepSound = beacon.gameObject.AddComponent<AudioSource>();
		beacon.pingInterval = 1;
		beacon.lightBeacon = new GameObject("light");
		Renderer lamp = Make<Renderer>("lamp");
		lamp.transform.parent = beacon.lightBeacon.transform;
		Blink2Mat blink = lamp.gameObject.AddComponent<Blink2Mat>();
		blink.normalMat = new Material();
		blink.flashMat = new Material();
		blink.flashTime = 0.75f;

		Run(2, 0.5f);
		Assert.True(beacon.beepSound.isPlaying);
		Assert.Equal(10, beacon.GetPingStrength());
		Assert.Same(blink.flashMat, lamp.material);
		Assert.True(beacon.TagStatus());

		Run(1, 0.5f);
		Assert.False(beacon.beepSound.isPlaying);
		Assert.Equal(9.5f, beacon.GetPingStrength());
		Assert.Same(blink.normalMat, lamp.material);
	}
}
