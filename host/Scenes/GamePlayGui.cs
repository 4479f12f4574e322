// Scene 3, GamePlayTestScene: the iGUI tree of iGUICode_GamePlayTestScene and its inspector arrays
// (the tutorial texts in both languages; the pictograms' names, share texts and images as the menu's).
using System.Collections.Generic;
using System.Linq;
using iGUI;
using UnityEngine;

namespace Host
{
	public static class GamePlayGui
	{
		// container3 the running HUD, container1 the countdown, container2 the tutorial (its seven
		// slides hold the tutorial labels), container4 the minigame bar, container5 pause,
		// container6 try again, container7 winner (container11 its stats, container8 the level's
		// pictogram), container9 the two buttons of the try-again and winner screens, container12
		// the card, image26 the cutscene's loading image.
		private const string Layout = @"
root1: container3 -container1 -container2 -container4 -container5 -container6 -container7 container9 -container12 -image26
container3: image1 image2 label1 image4 -image27 -image5 picto -image6 label5
container1: -image3
container2: image25 slidePanel1 container13
slidePanel1: panel1 -panel2 -panel3 -panel4 -panel5 -panel6 -panel7
panel1: label6
panel2: label7
panel3: label8
panel4: label9
panel5: label10
panel6: label11
panel7: label12
container13: image19
container4: container10 progressBar1 floatHorizontalSlider1
container10: -item1 -item2 -item3 -item4 -item5 -item6 -tick1 -tick2 -tick3 -tick4 -tick5 -tick6
container5: image12 image7 image10 image11
container6: image13
container7: image15 -image14 -container11
container11: label2 label3 -image16 -image17 -image18 -container8
container8: image20 label4 image24
container9: -image9 -image8
container12: image21 cardSport cardText image22 image23";

		public static iGUICode_GamePlayTestScene Build()
		{
			Dictionary<string, iGUIElement> elements = new Dictionary<string, iGUIElement>();
			iGUICode_GamePlayTestScene gui = Gui.Build<iGUICode_GamePlayTestScene>("root1", Layout, elements);
			gui.newButtons = Objects(elements, "item1", "item2", "item3", "item4", "item5", "item6");
			gui.newTicks = Objects(elements, "tick1", "tick2", "tick3", "tick4", "tick5", "tick6");
			gui.btnEffects = Objects(elements, "image9", "image8", "image9", "image8");
			gui.screenHud = new float[] { 0.05f, 0.05f, 40, 40 };
			gui.buttons = Textures("Hud/sound_on", "Hud/sound_off", "Hud/music_on", "Hud/music_off");
			gui.countdowns = Textures("Hud/count_1", "Hud/count_2", "Hud/count_3", "Hud/start_0", "Hud/start_1");
			gui.tickImages = Textures("Hud/tick_right", "Hud/tick_wrong");
			gui.miniGameBarThumbs = Textures("Hud/thumb_full", "Hud/thumb_low");
			Gui.Set(gui, "cardsObjects", Objects(elements, "cardText", "cardSport", "image21"));
			Gui.Set(gui, "tutorialObjs", Objects(elements, "label6", "label7", "label8", "label9", "label10", "label11", "label12"));
			Gui.Set(gui, "tutorialTextPT", new[]
			{
				"Toque na tela para pular.", "Segure o toque para pular mais alto.", "Toque de novo no ar para um pulo duplo.",
				"Colete moedas para somar pontos.", "Pegue as medalhas e o card do esporte.", "Desvie dos obstáculos e dos buracos.",
				"Nos desafios, escolha o item certo antes do tempo acabar."
			});
			Gui.Set(gui, "tutorialTextEN", new[]
			{
				"Tap the screen to jump.", "Hold your tap to jump higher.", "Tap again in the air to jump twice.",
				"Collect coins to score points.", "Grab the medals and the sport's card.", "Keep clear of obstacles and holes.",
				"In the challenges, pick the right item before time runs out."
			});
			gui.pictogramsNames = MenuBuilder.Entries<RioNames>(false);
			gui.share = MenuBuilder.Entries<PictoShare>(true);
			gui.pictograms = Textures(gui.share.Select(p => "Collections/Pictos/" + p.pictoId.ToString().Replace("_", "").ToLower()).ToArray());
			return gui;
		}

		private static GameObject[] Objects(Dictionary<string, iGUIElement> elements, params string[] names)
		{
			return names.Select(n => elements[n].gameObject).ToArray();
		}

		private static Texture2D[] Textures(params string[] names)
		{
			return names.Select(Gui.Texture).ToArray();
		}
	}
}
