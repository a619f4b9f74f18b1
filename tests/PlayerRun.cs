using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

// Runs the player as its users do: a fresh process reading typed commands, returning what it printed.
static class PlayerRun
{
	public static string NewData() { return Directory.CreateTempSubdirectory("game-").FullName; }

	/// <summary>What each command echoed as "> COMMAND" (or with more words after it) printed, in order.</summary>
	public static List<string> Blocks(string output, string command)
	{
		List<string> found = new List<string>();
		foreach (string block in ("\n" + output).Split("\n> ")) {
			int nl = block.IndexOf('\n');
			string line = nl < 0 ? block : block.Substring(0, nl);
			if (line == command || line.StartsWith(command + " ")) found.Add(nl < 0 ? "" : block.Substring(nl + 1));
		}
		return found;
	}

	public static int Count(string text, string what) { return Regex.Matches(text, Regex.Escape(what)).Count; }

	public static string Run(string commands, string data = null, int seed = 1, string args = "")
	{
		data = data ?? NewData();
		string player = Path.Combine(AppContext.BaseDirectory, "Player.dll");
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + player + "\" --seed " + seed + " --data \"" + data + "\" " + args) {
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false
		};
		using (Process p = Process.Start(start)) {
			Task<string> err = p.StandardError.ReadToEndAsync();
			Task<string> output = p.StandardOutput.ReadToEndAsync();
			p.StandardInput.Write(commands.Replace("\r", ""));
			p.StandardInput.Close();
			p.WaitForExit();
			return output.Result + err.Result;
		}
	}
}
