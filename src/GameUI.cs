/*
 * Draws the food and drink bars and the clock from the shared GlobalTime values on each physics
 * step. Each bar's fill is 1 minus its need value, and it switches to the warning color once that
 * value passes 0.5.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[System.Serializable]
public class GuiProgressBar
{
    public Image progress;
    public Image warningIcon;
}

public class GameUI : MonoBehaviour
{
    public TextMeshPro timeLabel;
    public Image timeSlider;

    public GuiProgressBar foodBar;
    public GuiProgressBar drinkBar;

    public Color progressColorNormal;
    public Color progressColorWarning;

    public static GameUI instance;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }

    void FixedUpdate()
    {
        SetProgressBars();
    }

    private void SetProgressBars()
    {
        foodBar.progress.fillAmount = 1 - GlobalTime.foodModifier;
        foodBar.progress.color = GlobalTime.foodModifier > 0.5 ? progressColorWarning : progressColorNormal;

        drinkBar.progress.fillAmount = 1 - GlobalTime.drinkModifier;
        drinkBar.progress.color = GlobalTime.drinkModifier > 0.5 ? progressColorWarning : progressColorNormal;

        // The label shows the hour rounded up and the slider the fraction within it, e.g. 23.4
        // gives "24" and 0.4.
        timeLabel.text = Mathf.Ceil(GlobalTime.time).ToString();
        timeSlider.fillAmount = (GlobalTime.time - Mathf.Floor(GlobalTime.time));
    }

}
