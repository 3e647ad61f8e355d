using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Opens the example's scene on a save of "key=value" lines and runs the example's commands. Log holds
/// what the scene printed during the last open or run.
/// </summary>
public static class Scene {
	public static StringWriter log;
	
	public static void open(string save, string level = "Mission1", string platform = "WindowsPlayer", string language = "En"){
		File.WriteAllText("PlayerPrefs.txt", save.Replace(' ', '\n'));
		log = new StringWriter();
		Console.SetOut(log);
		Host.open(level, platform, language);
	}
	
	public static string paused(string save, params string[] commands){
		open(save);
		run("pause", "frames 25");
		return run(commands);
	}
	
	public static string run(params string[] commands){
		log.GetStringBuilder().Clear();
		foreach(string command in commands)
			Host.command(command);
		return Host.state();
	}
}
