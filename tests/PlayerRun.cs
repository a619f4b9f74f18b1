using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

// Runs the player as its users do: a fresh process reading typed commands, returning what it printed.
static class PlayerRun
{
	public static string NewData() { return Directory.CreateTempSubdirectory("game-").FullName; }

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
