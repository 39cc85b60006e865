// Stand-in for the Tizen platform's performance tracer (Tizen.Tracer): keeps the open trace
// sections on a stack (Begin opens one, End closes the latest) and writes each, and each traced
// value, to standard error.
using System;
using System.Collections.Generic;

namespace Tizen
{
    public static class Tracer
    {
        private static readonly Stack<string> s_sections = new Stack<string>();

        public static void Begin(string name)
        {
            lock (s_sections)
            {
                s_sections.Push(name);
            }
            Console.Error.WriteLine("T/TRACE: begin {0}", name);
        }

        public static void TraceValue(int value, string name)
        {
            Console.Error.WriteLine("T/TRACE: {0} = {1}", name, value);
        }

        public static void End()
        {
            string name = null;
            lock (s_sections)
            {
                if (s_sections.Count > 0)
                {
                    name = s_sections.Pop();
                }
            }
            Console.Error.WriteLine("T/TRACE: end {0}", name);
        }
    }
}
