/*
 * Each frame copies the loader's progress into an image fill, a slider and a percent text.
 */
using UnityEngine;
using UnityEngine.UI;
public class LoadingProgressBar : MonoBehaviour
{
    private Image image;
    public Text percentLoading;
    public Slider slider;
    private void Awake()
    {
        image = GetComponent<Image>();
    }
    private void Update()
    {
        // Scaled so that 0.9 or more counts as full: a progress of 0.45 gives 0.5, shown as 50%.
        float clampedProgress = Mathf.Clamp01(Loader.GetLoadingProgress() / .9f);
        image.fillAmount = clampedProgress;
        slider.value = clampedProgress;
        percentLoading.text = (image.fillAmount * 100) + "%";
    }
}
