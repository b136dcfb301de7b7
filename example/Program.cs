using System;
using UnityEngine;

// Does the engine's part: loads the scene and runs frames of 1/60 s for the game hours given,
// printing one line per game hour.
var hours = args.Length > 0 ? int.Parse(args[0]) : 8;
var scene = Scene.Load();
var days = 1;
DayCycle.OnNewDay += () => days++;
var sun = scene.dayCycle.GetComponent<Light>();
for (var hour = 1; hour <= hours; hour++)
{
    for (var frame = 0; frame < scene.manager.realSecondsInHour * 60; frame++)
    {
        Engine.Frame(1 / 60f);
    }
    Console.WriteLine($"hour {hour}: clock {scene.gameUI.timeLabel.text}, food {scene.gameUI.foodBar.progress.fillAmount:0.00}, " +
        $"drink {scene.gameUI.drinkBar.progress.fillAmount:0.00}, {(Seasons)scene.dayCycle.CurrentSeason} day {days}, " +
        $"sun {sun.intensity:0.00}, sheep {scene.sheep.transform.position}, chicken {scene.chicken.transform.position}");
}
