// Stand-in for the GrowthPush push service's SDK (not the SDK itself): each call prints one line.
public class GrowthPush
{
	public enum Environment
	{
		Production
	}

	public static void Initialize(int applicationId, string credentialId, Environment environment, bool debug, string senderId)
	{
		System.Console.WriteLine("[push] initialized " + applicationId + " for " + environment);
	}

	public static void TrackEvent(string name)
	{
		System.Console.WriteLine("[push] event " + name);
	}

	public static void SetDeviceTags()
	{
		System.Console.WriteLine("[push] device tags set");
	}

	public static void ClearBadge()
	{
		System.Console.WriteLine("[push] badge cleared");
	}
}
