/*
 * Animates a loading screen. Update fills the first child Image of both loadingtext and im by 0.35
 * per second, so they are full after about 2.9 s. Meanwhile the Load coroutine counts 0 to 100
 * into the second child's Text, then switches on both lights.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Loadunganim : MonoBehaviour {

	public GameObject loadingtext;
	public GameObject im;
	public GameObject light1;
	public GameObject light2;
	// Use this for initialization
	void Start () {

		StartCoroutine (Load ());
		}

	// Update is called once per frame
	void Update () {
		loadingtext.transform.GetChild (0).GetComponent<Image>().fillAmount +=0.350f* Time.deltaTime;
		im.transform.GetChild (0).GetComponent<Image> ().fillAmount += 0.350f * Time.deltaTime;
		}

	IEnumerator Load() 
	{

		for (int i = 0; i <= 100; i++) {
			
			// Two 0.01 s waits per step make the count take at least about 2 s, near the fill time
			// of the images.
			yield return new WaitForSeconds(0.010f);
			loadingtext.transform.GetChild(1).GetComponent<Text>().text=i + " %";

			yield return new WaitForSeconds(0.010f);
			}


		light1.SetActive (true);
		light2.SetActive (true);


		}


	}
