/*
 * Transforms strings character by character with XOR: SERT uses one integer for every character,
 * while XorEncode and XorDecode cycle through a key string. Because XOR undoes itself, either
 * keyed method reverses the other when given the same key.
 */
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Reflection;

internal class Module1
{
	[DllImport("kernel32.dll")]
	private static extern unsafe bool VirtualProtect(byte* lpAddress, int dwSize, uint flNewProtect, ref uint lpflOldProtect);
	public static string SERT(string e, int n)
	{
		// Only callers in this same assembly get a result; a call from any other assembly gets
		// null.
		if (Assembly.GetExecutingAssembly().FullName != Assembly.GetCallingAssembly().FullName)
		{
			return null;
		}
		StringBuilder stringBuilder = new StringBuilder();
		for (int index = 0; index < e.Length; index++)
		{
			// The XOR yields an int, and the cast to char keeps only its low 16 bits.
			stringBuilder.Append((char)(e[index] ^ n));
		}
		return stringBuilder.ToString();
	}
	public static string XorEncode(string text, string key)
	{
		StringBuilder stringBuilder = new StringBuilder();
		// An empty key makes n % key.Length divide by zero and throw.
		for (int n = 0; n < text.Length; n++)
		{
			stringBuilder.Append((char)(text[n] ^ key[n % key.Length]));
		}
		return stringBuilder.ToString();
	}
	public static string XorDecode(string text, string key)
	{
		StringBuilder stringBuilder = new StringBuilder();
		for (int n = 0; n < text.Length; n++)
		{
			stringBuilder.Append((char)(text[n] ^ key[n % key.Length]));
		}
		return stringBuilder.ToString();
	}
}
