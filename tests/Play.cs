using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts as a new run of the program and loads a level as the example does.</summary>
public abstract class Play : IDisposable {
	protected readonly StringWriter log = new StringWriter();

	protected Play() {
		Console.SetError(log);
		Levels.Register();
		Engine.Reset();
	}

	protected static void Load(string level, int seed) {
		Engine.Seed(seed);
		Engine.Load(level);
	}

	protected static Vector2 At(string name) {
		return Engine.Find(name).transform.position;
	}

	protected int Count(string text) {
		return log.ToString().Split(text).Length - 1;
	}

	protected static string Label(string name) {
		return Engine.Find(name).GetComponent<Text>().text;
	}

	public void Dispose() {
		Console.SetError(new StreamWriter(Console.OpenStandardError()) { AutoFlush = true });
	}
}
