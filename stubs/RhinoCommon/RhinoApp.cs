// Stand-in for the Rhino host (RhinoCommon): the application, commands and plug-ins, written
// from the plug-in's calls. Commands run from the command line on standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Commands;

namespace Rhino
{
    public delegate void KeyboardHookEvent(int key);

    public static class RhinoApp
    {
        public static event KeyboardHookEvent KeyboardEvent;
        public static void WriteLine(string message) => Console.WriteLine(message);
        internal static void OnKeyboardEvent(int key) => KeyboardEvent?.Invoke(key);

        // Runs the last created command of that English name in the active document.
        public static bool RunScript(string script, bool echo)
        {
            var command = Command.Created.LastOrDefault(c => c.EnglishName.Equals(script.Trim(), StringComparison.OrdinalIgnoreCase));
            if (command == null)
            {
                WriteLine("Unknown command: " + script);
                return false;
            }
            var result = command.RunCommand(RhinoDoc.ActiveDoc, RunMode.Interactive);
            if (echo) WriteLine(command.EnglishName + ": " + result);
            return result == Result.Success;
        }
    }
}

namespace Rhino.Commands
{
    public enum Result { Success, Cancel, Nothing, Failure }
    public enum RunMode { Interactive, Scripted }

    public abstract class Command
    {
        internal static readonly List<Command> Created = new List<Command>();
        protected Command() => Created.Add(this);
        public abstract string EnglishName { get; }
        protected internal abstract Result RunCommand(RhinoDoc doc, RunMode mode);
    }
}

namespace Rhino.PlugIns
{
    public abstract class PlugIn
    {
    }
}
