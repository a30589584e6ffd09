/*
 * Computes MD5 checksums as 32 uppercase hex characters. The string's UTF-8 bytes are hashed, and
 * the dashes are removed from BitConverter's dash-separated output.
 */
using System.Security.Cryptography;
using System.Text;

namespace DorriDor
{
	public class SSCDHelper
	{
		private const string Separator = "-";

		#region Utility Methods

		/// <summary>
		/// Parts are joined with no separator, so {"ab","c"} and {"a","bc"} give the same checksum.
		/// </summary>
		public static string GetMd5Sum(params string[] str)
		{
			return GetMd5Sum(string.Join(string.Empty, str));
		}

		public static string GetMd5Sum(string str)
		{
			var encoding = new UTF8Encoding();
			var data = encoding.GetBytes(str);

			string md5;
			using (var md5hash = new MD5CryptoServiceProvider())
			{
				md5 = System.BitConverter.ToString(md5hash.ComputeHash(data)).Replace(Separator, string.Empty);
			}

			return md5;
		}

		#endregion
	}
}
