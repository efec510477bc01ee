using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class OGUtil
{
	/// <summary>
	/// "RRGGBBAA", each channel a byte over 255.
	/// </summary>
	public static Color HexToColor(string hex)
	{
		byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
		byte a = byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber);
		return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
	}

	/// <summary>
	/// The ad network's test-device id: the MD5 of the device id as upper-case hex.
	/// </summary>
	public static string GetDeviceIdForAdmob()
	{
		using(MD5 md5 = MD5.Create())
		{
			byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(SystemInfo.deviceUniqueIdentifier));
			StringBuilder sb = new StringBuilder();
			foreach(byte b in hash)
				sb.Append(b.ToString("X2"));
			return sb.ToString();
		}
	}
}
