// A plain stand-in of the Android in-app billing plug-in (GoogleIAB): no store, nothing is bought.
public class GoogleIAB
{
    public static bool bound = true;
    public static void unbindService() { bound = false; }
}
