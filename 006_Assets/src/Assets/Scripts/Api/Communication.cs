using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

/// <summary>
/// The game's line link to its experience manager. The built-in experience managers (BuiltInCommunication,
/// Replay, Test) derive from it: they write lines through ConsoleExperienceManager.Console.WriteLine, and
/// read the game's replies one at a time from ConsoleExperienceManager.Console.message.
/// </summary>
class Communication
{
    private readonly Queue<string> replies = new Queue<string>();

    public Communication(string argument)
    {
    }

    /// <summary>
    /// The next line from the experience manager, or null if none is waiting.
    /// </summary>
    internal virtual string ReadLine()
    {
        return ConsoleExperienceManager.Console.Dequeue();
    }

    internal virtual void WriteLine(string line)
    {
        replies.Enqueue(line);
    }

    /// <summary>
    /// Called every frame: hands the next reply over once the last one has been read.
    /// </summary>
    internal virtual void Update()
    {
        if (ConsoleExperienceManager.Console.message == null && replies.Count > 0)
            ConsoleExperienceManager.Console.message = replies.Dequeue();
    }
}

/// <summary>
/// An experience manager run as an external program: the game reads its standard output and writes to its standard input.
/// </summary>
class ExternalCommunication : Communication
{
    private readonly Process process;
    private readonly Queue lines = Queue.Synchronized(new Queue());

    public ExternalCommunication(string path, string arguments) : base(path)
    {
        process = new Process();
        process.StartInfo = new ProcessStartInfo(path, arguments)
        {
            UseShellExecute = false,
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        process.OutputDataReceived += (sender, e) => { if (e.Data != null) lines.Enqueue(e.Data); };
        process.Start();
        process.BeginOutputReadLine();
    }

    internal override string ReadLine()
    {
        return lines.Count > 0 ? lines.Dequeue() as string : null;
    }

    internal override void WriteLine(string line)
    {
        process.StandardInput.WriteLine(line);
        process.StandardInput.Flush();
    }

    internal override void Update()
    {
    }
}
