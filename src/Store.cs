using UnityEngine;

/// <summary>
/// Store, leaderboard and ad ids and the rating addresses, set on the scene object "DoNotEdit".
/// ButtonsNotifier.Awake copies them into PlayerPrefs.
/// </summary>
public class Store : MonoBehaviour {
    public string IOSInApp1, IOSInApp2, IOSInApp3, IOSInApp4, IOSInApp5, IOSInApp6, IOSInApp7, IOSInApp8;
    public string AndroidInApp1, AndroidInApp2, AndroidInApp3, AndroidInApp4, AndroidInApp5, AndroidInApp6, AndroidInApp7, AndroidInApp8;
    public string GoogleLicenceKey;
    public string IOSLeaderboard1, IOSLeaderboard2, IOSLeaderboard3;
    public string AndroidLeaderboard1, AndroidLeaderboard2, AndroidLeaderboard3;
    public string GoogleAdsIOS, GoogleAdsAndroid;
    public string IOSURL, AndroidURL;
}
