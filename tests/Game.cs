// Runs the player on a fresh data folder with a script of commands, as a person would type them,
// and gives back what it printed and what it saved.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;

public sealed class Game : IDisposable
{
    public readonly string Data = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
    public string Output = "";

    static string PlayerExe
    {
        get
        {
            var here = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            var config = new DirectoryInfo(here).Parent.Name;
            return Path.GetFullPath(Path.Combine(here, "..", "..", "..", "..", "player", "bin", config, "net48", "player.exe"));
        }
    }

    /// <summary>For tests that call the scripts here: General opens the database once, so the
    /// folder stays for the whole run.</summary>
    public static void UseDataFolderInProcess()
    {
        var data = Path.Combine(Path.GetTempPath(), "game-inprocess");
        Directory.CreateDirectory(data);
        UnityEngine.Application.persistentDataPath = data;
        UnityEngine.Application.streamingAssetsPath = Path.Combine(Path.GetDirectoryName(PlayerExe), "StreamingAssets");
    }

    /// <summary>Plays the lines; the script always starts with a seed, for repeatable draws.</summary>
    public string Play(params string[] lines)
    {
        var info = new ProcessStartInfo("mono", "\"" + PlayerExe + "\" \"" + Data + "\"")
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false,
        };
        using (var p = Process.Start(info))
        {
            p.StandardInput.WriteLine("seed 1");
            foreach (var l in lines) p.StandardInput.WriteLine(l);
            p.StandardInput.Close();
            Output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
        }
        return Output;
    }

    /// <summary>The last line printed.</summary>
    public string LastLine { get { return Output.TrimEnd().Split('\n').Last().TrimEnd('\r'); } }

    /// <summary>The value a text or find command printed for path, the last time.</summary>
    public string Shown(string path)
    {
        var line = Output.Split('\n').LastOrDefault(l => l.StartsWith(path + ": "));
        return line == null ? null : line.Substring(path.Length + 2).TrimEnd('\r');
    }

    public object Sql(string query)
    {
        using (var c = new SqliteConnection("Data Source=" + Path.Combine(Data, "GameMaster.db")))
        {
            c.Open();
            using (var cmd = c.CreateCommand())
            {
                cmd.CommandText = query;
                return cmd.ExecuteScalar();
            }
        }
    }

    public long Int(string query) { return Convert.ToInt64(Sql(query)); }

    public string Pref(string key)
    {
        var line = File.ReadAllLines(Path.Combine(Data, "PlayerPrefs.txt")).FirstOrDefault(l => l.StartsWith(key + "\t"));
        return line == null ? null : System.Text.RegularExpressions.Regex.Unescape(line.Substring(key.Length + 1));
    }

    public void SetPref(string key, string value)
    {
        var file = Path.Combine(Data, "PlayerPrefs.txt");
        var lines = File.ReadAllLines(file).Where(l => !l.StartsWith(key + "\t")).ToList();
        lines.Add(key + "\t" + System.Text.RegularExpressions.Regex.Escape(value));
        File.WriteAllLines(file, lines);
    }

    /// <summary>A new game played to the battle on main: the party formed, the first story read.</summary>
    public static Game InMain()
    {
        var g = new Game();
        g.Play("wait 1", "tap bg", "wait 2", "click MenuIcons/Home", "wait 1", "repeat 7 tap Canvas/MsgWindow", "wait 2");
        return g;
    }

    /// <summary>The start of a later run: Loading, title, then main.</summary>
    public static readonly string[] ToMain = { "wait 1", "tap bg", "wait 2" };

    public string PlayFromTitle(params string[] lines) { return Play(ToMain.Concat(lines).ToArray()); }

    public void Dispose() { try { Directory.Delete(Data, true); } catch (IOException) { } }
}
