using UnityEngine;

public class traffic : MonoBehaviour
{
    private Vector3 vector;
    public Vector3 aip;
    // Start is called before the first frame update
    void Start()
    {
        // Cars right of the centre face the other way.
        if (transform.position.x > 0f)
        {
            rot();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Cars freeze while the player is dead, the level is complete or the menu is paused.
        if (!PlayerMovement.Isdead && !PlayerMovement.pvm.iscomplte &&!MenuScript.menu.Ispause)
        {
            // 20 units per second along the car's facing.
            transform.localPosition += transform.forward * 20f * Time.deltaTime;
        }
    }
    public void rot()
    {
        // vector starts at zero, so one call gives (0, 180, 0).
        vector += new Vector3(0f, 180f, 0f);
        transform.localEulerAngles = vector;
    }
}
