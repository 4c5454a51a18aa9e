/*
 * While enabled, mirrors Unity log messages into an on-screen editable text area, newest first;
 * the log text is static, so all instances share it.
 */
using UnityEngine;

    namespace DebugStuff
    {
        public class ConsoleToGUI : MonoBehaviour
        {
            string output;
            string stack;

            private static string myLog = string.Empty;

            void OnEnable()
            {
                Application.logMessageReceived += Log;
            }

            void OnDisable()
            {
                Application.logMessageReceived -= Log;
            }

            public void Log(string logString, string stackTrace, LogType type)
            {
                output = logString;
                stack = stackTrace;

                myLog = output + "\n" + myLog;
                // Past 5000 characters the log is cut to its first 4000, dropping the oldest
                // lines.
                if (myLog.Length > 5000)
                {
                    myLog = myLog.Substring(0, 4000);
                }
            }

            void OnGUI()
            {
                myLog = GUI.TextArea(new Rect(10, 10, Screen.width - 10, Screen.height - 10), myLog);

            }


        }
    }
