using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class LoadingTests
{
	// Job 4: the loading screen fills at 0.35 a second up to 1, counts to 100 %, then lights up.
	[Fact]
	public void LoadingScreenFillsCountsAndThenLightsUp ()
	{
		Loadunganim anim = null;
		Engine.Boot (new (string, System.Action)[] { ("Loading", () => {
			anim = new GameObject ("Loading").AddComponent<Loadunganim> ();
			anim.loadingtext = new GameObject ("loadingtext");
			anim.im = new GameObject ("im");
			foreach (GameObject holder in new[] { anim.loadingtext, anim.im }) {
				GameObject bar = new GameObject ("bar");
				bar.transform.SetParent (holder.transform);
				bar.AddComponent<Image> ().fillAmount = 0;
			}
			GameObject percent = new GameObject ("percent");
			percent.transform.SetParent (anim.loadingtext.transform);
			percent.AddComponent<Text> ();
			anim.light1 = new GameObject ("light1") { activeSelf = false };
			anim.light2 = new GameObject ("light2") { activeSelf = false };
		}) });
		Image bar1 = anim.loadingtext.transform.GetChild (0).GetComponent<Image> ();
		Image bar2 = anim.im.transform.GetChild (0).GetComponent<Image> ();
		Text percentText = anim.loadingtext.transform.GetChild (1).GetComponent<Text> ();

		Engine.Run (1);
		Assert.InRange (bar1.fillAmount, 0.33f, 0.36f);
		Assert.Equal (bar1.fillAmount, bar2.fillAmount);
		Assert.False (anim.light1.activeSelf);

		Engine.Run (2.9f);
		Assert.Equal (1, bar1.fillAmount);
		Assert.Equal (1, bar2.fillAmount);
		Assert.NotEqual ("100 %", percentText.text);
		Assert.False (anim.light1.activeSelf || anim.light2.activeSelf);

		Engine.Run (0.2f);
		Assert.Equal ("100 %", percentText.text);
		Assert.True (anim.light1.activeSelf && anim.light2.activeSelf);
	}
}
