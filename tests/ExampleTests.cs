/*
 * Runs the program's entry point once against a scripted stdin and checks the states, status
 * lines, purchase tip and unknown-command echo it prints.
 */
using System;
using System.IO;
using Xunit;

// The start: input lines on stdin, states and status lines out.
public class ExampleTests
{
    [Fact]
    public void TheStartPrintsStatesAndAStatusLineForEachInputLine()
    {
        // Both real console streams are kept so the finally block can put them back even if Main
        // throws; otherwise later tests would read and write the replaced streams.
        TextReader input = Console.In;
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetIn(new StringReader("frames 2\njump\nframes 2\nbuy 1 100 6\nfoo\n"));
        Console.SetOut(output);
        try
        {
            Program.Main();
        }
        finally
        {
            Console.SetIn(input);
            Console.SetOut(console);
        }
        // Carriage returns are stripped so Windows line endings leave no trailing "\r" to spoil
        // the exact Contains matches.
        string[] lines = output.ToString().Replace("\r", "").TrimEnd().Split('\n');
        Assert.Contains("state: Run", lines);
        Assert.Contains("state: Jump", lines);
        Assert.Contains("status: state=Jump hp=120/120 distance=0.6 score=6 open=-", lines);
        Assert.Contains("tip: 金币不足，是否花费<size=44><color=#ffff00>6</color></size>元购买 100金币？", lines);
        Assert.Contains("unknown: foo", lines);
        // Only lines starting with "status:" are counted, so the state, tip and unknown lines do
        // not add to it.
        Assert.Equal(6, Array.FindAll(lines, line => line.StartsWith("status:")).Length);
    }
}
