// Stands in for zzTransparencyCapture: saves a transparent PNG of the screen's size (nothing is drawn here) under persistentDataPath.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using UnityEngine;

public static class zzTransparencyCapture
{
	static readonly uint[] crcTable = MakeCrcTable();

	static uint[] MakeCrcTable()
	{
		uint[] table = new uint[256];
		for (uint n = 0; n < 256; n++) {
			uint c = n;
			for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
			table[n] = c;
		}
		return table;
	}

	static void WriteUInt(Stream s, uint v)
	{
		s.WriteByte((byte)(v >> 24));
		s.WriteByte((byte)(v >> 16));
		s.WriteByte((byte)(v >> 8));
		s.WriteByte((byte)v);
	}

	static void WriteChunk(Stream s, string type, byte[] data)
	{
		byte[] head = Encoding.ASCII.GetBytes(type);
		WriteUInt(s, (uint)data.Length);
		s.Write(head, 0, 4);
		s.Write(data, 0, data.Length);
		uint crc = 0xFFFFFFFFu;
		foreach (byte[] part in new[] { head, data })
			foreach (byte b in part) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
		WriteUInt(s, crc ^ 0xFFFFFFFFu);
	}

	public static byte[] EncodeTransparentPng(int width, int height)
	{
		MemoryStream ihdr = new MemoryStream();
		WriteUInt(ihdr, (uint)width);
		WriteUInt(ihdr, (uint)height);
		ihdr.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
		MemoryStream pixels = new MemoryStream();
		using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true)) {
			byte[] row = new byte[1 + width * 4];
			for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
		}
		MemoryStream png = new MemoryStream();
		png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
		WriteChunk(png, "IHDR", ihdr.ToArray());
		WriteChunk(png, "IDAT", pixels.ToArray());
		WriteChunk(png, "IEND", new byte[0]);
		return png.ToArray();
	}

	public static void CaptureAndSave()
	{
		string dir = Application.persistentDataPath;
		Directory.CreateDirectory(dir);
		string path;
		int n = 0;
		do {
			path = Path.Combine(dir, "Screenshot_" + n.ToString("D3") + ".png");
			n++;
		} while (File.Exists(path));
		File.WriteAllBytes(path, EncodeTransparentPng(Screen.width, Screen.height));
		Debug.Log("Captured screenshot: " + path);
	}
}
