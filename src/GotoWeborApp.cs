/*
 * Opens one of two web pages through Application.OpenURL when a UI button passes an index.
 */
using UnityEngine;

public class GotoWeborApp : MonoBehaviour
{
    private const string FBWebURL = "https://www.facebook.com/ObvoLix";
    private string FBAppURL = "fb://page/ObvoLix";
    private bool launchedApp;
    private float waitTime = 2;

    private const string storeWebURL = "https://play.google.com/store/apps/dev?id=1234567890123456789";
    private string storeAppURL = "market://dev?id=1234567890123456789";

    public void OpenPage(int i)
    {
        // Index 0 opens the first page, and every other value, including negatives, opens the
        // store page.
        Application.OpenURL(i == 0 ? FBWebURL : storeWebURL);
    }
}
