/*
 * Drives a health meter through a UI Slider, with the fill colour taken from a gradient at the
 * fraction of health left. setMaxHealth resets the bar to full.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{

    public Slider slider;
    public Gradient gradient;
    public Image fill;

    public void setHealth(int health)
    {
        slider.value = health;
        // normalizedValue is the fraction of the slider's range: 25 out of a maximum of 100 gives
        // 0.25, which picks the gradient colour at that point.
        this.fill.color = gradient.Evaluate(slider.normalizedValue);
    }

    public void setMaxHealth(int health)
    {
        slider.maxValue = health;
        slider.value = health;
        // Full health always uses the colour at the gradient's end (1).
        this.fill.color = gradient.Evaluate(1f);
    }
}
