/*
 * Restores a crashed run after a rewarded video. It hides the crash and game-over UI, shows the
 * game canvas, resets the bike through its PlayerMovement, refreshes the coin label and re-enables
 * both cameras' audio.
 */
using UnityEngine;
using UnityEngine.UI;
public class RewardScript : MonoBehaviour
{
   
    public Text coins;
    public GameObject maincamera;
    public GameObject maincamera2;
    public GameObject oncrash;
    public GameObject gameover;
    public GameObject Gamecanvas;
    
    public GameObject Rewarded_Panel_obj;
    public GameObject PLayerBike;


    void Start()
   {
        // PlayerPrefs.GetInt returns 0 when "coins" was never saved, so the label starts at 0.
        coins.text = PlayerPrefs.GetInt ("coins").ToString("F0");
    }
   
    public void Give_Reward()
    {
       coins.text = " reward call ho gya";
        PlayerMovement._rewarded_Video_Bool = false;
        oncrash.gameObject.SetActive(false);
        gameover.gameObject.SetActive(false);
        Gamecanvas.gameObject.SetActive(true);
        Rewarded_Panel_obj.SetActive(false);
        // PLayerBike must carry a PlayerMovement component, or GetComponent returns null and Reset
        // throws.
        PLayerBike.GetComponent<PlayerMovement>().Reset();

        coins.text = PlayerPrefs.GetInt ("coins").ToString("F0");

        maincamera.GetComponent<AudioSource>().enabled = true;
        maincamera2.GetComponent<AudioSource>().enabled = true;

        print("Rewarddddddd");


    }
}
