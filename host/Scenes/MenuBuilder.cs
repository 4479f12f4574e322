// Scene 1, Menu: the menu script with its iGUI tree (intro, main menu, options, credits, collection
// with its card view), its inspector values (button textures, cards, logos, the 23 pictograms'
// names and share texts) and the shareFiles object.
using System.Collections.Generic;
using iGUI;
using UnityEngine;

namespace Host
{
	public static class MenuBuilder
	{
		// Share (button4) and back (button8) serve several screens, so they sit in container9, which
		// stays shown; container6 holds the elements that the script never uses.
		private const string Layout = @"
root1: container8 -container1 -container2 -container3 -container4 -container6 container9
container8: image1 label4 button17
container1: image2 button1 button2 button3 button5 button6 button7 button14 button15 button18 button19
container2: options label1 button9 button10 button11 button12 button13
container3: image3 label2
container4: collections -container5 -container7
container5: listBox2
container7: image4 cardText cardSport cardTitle
container6: listBox1 label3 button16
container9: button4 button8";

		/// <summary>The pictograms in SpecialCollectibleItemId order: id, Portuguese and English names.</summary>
		public static readonly string[,] Pictograms =
		{
			{ "SWIMMING", "Natação", "Swimming" },
			{ "TRIATHLON", "Triatlo", "Triathlon" },
			{ "ROWING", "Remo", "Rowing" },
			{ "CANOE", "Canoagem", "Canoe" },
			{ "SAILING", "Vela", "Sailing" },
			{ "EQUESTRIAN", "Hipismo", "Equestrian" },
			{ "FOOTBALL_5_A_SIDE", "Futebol de 5", "Football 5-a-side" },
			{ "ARCHERY", "Tiro com arco", "Archery" },
			{ "BOCCIA", "Bocha", "Boccia" },
			{ "TABLE_TENNIS", "Tênis de mesa", "Table tennis" },
			{ "SHOOTING", "Tiro esportivo", "Shooting" },
			{ "WHEELCHAIR_TENNIS", "Tênis em cadeira de rodas", "Wheelchair tennis" },
			{ "ROAD_CYCLING", "Ciclismo de estrada", "Road cycling" },
			{ "FOOTBALL_7_A_SIDE", "Futebol de 7", "Football 7-a-side" },
			{ "GOALBALL", "Goalball", "Goalball" },
			{ "TRACK_CYCLING", "Ciclismo de pista", "Track cycling" },
			{ "WHEELCHAIR_RUGBY", "Rúgbi em cadeira de rodas", "Wheelchair rugby" },
			{ "WHEELCHAIR_FENCING", "Esgrima em cadeira de rodas", "Wheelchair fencing" },
			{ "JUDO", "Judô", "Judo" },
			{ "WHEELCHAIR_BASKETBALL", "Basquete em cadeira de rodas", "Wheelchair basketball" },
			{ "POWERLIFTING", "Halterofilismo", "Powerlifting" },
			{ "SITTING_VOLLEY", "Vôlei sentado", "Sitting volleyball" },
			{ "ATHLETICS", "Atletismo", "Athletics" },
		};

		public static void Build()
		{
			Dictionary<string, iGUIElement> elements = new Dictionary<string, iGUIElement>();
			iGUICode_Menu menu = Gui.Build<iGUICode_Menu>("root1", Layout, elements);
			menu.buttons = new[] { Gui.Texture("btn_music_on"), Gui.Texture("btn_music_off"), Gui.Texture("btn_sound_on"), Gui.Texture("btn_sound_off") };
			menu.btnColor = new Color(0.2f, 0.2f, 0.4f, 1);
			Gui.Set(menu, "cardsObjects", new[] { elements["cardText"].gameObject, elements["cardSport"].gameObject, elements["cardTitle"].gameObject });
			Gui.Set(menu, "logos", new[] { menu.image1.gameObject, menu.image2.gameObject, menu.image3.gameObject });
			Gui.Set(menu, "pictogramsNames", Entries<RioNames>(false));
			Gui.Set(menu, "share", Entries<PictoShare>(true));
			Gui.Set(menu, "shareMain", new[] { "Venha correr comigo e colecionar os cards dos esportes!", "Come run with me and collect the sports cards!" });
			Gui.Set(menu, "shareSubject", new[] { "Meu card", "My card" });
			new GameObject("shareFiles").AddComponent<shareFiles>();
		}

		/// <summary>One entry per pictogram: its id with its two names, or its two share texts.</summary>
		public static T[] Entries<T>(bool shareText) where T : new()
		{
			T[] entries = new T[Pictograms.GetLength(0)];
			for (int i = 0; i < entries.Length; i++)
			{
				entries[i] = new T();
				Gui.Set(entries[i], "itemId", System.Enum.Parse<SpecialCollectibleItemId>(Pictograms[i, 0]));
				Gui.Set(entries[i], "portuguese", shareText ? "Colecionei o card de " + Pictograms[i, 1] + "! Venha jogar também." : Pictograms[i, 1]);
				Gui.Set(entries[i], "english", shareText ? "I collected the " + Pictograms[i, 2] + " card! Come and play too." : Pictograms[i, 2]);
			}
			return entries;
		}
	}
}
