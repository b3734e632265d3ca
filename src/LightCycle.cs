using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// currentTimeOfDay runs from 0 to 1 over secondInFullDay seconds. It rotates the sun and tints
/// both lights.
/// </summary>
public class LightCycle : MonoBehaviour
{
    public Light sun;
    public Light sunBake;
    public float secondInFullDay = 120f;
    [Range(0, 1)]
    public float currentTimeOfDay;
    [HideInInspector]
    public float timeSpeed = 1.0f;

    Color initColor;

    //variable sky
    public Color nightColor;
    float sunInitIntensity;
    Color currentColor;
    Color targetColor;

    bool timeEnabled = true;

    // Use this for initialization
    void Start()
    {
        // Intensity is captured once, and every later multiplier scales this value.
        sunInitIntensity = sun.intensity;
        initColor = sun.color;
        currentColor = initColor;
        targetColor = nightColor;
        // Both lights start at the night colour. initColor is kept as the daytime target.
        sun.color = nightColor;
        sunBake.color = nightColor;

    }

    // Update is called once per frame
    void Update()
    {

        UpdateSun();


        if (timeEnabled)
        {
            // With 120 s days at 60 fps and timeSpeed 1, each frame adds 1/7200, so half a day
            // takes 60 s.
            currentTimeOfDay += (Time.deltaTime / secondInFullDay) * timeSpeed;
        }


        // Wraps to 0 and drops any amount past 1. This also happens while time flow is off.
        if (currentTimeOfDay >= 1)
        {
            currentTimeOfDay = 0;
        }

        //solution pour faire la nuit
        if (Input.GetKeyDown(KeyCode.L))
        {
            SetNight();
        }
    }

    void UpdateSun()
    {
        // 0 gives a -90° pitch, 0.25 gives 0°, and 0.5 gives 90°.
        sun.transform.localRotation = Quaternion.Euler((currentTimeOfDay * 360f) - 90, 0, 0);

        float intensityMultiplier = 1;

        // Before 0.23 or from 0.75 on, the sun runs at a quarter of its starting intensity; it
        // fades up to full by 0.25 and back down from 0.73.
        if (currentTimeOfDay <= 0.23f || currentTimeOfDay >= 0.75f)
        {
            intensityMultiplier = 0.25f;
        }
        else if (currentTimeOfDay <= 0.25f)
        {
            intensityMultiplier = Mathf.Lerp(0.25f, 1f, (currentTimeOfDay - 0.23f) * (1 / 0.02f));
            targetColor = new Color(nightColor.r,nightColor.g,nightColor.b); 
        }
        else if(currentTimeOfDay >= 0.7f)
        {
            intensityMultiplier = Mathf.Lerp(1f, 0.25f, (currentTimeOfDay - 0.73f) * (1 / 0.02f));
            targetColor = new Color(nightColor.r, nightColor.g, nightColor.b);
        }
        else
        {
            targetColor = new Color(initColor.r, initColor.g, initColor.b);
            intensityMultiplier = 1;
        }
        // The lerp factor is the time of day itself. At 0 the colour doesn't move; at 0.5 each
        // frame closes half the gap.
        currentColor = Color.Lerp(currentColor, targetColor, currentTimeOfDay);
        sun.color = currentColor;
        sunBake.color = currentColor;
        sun.intensity = sunInitIntensity * intensityMultiplier;
    }
    public void SetNight()
    {
        // 0.85 falls in the range from 0.75 on, so the sun drops to a quarter intensity.
        currentTimeOfDay = 0.85f;
    }

    /// <summary>
    /// Set the time of the day
    /// </summary>
    /// <param name="_time">The time that you want to apply between 0f and 1f</param>
    /// <param name="_allowTimeFlow">Allow time flow ? </param>
    public void SetTime(float _time, bool _allowTimeFlow)
    {
        // _time is expected in 0..1. A value of 1 or more is reset to 0 on the next Update.
        timeEnabled = _allowTimeFlow;
        currentTimeOfDay = _time;
    }
}
