// Stand-in for EasyMobile's native UI (MobileNativeUI): a toast prints its message.
using UnityEngine;

namespace EasyMobile
{
    public static class MobileNativeUI
    {
        public static void ShowToast(string message)
        {
            Debug.Log("Toast: " + message);
        }
    }
}
