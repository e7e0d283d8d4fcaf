// Stand-in for the ad services' API manager: each call prints its name and argument, nothing more.
using UnityEngine;

public class API_Manager
{
	public static readonly API_Manager instance = new API_Manager ();

	public void showMenuApi (bool show) { Debug.Log ("ads: showMenuApi " + show); }
	public void showExitApi (bool show) { Debug.Log ("ads: showExitApi " + show); }
	public void showCompleteApi (bool show) { Debug.Log ("ads: showCompleteApi " + show); }
	public void showFailApi (bool show) { Debug.Log ("ads: showFailApi " + show); }
	public void showPauseApi (bool show) { Debug.Log ("ads: showPauseApi " + show); }
}
