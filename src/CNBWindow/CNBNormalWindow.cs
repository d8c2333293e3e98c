/*
 * Passes view requests to WindowManager, always opening views at depth 10.
 */
using CNBView;
using UnityEngine;

namespace CNBWindow
{
    public class CNBNormalWindow : Singleton<CNBNormalWindow>
    {
        public bool CheckView(string windowName)
        {
            return WindowManager.GetView(windowName);
        }

        public GameObject ShowView(string windowName)
        {
            return WindowManager.ShowView(windowName, 10);
        }

        public void CloseView(string windowName)
        {
            WindowManager.CloseView(windowName);
        }
    }
}
