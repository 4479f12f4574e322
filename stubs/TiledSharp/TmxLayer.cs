// Stand-in for TiledSharp's layers, object groups and image layers, written from LevelLoader's calls.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace TiledSharp
{
	public class TmxLayerTile
	{
		public int Gid { get; }

		// The flip flags (bits 0x80000000, 0x40000000, 0x20000000) are masked off
		internal TmxLayerTile(uint rawGid)
		{
			// Only the gid is kept, with no X, Y or flip properties, unlike TiledSharp, whose
			// tiles also give their cell and HorizontalFlip, VerticalFlip and DiagonalFlip.
			Gid = (int)(rawGid & 0x1FFFFFFF);
		}
	}

	public class TmxLayer : ITmxElement
	{
		public string Name { get; }
		public bool Visible { get; }
		public double Opacity { get; }
		public int OrderInZ { get; }
		public List<TmxLayerTile> Tiles { get; }

		internal TmxLayer(XElement layer, int orderInZ)
		{
			Name = Tmx.Name(layer);
			Visible = Tmx.Visible(layer);
			Opacity = Tmx.Double(layer, "opacity", 1.0);
			OrderInZ = orderInZ;
			Tiles = layer.Elements("data").SelectMany(ReadGids).Select(gid => new TmxLayerTile(gid)).ToList();
		}

		// One gid per cell, row by row
		private static IEnumerable<uint> ReadGids(XElement data)
		{
			string encoding = (string)data.Attribute("encoding");
			if (encoding == null)
			{
				return data.Elements("tile").Select(tile => (uint?)tile.Attribute("gid") ?? 0);
			}
			if (encoding == "csv")
			{
				return data.Value.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Select(uint.Parse).ToList();
			}
			if (encoding != "base64")
			{
				throw new NotSupportedException("Unknown layer encoding " + encoding);
			}

			byte[] bytes = Convert.FromBase64String(data.Value.Trim());
			string compression = (string)data.Attribute("compression");
			if (compression != null)
			{
				using MemoryStream input = new MemoryStream(bytes);
				using Stream stream = compression == "gzip" ? new GZipStream(input, CompressionMode.Decompress)
					: compression == "zlib" ? new ZLibStream(input, CompressionMode.Decompress)
					: throw new NotSupportedException("Unknown layer compression " + compression);
				using MemoryStream output = new MemoryStream();
				stream.CopyTo(output);
				bytes = output.ToArray();
			}
			return Enumerable.Range(0, bytes.Length / 4).Select(i => BinaryPrimitives.ReadUInt32LittleEndian(bytes.AsSpan(i * 4))).ToList();
		}
	}

	public class TmxObjectGroup : ITmxElement
	{
		public string Name { get; }
		public bool Visible { get; }
		public TmxList<TmxObject> Objects { get; } = new TmxList<TmxObject>();

		internal TmxObjectGroup(XElement group)
		{
			Name = Tmx.Name(group);
			Visible = Tmx.Visible(group);
			foreach (XElement element in group.Elements("object"))
			{
				Objects.Add(new TmxObject(element));
			}
		}

		public class TmxObject : ITmxElement
		{
			public string Name { get; }
			public double X { get; }
			public double Y { get; }
			public double Width { get; }
			public double Height { get; }
			public TmxLayerTile Tile { get; }
			public List<KeyValuePair<double, double>> Points { get; }
			public PropertyDict Properties { get; }

			internal TmxObject(XElement element)
			{
				Name = Tmx.Name(element);
				X = Tmx.Double(element, "x");
				Y = Tmx.Double(element, "y");
				Width = Tmx.Double(element, "width");
				Height = Tmx.Double(element, "height");
				Properties = Tmx.Properties(element);

				uint? gid = (uint?)element.Attribute("gid");
				Tile = gid != null ? new TmxLayerTile(gid.Value) : null;

				// "x,y x,y ...", relative to the object's position
				XElement shape = element.Element("polygon") ?? element.Element("polyline");
				if (shape != null)
				{
					Points = ((string)shape.Attribute("points") ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries)
						.Select(pair => pair.Split(','))
						.Select(xy => new KeyValuePair<double, double>(XmlConvert.ToDouble(xy[0]), XmlConvert.ToDouble(xy[1])))
						.ToList();
				}
			}
		}
	}

	public class TmxImageLayer : ITmxElement
	{
		public string Name { get; }
		public bool Visible { get; }
		public double Opacity { get; }
		public double X { get; }
		public double Y { get; }
		public TmxImage Image { get; }
		public int OrderInZ { get; }

		internal TmxImageLayer(XElement layer, string mapFolder, int orderInZ)
		{
			Name = Tmx.Name(layer);
			Visible = Tmx.Visible(layer);
			Opacity = Tmx.Double(layer, "opacity", 1.0);
			X = Tmx.Double(layer, "offsetx", Tmx.Double(layer, "x"));
			Y = Tmx.Double(layer, "offsety", Tmx.Double(layer, "y"));
			XElement image = layer.Element("image");
			Image = image != null ? new TmxImage(image, mapFolder) : null;
			OrderInZ = orderInZ;
		}
	}
}
