using System;
using System.IO;
using System.Text;

/// <summary>
/// dotnet run --project example -- [--data DIR] [--seed N] [SCRIPT]
/// Builds the scene, runs its first frame, then reads commands from SCRIPT (else standard input)
/// and prints what the player reads after each.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".idle-cultivation");
        int? seed = null;
        string script = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data" && i + 1 < args.Length)
            {
                data = args[++i];
            }
            else if (args[i] == "--seed" && i + 1 < args.Length)
            {
                seed = int.Parse(args[++i]);
            }
            else if (script == null && !args[i].StartsWith("--"))
            {
                script = args[i];
            }
            else
            {
                Console.Error.WriteLine("usage: Example [--data DIR] [--seed N] [SCRIPT]");
                return 2;
            }
        }

        Session session = Session.Open(data, seed);
        Print(session.Opening);
        TextReader input = script == null ? Console.In : new StreamReader(script, Encoding.UTF8);
        string line;
        while ((line = input.ReadLine()) != null)
        {
            if (script != null && line.Trim().Length > 0)
            {
                Console.WriteLine("> " + line.Trim());
            }
            Print(session.Do(line));
        }
        return 0;
    }

    static void Print(string text)
    {
        if (!string.IsNullOrEmpty(text))
        {
            Console.WriteLine(text);
        }
    }
}
