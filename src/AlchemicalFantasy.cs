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

        // Frame index is tenths of a second within the cycle. With timerMax = 1 this gives 0 to 9,
        // which goes past the 8 sprites at 0.8 s and later.
        int Index = (int)((timer % timerMax) * 10);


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
