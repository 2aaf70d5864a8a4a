/*
 * A static text channel: WriteLine queues outgoing lines on a synchronized queue that Dequeue
 * drains one at a time, returning null when empty, while ReadLine waits for another thread to set
 * message.
 */
using System;
using System.Collections;
using UnityEngine;

namespace ConsoleExperienceManager
{
    static class Console
    {
        internal static string message = null;
        static Queue outputQueue = Queue.Synchronized(new Queue());
        internal static void WriteLine(string s)
        {
            outputQueue.Enqueue(s);
        }

        internal static string Dequeue()
        {
            if (outputQueue.Count > 0)
            {
                return outputQueue.Dequeue() as string;
            }
            else
            {
                return null;
            }
            
        }

        internal static string ReadLine()
        {       
            // Sleep(0) gives up the rest of the time slice while polling for a message.
            while (message == null)
            {
                System.Threading.Thread.Sleep(0);
            }

            string returnMessage = message;
            // Clearing message after copying it lets the next ReadLine call wait for a fresh
            // value.
            message = null;
            return returnMessage;
        }
    }
}
