// Scene 2, LevelSelection: the level selection script with its iGUI tree and inspector values, and
// the LevelScreenManager object with the level buttons (engine UI buttons, here iGUI ones) that call it.
using System.Collections.Generic;
using System.Linq;
using iGUI;
using UnityEngine;

namespace Host
{
	public static class LevelSelectionBuilder
	{
		// container1 lists the worlds: container3..6 are their score boxes (Beach, Forest, City, Rio),
		// the locked ones disabled. container2 lists the levels of a world: each slot has its button,
		// its lock, and the level container with the medals and the pictogram, disabled while locked.
		private const string Layout =
			"root1: image1 container1 -container2 image2 -fade\n" +
			"container1: button1 button2 button3 button4 title1 title2 title3 title4 lock1 lock2 lock3 image3 image4 image5 image6 container3 -container4 -container5 -container6\n" +
			"container3: label1 label2 label3 label4\n" +
			"container4: label5 label6 label7 label8 label9\n" +
			"container5: label10 label11 label12 label13\n" +
			"container6: label14 label15 label16 label17\n" +
			"container2: image7 container7\n" +
			"container7: button5 lockLevel1 -level1 button6 lockLevel2 -level2 button7 lockLevel3 -level3 button8 lockLevel4 -level4 button9 lockLevel5 -level5 button10 lockLevel6 -level6\n" +
			"level1: bronze1 gold1 picto1\nlevel2: bronze2 gold2 picto2\nlevel3: bronze3 gold3 picto3\n" +
			"level4: bronze4 gold4 picto4\nlevel5: bronze5 gold5 picto5\nlevel6: bronze6 gold6 picto6";

		private static readonly string[] WorldNames = { "beach", "forest", "city", "rio" };

		public static void Build()
		{
			Dictionary<string, iGUIElement> e = new Dictionary<string, iGUIElement>();
			iGUICode_LevelSelection script = Gui.Build<iGUICode_LevelSelection>("root1", Layout, e);
			for (int i = 1; i <= 6; i++)
			{
				((iGUIImage)e["bronze" + i]).image = Gui.Texture("Collections/Interface/slot_medal");
				((iGUIImage)e["gold" + i]).image = Gui.Texture("Collections/Interface/slot_medal");
				((iGUIImage)e["picto" + i]).image = Gui.Texture("Collections/Interface/slot_picto");
				e["picto" + i].setPositionAndSize(new Rect(0.884f, 0.891f, 0.23f, 0.20f));
			}
			for (int i = 0; i < 4; i++)
			{
				((iGUIImage)e["image" + (i + 3)]).image = Gui.Texture("char_slot_" + (i + 1));
			}
			Gui.Set(script, "level", Objects(e, "level", 1, 6));
			Gui.Set(script, "lockLevel", Objects(e, "lockLevel", 1, 6));
			Gui.Set(script, "bronzeButtons", Objects(e, "bronze", 1, 6));
			Gui.Set(script, "goldButtons", Objects(e, "gold", 1, 6));
			Gui.Set(script, "pictoButtons", Objects(e, "picto", 1, 6));
			Gui.Set(script, "medals", new[] { Gui.Texture("medal_bronze"), Gui.Texture("medal_gold") });
			Gui.Set(script, "slotChar", Enumerable.Range(1, 4).Select(i => Gui.Texture("char_slot_" + i)).ToArray());
			Gui.Set(script, "fullChar", Enumerable.Range(1, 4).Select(i => Gui.Texture("char_full_" + i)).ToArray());
			Gui.Set(script, "worldPT", WorldNames.Select(n => Gui.Texture("world_" + n + "_pt")).ToArray());
			Gui.Set(script, "worldEN", WorldNames.Select(n => Gui.Texture("world_" + n + "_en")).ToArray());
			Gui.Set(script, "othersPT", new[] { "Pontuação", "Itens" });
			Gui.Set(script, "othersEN", new[] { "Score", "Items" });
			Gui.Set(script, "worldTitles", Objects(e, "title", 1, 4));
			Gui.Set(script, "worldScores", new[] { e["label2"].gameObject, e["label7"].gameObject, e["label11"].gameObject, e["label15"].gameObject });
			Gui.Set(script, "worlds", Enumerable.Range(3, 4).Select(i => (iGUIContainer)e["container" + i]).ToArray());
			Gui.Set(script, "levels", Enumerable.Range(1, 6).Select(i => (iGUIContainer)e["level" + i]).ToArray());

			// The UI buttons named as the argument they pass to OnClickLevelButton.
			LevelScreenManager manager = new GameObject("LevelScreenManager").AddComponent<LevelScreenManager>();
			iGUIRoot buttons = new GameObject("levelButtons").AddComponent<iGUIRoot>();
			foreach (string world in new[] { "Beach", "Forest", "City", "Stadium" })
			{
				for (int level = 0; level < 6; level++)
				{
					string argument = world + level;
					Gui.Add(buttons, argument, typeof(iGUIButton)).clickCallback = caller => manager.OnClickLevelButton(argument);
				}
			}
		}

		private static GameObject[] Objects(Dictionary<string, iGUIElement> e, string prefix, int first, int count)
		{
			return Enumerable.Range(first, count).Select(i => e[prefix + i].gameObject).ToArray();
		}
	}
}
