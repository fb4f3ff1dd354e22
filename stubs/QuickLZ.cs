// Stand-in for QuickLZ (an outside compression library no package registry serves), with the
// call the game makes, decompress(byte[]), plus compress(byte[]) for the server stand-in. It is
// not QuickLZ's format: both hand on to System.IO.Compression's deflate, so a body compressed by
// compress comes back whole from decompress. A body that does not inflate gives null, which the
// game's frame parser treats as incomplete.
using System.IO;
using System.IO.Compression;

public static class QuickLZ
{
	public static byte[] compress (byte[] source)
	{
		MemoryStream output = new MemoryStream ();
		using (DeflateStream deflate = new DeflateStream (output, CompressionLevel.Fastest, true))
			deflate.Write (source, 0, source.Length);
		return output.ToArray ();
	}

	public static byte[] decompress (byte[] source)
	{
		try {
			MemoryStream output = new MemoryStream ();
			using (DeflateStream inflate = new DeflateStream (new MemoryStream (source), CompressionMode.Decompress))
				inflate.CopyTo (output);
			return output.ToArray ();
		} catch (InvalidDataException) {
			return null;
		}
	}
}
