using UnityEngine;

/// <summary>
/// Tipping the case gives one pill and sets the radio item, then waits for the cadence before it
/// can happen again.
/// </summary>
public class PillsAnimation : MonoBehaviour
{
    public float cadenceOfPills = default;
    public GameObject pill = default;
    public Transform pillSpawn = default;
    InventoryManager inv = default;
    Animator anim = default;
    bool takePill = false;
    float timer = 0;

    private void Start()
    {
        anim = GetComponent<Animator>();
        inv = FindObjectOfType<InventoryManager>();
    }

    private void Update()
    {
        //if the case is turned upside down
        if (transform.up.y < 0)
        {
            if (!takePill)
            {
                //playing the pill animation
                anim.SetBool("pill", true);
                //spawning a pill
                GameObject pi = Instantiate(pill);
                pi.transform.position = pillSpawn.position;
                // The spawned pill is only visual and is removed after 4 seconds.
                Destroy(pi, 4f);
                // The cooldown timer only runs once a pill has been taken, so keeping the case
                // upside down does not give more pills.
                inv.SetItemRadio(true);

                takePill = true;
            }
            //closing the case
            else
                anim.SetBool("pill", false);
        }
        //closing the case
        else
            anim.SetBool("pill", false);

        //if taking one pill
        if (takePill)
        {
            //timer
            timer += Time.deltaTime;

            //a new pill can be taken
            if (timer >= cadenceOfPills)
            {
                takePill = false;
                timer = 0;
            }
        }
    }
}
