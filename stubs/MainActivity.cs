/*
 * Stand-in for the host app's Android activity, which the game reaches through Unity's Java
 * bridge. The activity is not rebuilt: only the members that src/AndroidTester.cs calls.
 */
using System;
using UnityEngine;

namespace com.dratedex.civbuilding
{
    public class MainActivity
    {
        public static MainActivity Instance = new MainActivity();

        public void SayHi(string text)
        {
            Console.WriteLine("toast: " + text);
        }

        public int GetSum(int a, int b)
        {
            return a + b;
        }

        // Sends the text back to the game, as UnitySendMessage does.
        public static void SendUnity(string text)
        {
            GameObject.Find("AndroidTester").SendMessage("AndroidCallUnityMsg", text);
        }
    }
}
