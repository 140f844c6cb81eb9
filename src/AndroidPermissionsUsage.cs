/// <summary>
/// Lazily created singleton that asks for external storage access on Android when write permission
/// is missing. InitiatePermissionsUsage checks first and requests only on failure; on other
/// platforms the check passes, so nothing is requested.
/// </summary>
public class AndroidPermissionsUsage  {

    private const string WRITE_STORAGE_PERMISSION = "android.permission.WRITE_EXTERNAL_STORAGE";
    private const string READ_STORAGE_PERMISSION = "android.permission.READ_EXTERNAL_STORAGE";

    /// <summary>
    /// Both permissions are sent together in the one request made by AskForGrantPermissions.
    /// </summary>
    private readonly string[] permissionNames = new string[]
    {
        WRITE_STORAGE_PERMISSION,
        READ_STORAGE_PERMISSION
    };

    private static AndroidPermissionsUsage _instance;

    public static AndroidPermissionsUsage Instance
    {
        get
        {
            if (_instance == null)
                _instance = new AndroidPermissionsUsage();

            return _instance;
        }
    }

    private AndroidPermissionsUsage() { }

    public void InitiatePermissionsUsage()
    {
        if (!CheckPermissions())
            AskForGrantPermissions();
    }

    private bool CheckPermissions()
    {
        if (UnityEngine.Application.platform != UnityEngine.RuntimePlatform.Android)
            return true;

        // Read permission is not checked here; a granted write permission alone counts as enough.
        return AndroidPermissionsManager.IsPermissionGranted(WRITE_STORAGE_PERMISSION);
    }

    private void AskForGrantPermissions()
    {
        // The callbacks only log the result, and nothing here waits on the answer, so a denial
        // leaves play going on without the permission.
        AndroidPermissionsManager.RequestPermission(permissionNames, new AndroidPermissionCallback(
            grantedPermission =>
            {
                UnityEngine.Debug.Log("permissions granted");
            },
            deniedPermission =>
            {
                UnityEngine.Debug.Log("permissions denied");
            })
        );
    }
}
