// Stand-in for the maker's sign-in service and its Google Play Games extension: no account is signed in here.
using UnityEngine;

public class SocialPlatformCenter
{
    public static SocialPlatformCenter Instance { get; } = new SocialPlatformCenter();

    public static void SignIn()
    {
        Debug.Log("Sign-in: no account is signed in here");
    }
}

public static class SocialPlatformGamePlayExtension
{
    public static void ActivateGoogleGamePlay(this SocialPlatformCenter center)
    {
        Debug.Log("Sign-in: Google Play Games is not here; the local platform stays active");
    }
}
