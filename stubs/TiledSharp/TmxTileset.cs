// Stand-in for TiledSharp's tilesets (inline or .tsx) and tiles, written from LevelLoader's calls.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace TiledSharp
{
	public class PropertyDict : Dictionary<string, string>
	{
	}

	public class TmxImage
	{
		public string Source { get; }

		internal TmxImage(XElement image, string mapFolder)
		{
			Source = Tmx.Join(mapFolder, (string)image.Attribute("source") ?? "");
		}
	}

	public class TmxTileset
	{
		public int FirstGid { get; }
		public int TileWidth { get; }
		public int TileHeight { get; }
		public int Margin { get; }
		public int Spacing { get; }
		public TmxImage Image { get; }
		public List<TmxTilesetTile> Tiles { get; } = new List<TmxTilesetTile>();

		// An external tileset (source="x.tsx") is read from the map's folder; its image too is
		// joined to the map's folder
		internal TmxTileset(XElement element, string mapFolder)
		{
			FirstGid = (int?)element.Attribute("firstgid") ?? 1;
			string source = (string)element.Attribute("source");
			if (source != null)
			{
				element = XDocument.Load(Tmx.Join(mapFolder, source)).Root;
			}

			TileWidth = (int?)element.Attribute("tilewidth") ?? 0;
			TileHeight = (int?)element.Attribute("tileheight") ?? 0;
			Margin = (int?)element.Attribute("margin") ?? 0;
			Spacing = (int?)element.Attribute("spacing") ?? 0;
			XElement image = element.Element("image");
			Image = image != null ? new TmxImage(image, mapFolder) : null;

			foreach (XElement tile in element.Elements("tile"))
			{
				Tiles.Add(new TmxTilesetTile(tile));
			}
		}
	}

	public class TmxTilesetTile
	{
		public int Id { get; }
		public PropertyDict Properties { get; }
		public List<TmxAnimationFrame> AnimationFrames { get; }
		public TmxList<TmxObjectGroup> ObjectGroups { get; } = new TmxList<TmxObjectGroup>();

		internal TmxTilesetTile(XElement tile)
		{
			Id = (int?)tile.Attribute("id") ?? 0;
			Properties = Tmx.Properties(tile);
			AnimationFrames = tile.Elements("animation").Elements("frame").Select(frame => new TmxAnimationFrame(frame)).ToList();

			// The tile's collision shapes
			foreach (XElement group in tile.Elements("objectgroup"))
			{
				ObjectGroups.Add(new TmxObjectGroup(group));
			}
		}
	}

	public class TmxAnimationFrame
	{
		public int Id { get; }
		public int Duration { get; }

		internal TmxAnimationFrame(XElement frame)
		{
			Id = (int?)frame.Attribute("tileid") ?? 0;
			Duration = (int?)frame.Attribute("duration") ?? 0;
		}
	}
}
