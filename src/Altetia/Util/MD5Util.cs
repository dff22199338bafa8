using System.Security.Cryptography;
using System.Text;

namespace Altetia.Util
{
	public static class MD5Util
	{
		/// <summary>
		/// The MD5 of the bytes as 32 lowercase hex digits.
		/// </summary>
		public static string MD5HashToHexString(byte[] _bytes)
		{
			using (MD5 md5 = MD5.Create())
			{
				byte[] hash = md5.ComputeHash(_bytes);
				StringBuilder sb = new StringBuilder(hash.Length * 2);
				for (int i = 0; i < hash.Length; i++)
				{
					sb.Append(hash[i].ToString("x2"));
				}
				return sb.ToString();
			}
		}
	}
}
