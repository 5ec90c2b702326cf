using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the example scene as a user does, a fresh process a test, and gives back the screen printed
// at the start and after each typed command.
static class Scene {
	public static string[] Run(params string[] commands) {
		return RunIn("C.UTF-8", commands);
	}

	// The same with the device's language set, e.g. "de_DE.UTF-8", which writes numbers with a decimal comma.
	public static string[] RunIn(string locale, params string[] commands) {
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"));
		start.Environment["LC_ALL"] = locale;
		start.RedirectStandardInput = true;
		start.RedirectStandardOutput = true;
		using (Process program = Process.Start(start)) {
			foreach (string command in commands) {
				program.StandardInput.WriteLine(command);
			}
			program.StandardInput.Close();
			string output = program.StandardOutput.ReadToEnd();
			program.WaitForExit();
			Assert.DoesNotContain("exception", output);
			return output.Split("\n> ");
		}
	}

	public static string Last(params string[] commands) {
		return Run(commands).Last();
	}
}
