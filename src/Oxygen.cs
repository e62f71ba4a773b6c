/*
 * Drives an oxygen slider; both setters only write its value and never its maximum.
 */
using UnityEngine;
using UnityEngine.UI;

public class Oxygen : MonoBehaviour
{

    public Slider slider;

    public void SetMaxOxygen(int Oxygen)
    {

        slider.value = Oxygen;
    }

    public void SetOxygen(int oxygen)
    {
        slider.value = oxygen;
    }
}
