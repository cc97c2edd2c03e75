/*
 * Shows health by setting the bar's x scale to the new value, clamped to 0..1.
 */
using UnityEngine;

public class HealthBarUI : MonoBehaviour
{
    public GameObject visibleContents;
    public Transform bar;

    public void AnimateHealthChange(float from, float to)
    {
        bar.localScale = new Vector3(Mathf.Clamp01(to), 1, 1);
    }
}
