using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

// The tests share the one Console.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TELVOVIO.Tests
{
    // Runs the game's own Main on scripted input and returns all that it printed.
    internal static class Script
    {
        public static string Play(params string[] lines)
        {
            return PlayQuest(new string[0], lines);
        }

        public static string PlayQuest(string[] args, params string[] lines)
        {
            return Call("Main", lines, new object[] { args });
        }

        // Runs one of the program's own methods, the private ones too, on scripted input and
        // returns all that it printed.
        public static string Call(string method, string[] lines, params object[] args)
        {
            return Call(method, Input(lines), new StringWriter(), args);
        }

        // The script's lines as the Console reads them.
        public static TextReader Input(string[] lines)
        {
            return new StringReader(string.Join("\n", lines) + "\n");
        }

        public static string Call(string method, TextReader input, StringWriter output, params object[] args)
        {
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            Console.SetIn(input);
            Console.SetOut(output);
            try
            {
                Invoke(method, args);
            }
            finally
            {
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
            }
            return output.ToString();
        }

        public static object Invoke(string method, params object[] args)
        {
            MethodInfo info = typeof(Program).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static);
            return info.Invoke(null, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // One script line repeated: a "Press ENTER" prompt eats any of them, so fights run to
        // their end whatever the dice roll.
        public static string Times(int count, string line)
        {
            return string.Join("\n", Enumerable.Repeat(line, count));
        }

        // After a move: fights the encounter it may have rolled, else the main prompt just shows
        // the command list for each line.
        public static string FightIfMet()
        {
            return "fight\n" + Times(40, "attack");
        }

        // A whole GetMap line: the 19 cells of one row, each three characters wide.
        public static string MapRow(string cells)
        {
            return cells.PadRight(19 * 3) + Environment.NewLine;
        }

        public static int Count(string output, string text)
        {
            return output.Split(text).Length - 1;
        }
    }
}
