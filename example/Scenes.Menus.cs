using UnityEngine;

namespace BridgeConstructorStart
{
	public static partial class Scenes
	{
		/// <summary>MenuLoadingScreen and LevelLoadingScreen: shown while ScreenController loads the scene after them.</summary>
		static void BuildLoadingScreen()
		{
			Label("LoadingLabel", Gui("LoadingGUI"), 0, 0, "LC_Loading");
		}

		static void BuildStartMenu()
		{
			GameObject menu = Make("StartMenu", Gui("GUI"));
			StartMenuButtonHandler handler = Add<StartMenuButtonHandler>(menu);
			Label("Title", menu, 0, 280, "LC_StartMenu_Title");
			Button("PlayButton", menu, 0, 120, text: "LC_StartMenu_Play");
			Button("CreditsButton", menu, 0, 50, text: "LC_StartMenu_Credits");
			Button("RestartGameButton", menu, 0, -20, text: "LC_StartMenu_Restart");
			Button("ExitButton", menu, 0, -90, text: "LC_StartMenu_Exit");
			handler.musicButton = Button("MusicButton", menu, -440, -320, 64, 64);
			Add<GamersNetworkButton>(Button("GamersNetworkButton", menu, -360, -320, 64, 64).gameObject);
			Button("AchievementButton", menu, -280, -320, 64, 64);
			Button("LeaderboardButton", menu, -200, -320, 64, 64);
			Button("SignoutButton", menu, -120, -320, 64, 64);
			Button("MoreGamesButton", menu, 440, -320, 64, 64);
			Sprite("BgWerbung", menu, 380, 220);
			Button("BcWerbung", menu, 380, 220, 160, 120);
			Label("BcWerbungText", menu, 380, 150, "LC_StartMenu_Promo");
			handler.versionLabel = Label("VersionLabel", menu, 440, -370, string.Empty);
		}

		static void BuildCredits()
		{
			GameObject credits = Make("Credits", Gui("GUI"));
			Add<CreditsButtonHandler>(credits);
			Add<CreditScreenTextReplace>(credits);
			Label("CreditsText", credits, 0, 200, "LC_Credits_Text");
			Button("torderelLogo", credits, -200, 40, 200, 100);
			Button("selraniaLogo", credits, 200, 40, 200, 100);
			Add<URLLabel>(Label("URLLabel", Button("URLButton", credits, 0, -120).gameObject, 0, 0, string.Empty).gameObject);
			Button("BackButton", credits, -400, -320, text: "LC_Back");
		}

		/// <summary>ExitConfirmation and RestartConfirmation: a question with Yes and No, answered by the scene's handler.</summary>
		static void BuildConfirmation<THandler>(string name, string question) where THandler : Component
		{
			GameObject box = Make(name, Gui("GUI"));
			Add<THandler>(box);
			Label("Question", box, 0, 100, question);
			Button("YesButton", box, -150, -40, text: "LC_Yes");
			Button("NoButton", box, 150, -40, text: "LC_No");
		}
	}
}
