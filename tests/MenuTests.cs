/*
 * Drives the main menu through StartGame.sg and checks the screens, buttons and saved PlayerPrefs
 * that each press leaves behind. Each test begins with Play.Start, which clears the scripts'
 * static fields and PlayerPrefs and then seeds the given ints, so no progress passes from one test
 * to the next. The seeds stand for earned coins, completed levels, bought environments and owned
 * cars. Engine.Run advances by seconds and Engine.Frame by one step, so the asserts placed around
 * them check the menu before and after its delays.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The menu's buttons, pressed as a player presses them.
public class MenuTests
{
	/// <summary>
	/// Read on every use, not kept, since Play.Start clears sg with the other static fields before
	/// it boots a new menu.
	/// </summary>
	static StartGame Menu { get { return StartGame.sg; } }

	/// <summary>
	/// Child i of a level panel is the button for level i + 1. With "levels" at 2, children 0 to 2
	/// open: the completed levels plus the next one.
	/// </summary>
	static bool Unlocked (GameObject panel, int i)
	{
		return panel.transform.GetChild (i).GetComponent<Button> ().interactable;
	}

	// Saved coins, unlocked levels and bought environments shown; mute buttons follow the volume.
	[Fact]
	public void MenuOpensOnSavedProgress ()
	{
		// "unlock" at 1 marks Japan as bought, so only Japan's lock is hidden and Beach's stays.
		Play.Start (("coins", 120), ("levels", 2), ("unlock", 1));
		Assert.Equal ("120", Menu.coins.text);
		for (int i = 0; i <= 2; i++) {
			Assert.True (Unlocked (Menu.FuelLevel, i) && Unlocked (Menu.TimeLevel, i));
			// Open level buttons are also tinted with Menu.mycolor.
			Assert.Equal (Menu.mycolor, Menu.FuelLevel.transform.GetChild (i).GetComponent<Image> ().color);
		}
		Assert.False (Menu.japanUnlock.activeSelf);
		Assert.True (Menu.BeachUnlock.activeSelf);
		// At full volume the enable button shows and the mute button is hidden.
		Assert.True (Menu.enableButton.activeSelf && !Menu.muteButton.activeSelf);

		// The menu is muted and scene 1 reloaded, and one frame lets the load happen. The reloaded
		// menu must then show the mute button from the stored volume.
		Menu.Music ();
		Application.LoadLevel (1);
		Engine.Frame ();
		Assert.True (Menu.muteButton.activeSelf && !Menu.enableButton.activeSelf);
	}

	[Fact]
	public void LevelsPastTheSavedProgressStayLocked ()
	{
		Play.Start (("levels", 2));
		// Children 3 to 9 are levels 4 to 10, all past level 3, the next playable one.
		for (int i = 3; i < 10; i++)
			Assert.False (Unlocked (Menu.FuelLevel, i) || Unlocked (Menu.TimeLevel, i));

		// After the last level, level 10, the menu still opens with all its levels and coins.
		Play.Start (("levels", 10), ("coins", 5));
		// Child 9 is the tenth and last button, so the saved count plus one runs past the panel
		// here.
		Assert.True (Unlocked (Menu.FuelLevel, 9) && Unlocked (Menu.TimeLevel, 9));
		Assert.Equal ("5", Menu.coins.text);
	}

	// The garage opens after 1.3 s the first time, browses, selects and goes back.
	[Fact]
	public void GarageBrowsesSelectsAndGoesBack ()
	{
		// Only car 1 is owned, so browsing onto it saves it as "carss".
		Play.Start (("carss1", 1));
		Menu.Play ();
		// 1.2 s falls before the garage opens and 1.4 s falls after, which brackets the 1.3 s
		// delay.
		Engine.Run (1.2f);
		Assert.False (Menu.Garage.gameObject.activeSelf);
		Engine.Run (0.2f);
		Assert.True (Menu.Garage.gameObject.activeSelf && Menu.cargarage.activeSelf);
		Assert.False (Menu.MainCanvas.gameObject.activeSelf);

		Menu.butons_strng ("next");
		Assert.True (Menu.cars [1].activeSelf && !Menu.cars [0].activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("carss"));
		// Select makes the shown car current and moves on to the mode screen.
		Menu.butons_strng ("select");
		Assert.Equal (1, StartGame.currentcar);
		Assert.True (Menu.GameModes.gameObject.activeSelf);
		Assert.False (Menu.cargarage.activeSelf);

		Menu.backk ();
		Assert.True (Menu.MainCanvas.gameObject.activeSelf);
		Assert.False (Menu.Garage.gameObject.activeSelf);
		// A second Play shows the garage after one frame, with no 1.3 s wait.
		Menu.Play ();
		Engine.Frame ();
		Assert.True (Menu.Garage.gameObject.activeSelf);
	}

	[Fact]
	public void CarsWrapAroundAndOnlyAnOwnedCarIsSaved ()
	{
		// Only car 2 is owned.
		Play.Start (("carss2", 1));
		// "pervs" from car 0 wraps round to the last car, 2.
		Menu.butons_strng ("pervs");
		Assert.True (Menu.cars [2].activeSelf && !Menu.cars [0].activeSelf);
		Assert.Equal (2, PlayerPrefs.GetInt ("carss"));
		Menu.butons_strng ("next");
		Assert.True (Menu.cars [0].activeSelf && !Menu.cars [2].activeSelf);
		// Car 1 is shown but not owned, so "carss" keeps 2.
		Menu.butons_strng ("next");
		Assert.True (Menu.cars [1].activeSelf);
		Assert.Equal (2, PlayerPrefs.GetInt ("carss"));

		// The next start opens on the saved car, in the garage and in game.
		Play.Start (("carss", 2), ("carss2", 1));
		Assert.True (Menu.cars [2].activeSelf && !Menu.cars [0].activeSelf);
		Assert.Equal (2, StartGame.currentcar);
		// From the saved car 2, "pervs" shows car 1 and hides both the others, so only the shown
		// car is active.
		Menu.butons_strng ("pervs");
		Assert.True (Menu.cars [1].activeSelf && !Menu.cars [2].activeSelf && !Menu.cars [0].activeSelf);
	}

	// The modes store their name and open their level panel; back goes back.
	[Fact]
	public void ModesOpenTheirLevelsAndGoBack ()
	{
		Play.Start ();
		Menu.ModeFuel ();
		Engine.Frame ();
		Assert.Equal ("fuel", PlayerPrefs.GetString ("mode"));
		// activeInHierarchy checks that FuelLevel's parents are open as well.
		Assert.True (Menu.CanvasPrefab.gameObject.activeSelf && Menu.FuelLevel.activeInHierarchy);
		Menu.Stageback ();
		Engine.Frame ();
		Assert.True (Menu.GameModes.gameObject.activeSelf);
		Assert.False (Menu.CanvasPrefab.gameObject.activeSelf || Menu.FuelLevel.activeSelf);

		Menu.ModeTime ();
		Engine.Frame ();
		Assert.Equal ("time", PlayerPrefs.GetString ("mode"));
		Assert.True (Menu.TimeLevel.activeInHierarchy);
		// Time mode shows its own panel while levelsPanel stays hidden.
		Assert.False (Menu.levelsPanel.activeSelf);
		Menu.Modeback ();
		Assert.True (Menu.Garage.gameObject.activeSelf && Menu.cargarage.activeSelf);
		Assert.False (Menu.CanvasPrefab.gameObject.activeSelf || Menu.TimeLevel.activeSelf);

		// Traffic has no level panel. It stores a random environment in "Patch", checked only to
		// lie in 0 to 4, and loads scene 3 within 3.6 s.
		Menu.ModeTraffic ();
		Assert.Equal ("traffic", PlayerPrefs.GetString ("mode"));
		Assert.InRange (PlayerPrefs.GetInt ("Patch"), 0, 4);
		Assert.True (Menu.Loading.gameObject.activeSelf);
		Engine.Run (3.6f);
		Assert.Equal (3, Application.loadedLevel);
	}

	// The environment and level are stored, the loading screen runs, and Stage1 loads after 3.5 s.
	[Fact]
	public void LevelStartShowsLoadingThenLoadsStage1 ()
	{
		Play.Start ();
		Loadunganim anim = Menu.Loading.GetComponent<Loadunganim> ();
		Image bar = anim.loadingtext.transform.GetChild (0).GetComponent<Image> ();
		Image wheel = anim.im.transform.GetChild (0).GetComponent<Image> ();
		Text percent = anim.loadingtext.transform.GetChild (1).GetComponent<Text> ();
		// Environment 3 and level 4 are chosen, as a player picks them on the level panel.
		Menu.PatchSelection (3);
		Menu.LevelSelection (4);
		Assert.Equal (3, PlayerPrefs.GetInt ("Patch"));
		Assert.Equal (4, StartGame.currentLevel);
		Assert.True (Menu.Loading.gameObject.activeSelf);
		Assert.False (Menu.MainCanvas.gameObject.activeSelf);

		// After 1 s the bar is near 0.35 and the wheel's fill equals it exactly, so both follow
		// one value.
		Engine.Run (1);
		Assert.InRange (bar.fillAmount, 0.34f, 0.36f);
		Assert.Equal (bar.fillAmount, wheel.fillAmount);
		// At 3.4 s both fills have reached 1, the lights are still off and no scene has loaded
		// yet. Scene 3 loads only by 3.6 s, after the 3.5 s wait.
		Engine.Run (2.4f);
		Assert.Equal (1, bar.fillAmount);
		Assert.Equal (1, wheel.fillAmount);
		Assert.EndsWith (" %", percent.text);
		Assert.False (anim.light1.activeSelf || anim.light2.activeSelf);
		Assert.Equal (0, Application.loadedLevel);
		Engine.Run (0.2f);
		Assert.Equal (3, Application.loadedLevel);
	}

	[Fact]
	public void LoadingCountsToHundredBeforeTheLightsGoOn ()
	{
		Play.Start ();
		Loadunganim anim = Menu.Loading.GetComponent<Loadunganim> ();
		Text percent = anim.loadingtext.transform.GetChild (1).GetComponent<Text> ();
		// Activating Loading by hand runs its animation with no level chosen.
		Menu.Loading.gameObject.SetActive (true);
		Engine.Run (4);
		// The counter reads 99 % at 4 s and turns to 100 % within 0.1 s more, at the moment both
		// lights switch on.
		Assert.Equal ("99 %", percent.text);
		Assert.False (anim.light1.activeSelf || anim.light2.activeSelf);
		Engine.Run (0.1f);
		Assert.Equal ("100 %", percent.text);
		Assert.True (anim.light1.activeSelf && anim.light2.activeSelf);
	}

	// Unlocks spend their price and hide the lock.
	[Fact]
	public void UnlocksSpendCoinsAndHideTheLock ()
	{
		Play.Start (("coins", 60000));
		// Japan costs 10000, so 60000 coins become 50000.
		Menu.JapanUnlock ();
		Assert.Equal (50000, PlayerPrefs.GetInt ("coins"));
		Assert.Equal (1, PlayerPrefs.GetInt ("unlock"));
		Assert.False (Menu.japanUnlock.activeSelf);
		// Beach costs the remaining 50000 and leaves 0. nocoins stays hidden because the price was
		// met.
		Menu.BeachUnlockbtn ();
		Assert.Equal ("0", Menu.coins.text);
		Assert.Equal (1, PlayerPrefs.GetInt ("unlock2"));
		Assert.False (Menu.BeachUnlock.activeSelf || Menu.nocoins.activeSelf);
	}

	[Fact]
	public void UnlockOneCoinShortSpendsNothing ()
	{
		// 49999 is one coin short of Beach's 50000. Nothing is spent, nocoins shows and the lock
		// stays.
		Play.Start (("coins", 49999));
		Menu.BeachUnlockbtn ();
		Assert.Equal (49999, PlayerPrefs.GetInt ("coins"));
		Assert.Equal (0, PlayerPrefs.GetInt ("unlock2"));
		Assert.True (Menu.nocoins.activeSelf && Menu.BeachUnlock.activeSelf);
		Menu.close ();
		Assert.False (Menu.nocoins.activeSelf);
	}

	// Settings open and close, help toggles, music mutes and unmutes.
	[Fact]
	public void SettingsHelpAndMusic ()
	{
		Play.Start ();
		// Opening settings sets the "ting" Animator parameter to 1 and shows extraimage beside the
		// menu.
		Menu.Setting ();
		Assert.True (Menu.settingMenu.gameObject.activeInHierarchy && Menu.extraimage.activeSelf);
		Assert.Equal (1, Menu.set.GetComponent<Animator> ().parameters ["ting"]);
		Menu.seeting_backk ();
		Assert.False (Menu.settingMenu.gameObject.activeInHierarchy || Menu.extraimage.activeSelf);

		Menu.help ();
		Assert.True (Menu.helpImg.gameObject.activeSelf);
		Menu.help ();
		Assert.False (Menu.helpImg.gameObject.activeSelf);

		// Muting sets the global volume to 0 and disables the listener. Musicof restores both.
		Menu.Music ();
		Assert.Equal (0, AudioListener.volume);
		Assert.True (Menu.muteButton.activeSelf && !Menu.myListener.enabled);
		Menu.Musicof ();
		Assert.Equal (1, AudioListener.volume);
		Assert.True (Menu.enableButton.activeSelf && !Menu.muteButton.activeSelf && Menu.myListener.enabled);
	}

	// The quit panel opens and closes, Yes quits, the links open the store pages.
	[Fact]
	public void QuitPanelAndLinks ()
	{
		Play.Start ();
		// Quit toggles the panel open and shut, and No also closes it.
		Menu.Quit ();
		Assert.True (Menu.quitepanel.activeSelf);
		Menu.Quit ();
		Assert.False (Menu.quitepanel.activeSelf);
		Menu.Quit ();
		Menu.No ();
		Assert.False (Menu.quitepanel.activeSelf);

		// Play.Printed captures the console, so the links are checked by the "open" lines they
		// print.
		string output = Play.Printed (() => { Menu.Rate (); Menu.GameLink (); });
		Assert.Contains ("open https://play.google.com/store/apps/details?id=com.example.traffic.racer", output);
		Assert.Contains ("open https://play.google.com/store/apps/details?id=com.example.sky.racing", output);

		Menu.Yes ();
		Assert.True (Engine.quit);
	}
}
