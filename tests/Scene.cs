using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its own scene on the engine stand-in, whose state is static.
public class Scene {
	public Scene() { Engine.Clear(); }

	protected static T Make<T>(string name = "obj") where T : Component, new() { return new GameObject(name).AddComponent<T>(); }

	protected static void Run(int frames, float seconds = 0.1f) {
		for(int i = 0; i < frames; i++)
			Engine.Step(seconds);
	}

	protected static void Near(Vector3 expected, Vector3 actual) {
		Assert.True(Vector3.Distance(expected, actual) < 0.001f, $"expected ({expected.x}, {expected.y}, {expected.z}), was ({actual.x}, {actual.y}, {actual.z})");
	}

	// What the frames write to the console.
	protected static string Output(Action play) {
		TextWriter old = Console.Out;
		var text = new StringWriter();
		Console.SetOut(text);
		try { play(); } finally { Console.SetOut(old); }
		return text.ToString();
	}
}
