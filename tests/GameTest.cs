/*
 * Base for the xUnit game tests. Its helpers wrap scene loading with one frame step, taps sent as
 * text commands through Commands, running time forward, finding objects by name or type, and
 * checking the engine log and error list. Test parallelization is switched off for the assembly
 * because all of this is process-wide static state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a fresh engine, a new preferences file and the game's static fields as at start; the scenes are the example's.
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// Captured once, when the class is first initialized. Constants and readonly fields are
	/// excluded, and generic type definitions are skipped because their static fields cannot be
	/// read without type arguments.
	/// </summary>
	static readonly Dictionary<FieldInfo, object> startValues = typeof(Constants).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.ToDictionary(f => f, f => f.GetValue(null));

	readonly string prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".prefs");

	protected GameTest()
	{
		// Set first, before the engine reset, the static restore and scene registration.
		Environment.SetEnvironmentVariable("GAME_PREFS", prefs);
		EngineHost.Reset();
		foreach (KeyValuePair<FieldInfo, object> start in startValues)
			start.Key.SetValue(null, start.Value);
		InAppHandler.receiptServerUrl = ReceiptServer.Start();
		Scenes.Register();
		// A fixed seed makes every test's random choices repeat from run to run.
		UnityEngine.Random.seed = 7;
	}

	public void Dispose()
	{
		EngineHost.Reset();
		File.Delete(prefs);
	}

	protected static void Load(string scene)
	{
		Application.LoadLevel(scene);
		// One 1/30 s frame after LoadLevel lets the loaded scene take effect before the test
		// inspects it.
		EngineHost.Step(1f / 30f);
	}

	protected static void Tap(string name, string method)
	{
		Commands.Execute("tap " + name + " " + method);
	}

	protected static void Wait(float seconds)
	{
		EngineHost.Run(seconds);
	}

	// Any live object of that name, shown or hidden.
	protected static GameObject Find(string name)
	{
		// Returns the first object of that name and null when none exists.
		foreach (GameObject g in EngineHost.Objects)
			if (g.name == name)
				return g;
		return null;
	}

	protected static T Get<T>() where T : Object
	{
		return Object.FindObjectOfType<T>();
	}

	protected static bool Logged(string text)
	{
		return EngineHost.Log.Exists(l => l.Contains(text));
	}

	protected static void NoScriptErrors()
	{
		// On failure, the message lists every logged error, one per line.
		Assert.True(EngineHost.Errors.Count == 0, string.Join("\n", EngineHost.Errors));
	}
}
