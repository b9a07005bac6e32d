/*
 * Log.Invoke writes its message to standard output through Console.WriteLine.
 */
using System;

namespace AppLog
{
    public static class Log
    {
        public static void Invoke(object msg)
        {
            Console.WriteLine(msg);
        }
    }
}
