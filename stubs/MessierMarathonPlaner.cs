// Stand-in for the main program MessierMarathonPlaner.exe, which is not part of this project.
// When started it only records its start in started.log next to its own exe, and ends.
using System;
using System.IO;

static class MessierMarathonPlaner
{
    static void Main()
    {
        File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "started.log"),
            DateTime.Now.ToString("o") + Environment.NewLine);
    }
}
