/*
 * Marks a UI object for alpha-based raycast filtering: on enable it makes sure the scene has an
 * AlphaRaycaster, adding one in selective mode to the first Canvas found if none exists.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Event/Alpha Check")]
[ExecuteInEditMode]
public class AlphaCheck : MonoBehaviour
{
    [Tooltip("Below that value of alpha this component won't react to raycast.")]
    [Range(0, 1.0f)]
    public float AlphaThreshold = 0.9f;
    [Tooltip("Include material tint color when checking alpha.")]
    public bool IncludeMaterialAlpha = false;

    void OnEnable()
    {
        // Create AlphaRaycaster on canvas and forget

        if (FindObjectOfType<AlphaRaycaster>())
            return;

        Canvas targetCanvas = FindObjectOfType<Canvas>();

        if (!targetCanvas)
            return;

        AlphaRaycaster raycaster = targetCanvas.gameObject.AddComponent<AlphaRaycaster>();
        raycaster.SelectiveMode = true;
    }
}
