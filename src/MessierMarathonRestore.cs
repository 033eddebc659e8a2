/*
 * Restores the executable from the newest "backup-*" folder under Backups beside this program, but
 * only when no MessierMarathonPlaner process is running and the user confirms. Before overwriting,
 * it copies the current executable into a timestamped restore-safety folder. It then starts the
 * restored program. Exit codes are 0 for success or cancel, 1 when no backup exists, 2 when the
 * planner is running, and 3 for any exception.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

static class MessierMarathonRestore
{
    private const string AppName = "Messier Marathon Planer";
    private const string MainExe = "MessierMarathonPlaner.exe";

    [STAThread]
    static int Main()
    {
        Application.EnableVisualStyles();

        string root = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
        string backups = Path.Combine(root, "Backups");

        try
        {
            // The process name is matched without its ".exe" extension.
            Process[] running = Process.GetProcessesByName("MessierMarathonPlaner");
            if (running.Length > 0)
            {
                MessageBox.Show("Bitte den Messier Marathon Planer zuerst beenden und die Wiederherstellung danach erneut starten.",
                    AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return 2;
            }

            // Names are sorted in descending ordinal order, so "backup-b" is tried before
            // "backup-a". A folder that lacks the executable is skipped in favour of the next one.
            string source = Directory.Exists(backups)
                ? Directory.GetDirectories(backups, "backup-*")
                    .OrderByDescending(path => path, StringComparer.OrdinalIgnoreCase)
                    .Select(path => Path.Combine(path, MainExe))
                    .FirstOrDefault(File.Exists)
                : null;

            if (string.IsNullOrEmpty(source))
            {
                MessageBox.Show("Es ist noch keine frühere Programmversion gesichert.", AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return 1;
            }

            DialogResult result = MessageBox.Show(
                "Die zuletzt vor einem Update gesicherte Programmversion wird wiederhergestellt. Fortfahren?",
                AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (result != DialogResult.Yes)
            {
                return 0;
            }

            string target = Path.Combine(root, MainExe);
            // The timestamp has one-second resolution, so two restores in the same second share a
            // folder. The overwrite flag on the copy below lets that work.
            string safety = Path.Combine(backups, "restore-safety-" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
            Directory.CreateDirectory(safety);
            if (File.Exists(target))
            {
                File.Copy(target, Path.Combine(safety, MainExe), true);
            }
            File.Copy(source, target, true);

            MessageBox.Show("Die frühere Version wurde wiederhergestellt und wird jetzt gestartet.",
                AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            Process.Start(target);
            return 0;
        }
        catch (Exception ex)
        {
            MessageBox.Show("Die Wiederherstellung ist fehlgeschlagen:\n\n" + ex.Message,
                AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return 3;
        }
    }
}
