// Stand-in for the conversion library's wrapper; see ConversionWrapper.csproj.
namespace ConversionWrapper
{
	using System;
	using System.Text;

	/// <summary>Converts bytes or text to their stored form and back (Base64 here, no cipher).</summary>
	public static class ConversionDllWrapper
	{
		/// <summary>The stored form of the bytes.</summary>
		public static string Convert(byte[] data)
		{
			return System.Convert.ToBase64String(data);
		}

		/// <summary>The bytes of a stored form made by <see cref="Convert(byte[])"/>.</summary>
		public static byte[] DeConvert(string text)
		{
			return System.Convert.FromBase64String(text);
		}

		/// <summary>Text to its stored form (<paramref name="toStoredForm"/> true) or back.</summary>
		public static string Convert(string text, bool toStoredForm)
		{
			return toStoredForm
				? Convert(Encoding.UTF8.GetBytes(text))
				: Encoding.UTF8.GetString(DeConvert(text));
		}
	}
}
