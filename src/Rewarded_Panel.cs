/*
 * Handles this panel's two buttons: both close it, but claiming the reward keeps the game-over
 * panel hidden, while the cross button shows it again.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class Rewarded_Panel : MonoBehaviour
{
    public GameObject GameOverPanel;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Reward_Clikced()
    {
    GameOverPanel.SetActive(false);
        this.gameObject.SetActive(false);
    }

    public void CrossPanel()
    {
        GameOverPanel.SetActive(true);
        this.gameObject.SetActive(false);
    }
}
