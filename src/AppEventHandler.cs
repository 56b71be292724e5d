/// <summary>
/// Tells the scripts whether purchases and ads go through the mobile store.
/// </summary>
public class AppEventHandler {
	
	//true only in a build for iOS or Android
#if UNITY_IOS || UNITY_ANDROID
	public static bool isiOSorAndroid = true;
#else
	public static bool isiOSorAndroid = false;
#endif
}
