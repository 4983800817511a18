using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class Encription
{
	/// <summary>
	/// Placeholder key; a release build puts its own 24-byte key in.
	/// </summary>
	private static string TRIPLE_DES_KEY = "YOUR_24_BYTE_TRIPLEDES!!";

	/// <summary>
	/// TripleDES (ECB, PKCS7) of the UTF-8 text, as Base64.
	/// </summary>
	public static string SimpleTripleDes(string text)
	{
		using (TripleDES des = TripleDES.Create())
		{
			des.Key = Encoding.UTF8.GetBytes(TRIPLE_DES_KEY);
			des.Mode = CipherMode.ECB;
			des.Padding = PaddingMode.PKCS7;

			byte[] data = Encoding.UTF8.GetBytes(text);
			byte[] encrypted = des.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
			return Convert.ToBase64String(encrypted);
		}
	}
}
