// The start: reads session lines from a file or standard input and prints the trace.
using System;
using System.IO;

public static class Program
{
    public static int Main(string[] args)
    {
        new Runner(Console.Out).RunAll(args.Length > 0 ? File.OpenText(args[0]) : Console.In);
        return 0;
    }
}
