/*
 * Keeps a RectTransform's width at the slider's maxValue times multipScale, resizing while the
 * object is selected in the editor or when UpdateScale is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class vSliderSizeControl : MonoBehaviour {

    public Slider slider;
    public RectTransform rectTransform;
    float oldMaxValue;
    public float multipScale = 0.1f;

    void OnDrawGizmosSelected()
    {
        UpdateScale();
    }

    public void UpdateScale()
    {
        // Resizes only when maxValue differs from the last one applied; for example, maxValue 100
        // with multipScale 0.1 sets the width to 10.
        if (rectTransform && slider && slider.maxValue != oldMaxValue)
        {
            Vector2 sizeDelta = rectTransform.sizeDelta;
            sizeDelta.x = slider.maxValue * multipScale;
            rectTransform.sizeDelta = sizeDelta;
            oldMaxValue = slider.maxValue;
        }
    }
}
