/*
 * Holds one permission's name, whether it is granted, and whether a rationale is needed.
 */
namespace Altetia.Android.Permissions
{
	public class AndroidPermission
	{
		public string Name;
		public bool IsGranted;
		public bool RequiresRationale;
	}
}
