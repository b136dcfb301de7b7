/*
 * Turns the directional light around the Z axis to run a day-night cycle, fading the light out
 * over the night arc and back in at dawn. The first dawn frame after a night counts a day and
 * raises OnNewDay. Every DaysPerSeason days ChangeSeason advances the season, raises OnNewSeason
 * and swaps the tree texture offset, ground color and weather particles. Start forces season 0 so
 * the materials match from the first frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class DayCycle : MonoBehaviour
{
    public delegate void NewDay();

    public delegate void NewSeason(Seasons season);

    [Tooltip("Number of minutes per second that pass, try 60 = 1 minute every second")]
    public float minutesPerSecond;

    public Material TreeMaterial;
    public Material GrassMaterial;
    public List<Color> GroundSeasonColors;
    public int DaysPerSeason = 1;
    public int SeasonCount = 4;
    public int CurrentSeason = 0;
    public GameObject SnowParticles;
    public GameObject RainParticles;
    private Quaternion directionalLightRotation;

    private Light directionalLight;
    private float time;
    private float timeAlt;
    private float daysPassed;
    private bool hasSeasonChanged = true;
    public static event NewDay OnNewDay;
    public static event NewSeason OnNewSeason;

    void Start()
    {
        directionalLightRotation = transform.rotation;
        directionalLight = GetComponent<Light>();

        ChangeSeason(true);
    }

    void Update()
    {
        // Degrees per frame; with minutesPerSecond 60 at 60 fps this is 1/360 degree a frame, so a
        // full turn takes 2160 seconds.
        var rotationSpeed = Time.deltaTime / 360 * minutesPerSecond;
        transform.RotateAround(transform.position, Vector3.forward, rotationSpeed);

        if (transform.eulerAngles.z > 110 && transform.eulerAngles.z < 310)
        {
            timeAlt = 0.0f;
            // Grows 0.5 per second, so the fade from 1 to 0 takes 2 seconds; Lerp clamps after
            // that.
            time += 0.5f * Time.deltaTime;

            directionalLight.intensity = Mathf.Lerp(1.0f, 0.0f, time);
            hasSeasonChanged = false;
        }
        else if (transform.eulerAngles.z >= 310)
        {
            time = 0.0f;
            timeAlt += 0.5f * Time.deltaTime;
            directionalLight.intensity = Mathf.Lerp(0.0f, 1.0f, timeAlt);
        }

        // time is reset to 0 only in the dawn branch, and hasSeasonChanged is cleared on each
        // night frame, so this runs once, on the first dawn frame after a night.
        if (time == 0 && !hasSeasonChanged)
        {
            hasSeasonChanged = true;
            daysPassed++;

            if (OnNewDay != null)
            {
                OnNewDay();
            }

            // daysPassed is a float, so a DaysPerSeason of 0 gives NaN here and the season never
            // changes.
            if ((daysPassed % DaysPerSeason) == 0)
            {
                ChangeSeason();
            }
        }
    }

    public void ChangeSeason(bool forceFirstSeason = false)
    {
        Debug.Log("Season Change");
        CurrentSeason++;
        if (forceFirstSeason)
        {
            CurrentSeason = 0;
        }

        // Wraps after the last season, e.g. with 4 seasons the step from 3 goes back to 0;
        // GroundSeasonColors needs an entry for each season index.
        if (CurrentSeason == SeasonCount)
        {
            CurrentSeason = 0;
        }

        RainParticles.SetActive(false);
        SnowParticles.SetActive(false);
        
        var currSeason = (Seasons)CurrentSeason;

        if (OnNewSeason != null)
        {
            OnNewSeason(currSeason);
        }
    

        TreeMaterial.mainTextureOffset = new Vector2(0.25f * CurrentSeason, 0);
        GrassMaterial.SetColor("_Color", GroundSeasonColors[CurrentSeason]);

        if (CurrentSeason == 2)
        {
            SnowParticles.SetActive(true);
        }

        if (CurrentSeason == 1)
        {
            RainParticles.SetActive(true);
        }
    }
}
