using UnityEngine;

public class AlchemicalFantasy : MonoBehaviour {

    [SerializeField]
    Sprite[] sprites = new Sprite[8];

    [SerializeField]
    private SpriteRenderer spriteRenderer;
    [SerializeField]
    private float timerMax = 1;
    [SerializeField]
    private GameObject startPoint;
    [SerializeField]
    private GameObject endPoint;

    private float timer;
    private bool comeback;
    int numberTimeMove;

    // Update is called once per frame
    void Update () {
        timer += Time.deltaTime;

        // Frame index spreads the sprites evenly over the cycle: with timerMax = 1 and 8 sprites,
        // each shows for 0.125 s.
        int Index = (int)((timer % timerMax) / timerMax * sprites.Length);


        spriteRenderer.sprite = sprites[Index];
        numberTimeMove++;

        // Turns around and flips the sprite every 30 frames, so the travel distance depends on
        // frame rate: 30 × 0.01 = 0.3 units each way.
        if(numberTimeMove >= 30)
        {
            numberTimeMove = 0;
            comeback = !comeback;
            transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
        }
           

        if (comeback)
        {
           transform.position += new Vector3(0.01f, 0, 0);
        }
        else
        {
            transform.position += new Vector3(-0.01f, 0, 0);
        }
    }
}
