/*
 * Plain holder for a longitude and latitude pair stored as doubles.
 */
namespace FyberPlugin
{
	public class Location
	{
		public double Long { get; set;}

		public double Lat { get; set;}

		public Location()
		{

		}

	}
}
