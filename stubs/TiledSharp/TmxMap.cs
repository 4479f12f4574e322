// Stand-in for the TiledSharp library (a TMX/TSX map reader), written from LevelLoader's calls.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace TiledSharp
{
	public interface ITmxElement
	{
		string Name { get; }
	}

	// A list of map elements, read by position or by name (the first item with that name)
	public class TmxList<T> : IEnumerable<T>
	{
		private readonly List<T> items = new List<T>();

		public int Count => items.Count;
		public T this[int index] => items[index];
		public T this[string name] => Contains(name) ? items[IndexOf(name)] : throw new KeyNotFoundException("No element named " + name);
		public bool Contains(string name) => IndexOf(name) >= 0;
		public IEnumerator<T> GetEnumerator() => items.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
		internal void Add(T item) => items.Add(item);
		private int IndexOf(string name) => items.FindIndex(item => item is ITmxElement element && element.Name == name);
	}

	public class TmxMap
	{
		public int Width { get; }
		public int Height { get; }
		public int TileWidth { get; }
		public int TileHeight { get; }
		public TmxList<TmxTileset> Tilesets { get; } = new TmxList<TmxTileset>();
		public TmxList<TmxLayer> Layers { get; } = new TmxList<TmxLayer>();
		public TmxList<TmxObjectGroup> ObjectGroups { get; } = new TmxList<TmxObjectGroup>();
		public TmxList<TmxImageLayer> ImageLayers { get; } = new TmxList<TmxImageLayer>();

		public TmxMap(string path)
		{
			XElement map = XDocument.Load(path).Root;
			int separator = path.LastIndexOfAny(new char[] { '/', '\\' });
			string folder = separator < 0 ? null : path.Substring(0, separator);

			Width = (int?)map.Attribute("width") ?? 0;
			Height = (int?)map.Attribute("height") ?? 0;
			TileWidth = (int?)map.Attribute("tilewidth") ?? 0;
			TileHeight = (int?)map.Attribute("tileheight") ?? 0;

			foreach (XElement tileset in map.Elements("tileset"))
			{
				Tilesets.Add(new TmxTileset(tileset, folder));
			}

			// Drawing order counted from the top: the last layer of any kind in the file is 0
			List<XElement> allLayers = map.Elements().Where(e => e.Name == "layer" || e.Name == "objectgroup" || e.Name == "imagelayer").ToList();
			int orderInZ = allLayers.Count;
			foreach (XElement element in allLayers)
			{
				orderInZ--;
				if (element.Name == "layer")
				{
					Layers.Add(new TmxLayer(element, orderInZ));
				}
				else if (element.Name == "objectgroup")
				{
					ObjectGroups.Add(new TmxObjectGroup(element));
				}
				else
				{
					ImageLayers.Add(new TmxImageLayer(element, folder, orderInZ));
				}
			}
		}
	}

	// Helpers shared by the map's parts
	internal static class Tmx
	{
		public static string Name(XElement element)
		{
			return (string)element.Attribute("name") ?? "";
		}

		public static bool Visible(XElement element)
		{
			return (string)element.Attribute("visible") != "0";
		}

		public static double Double(XElement element, string name, double defaultValue = 0.0)
		{
			return (double?)element.Attribute(name) ?? defaultValue;
		}

		// Joins a source attribute to the map's folder (null when none) with '/', without normalising "../"
		public static string Join(string folder, string source)
		{
			return folder == null ? source : folder + "/" + source;
		}

		public static PropertyDict Properties(XElement element)
		{
			PropertyDict properties = new PropertyDict();
			foreach (XElement property in element.Elements("properties").Elements("property"))
			{
				properties[Name(property)] = (string)property.Attribute("value") ?? property.Value;
			}
			return properties;
		}
	}
}
