// Stand-in for the app's installer (AppPayload.exe) that the release carries, which can't be had here.
// With --install-silent it installs itself where DownloadSetup's Open App starts the app; run with no
// argument, as the installed app, it says that it started.
using System;
using System.IO;

public static class AppPayload {
  public static int Main(string[] args) {
    if (args.Length == 1 && args[0] == "--install-silent") {
      try {
        string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Programs", "velviRix Business Solution");
        Directory.CreateDirectory(folder);
        File.Copy(typeof(AppPayload).Assembly.Location, Path.Combine(folder, "velviRix Business Solution.exe"), true);
        return 0;
      } catch (Exception error) {
        Console.WriteLine(error.Message);
        return 1;
      }
    }
    Console.WriteLine("velviRix Business Solution started");
    return 0;
  }
}
