// Stand-in for the licence server that the anti-piracy check asks. It cannot be had here, so it
// always refuses: no copy is ever licensed.
public static class LicenseServer
{
	public static bool IsLicensed()
	{
		return false;
	}
}
