/*
 * Shows a button that starts a worker thread and reports each step in a text box. The button
 * handler and the thread both append lines to threadMessage, which OnGUI redraws on every GUI
 * pass.
 */
using UnityEngine;
using System;
using System.Threading;

public class ThreadTest : MonoBehaviour {
    private string threadMessage;
    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "Start"))
        {
            threadMessage += "ButtonPress \r\n";

            try
            {
                threadMessage += "SetThread \r\n";
                Thread t = new Thread(new ThreadStart(Test));
                threadMessage += "SetFinish \r\n";
                threadMessage += "ThreadStart \r\n";
                t.Start();

            }
            catch (Exception e)
            {
                // Records the exception message if creating or starting the thread throws.
                threadMessage += "ThreadError \r\n";
                threadMessage = threadMessage + e.Message + " \r\n";

            }
        }


        GUI.Box(new Rect(0, 100, Screen.width, Screen.height - 100), threadMessage);
    }

    void Test()
    {
        threadMessage += "ThreadIsStart \r\n";

        int S = 0;

        // Sums 0 through 11, so the thread reports S = 66.
        for (int y = 0; y < 12; y++)
        {
            S += y;
        }

        threadMessage += "S = " + S + "\r\n";
        threadMessage += "ThreadFinish \r\n";
    }
}
