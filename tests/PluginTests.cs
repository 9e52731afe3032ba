/*
 * Checks the ad plugin's logger levels and the joining of layout params. Capture swaps Console.Out
 * for a StringWriter while the action runs, and restores it in finally even when the action
 * throws; CountingTests uses it too. The assembly attribute turns off parallel tests, since the
 * static state would mix between them.
 */
using System;
using System.IO;
using NendUnityPlugin.Common;
using NendUnityPlugin.Layout;
using Xunit;

// The engine stand-in and GlobalVariables are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PluginTests
{
	internal static string Capture(Action action)
	{
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	static string LogAll()
	{
		return Capture(() =>
		{
			NendAdLogger.D("d{0}", 1);
			NendAdLogger.I("i{0}", 2);
			NendAdLogger.W("w{0}", 3);
			NendAdLogger.E("e{0}", 4);
		});
	}

	[Fact]
	public void LoggerPrintsOnlyFromTheLevelSetUp()
	{
		// Before any level is set nothing prints. Debug prints all four with their prefixes, and
		// Warn only the last two.
		Assert.Equal("", LogAll());

		NendAdLogger.LogLevel = NendAdLogger.NendAdLogLevel.Debug;
		// Removing \r keeps the check valid where the newline is \r\n.
		Assert.Equal("Log: d1\nLog: i2\nWarning: w3\nError: e4\n", LogAll().Replace("\r", ""));
		NendAdLogger.LogLevel = NendAdLogger.NendAdLogLevel.Warn;
		Assert.Equal("Warning: w3\nError: e4\n", LogAll().Replace("\r", ""));
		NendAdLogger.LogLevel = NendAdLogger.NendAdLogLevel.None;
		Assert.Equal("", LogAll());
	}

	[Fact]
	public void LayoutParamsJoinInTheirOrder()
	{
		var layout = new NendAdDefaultLayoutParams { gravity = 1, left = 2.5f, top = 3f, right = 4f, bottom = 5f };
		// The fields join in the order gravity, left, top, right, bottom.
		Assert.Equal("1:2.5:3:4:5", layout.Join(":"));
	}
}
