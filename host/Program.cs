// The start: reads session lines from a file or standard input and prints the trace.
using System;
using System.IO;

public static class Program
{
    public static int Main(string[] args)
    {
        var input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        var runner = new Runner(Console.Out);
        string line;
        while ((line = input.ReadLine()) != null) runner.Run(line);
        return 0;
    }
}
