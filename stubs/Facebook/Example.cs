// Stand-in for the Facebook SDK's example scripts (Facebook.Unity.Example): MenuBase draws a menu from OnGUI; LogView prints.
using UnityEngine;

namespace Facebook.Unity.Example
{
    public abstract class MenuBase : MonoBehaviour
    {
        protected string Status { get; set; }

        protected abstract void GetGui();

        void OnGUI()
        {
            GetGui();
        }

        protected bool Button(string label)
        {
            return GUILayout.Button(label);
        }

        protected void HandleResult(IResult result)
        {
            if (result == null)
            {
                Status = "Null Response";
            }
            else if (result.Error != null)
            {
                Status = "Error - Check log for details";
            }
            else
            {
                Status = "Success - Check log for details";
            }
            LogView.AddLog(result == null ? Status : result.ToString());
        }
    }

    public static class LogView
    {
        public static void AddLog(string log)
        {
            // Logs go to standard output here, not into the SDK example's on-screen log.
            System.Console.WriteLine("[LogView] " + log);
        }
    }
}
