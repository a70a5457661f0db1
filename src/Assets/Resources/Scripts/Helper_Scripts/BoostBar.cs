/*
 * Drives a boost meter through a UI Slider. setMaxValue also fills the bar to the new maximum.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoostBar : MonoBehaviour
{
    public Slider slider;
    public Image fill;

    public void setValue(float boost)
    {
        slider.value = boost;
    }

    public void setMaxValue(float boost)
    {
        slider.maxValue = boost;
        slider.value = boost;
    }
}
