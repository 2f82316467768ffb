using UnityEngine;

public class LoaderCallback : MonoBehaviour
{
    // Hàm này để gọi load một Scene bất kỳ
    // Hàm cần đươc gọi frame thứ 2 chứ không phải frame 1
    // Edit lại Update để gọi lại hàm

    private bool isFirstUpdate = true;
    void Update()
    {
        // Runs the stored load only on the first Update, after the Loading scene has rendered one
        // frame.
        if (isFirstUpdate)
        {
            isFirstUpdate = false;
            // Callback khi load
            Loader.LoaderCallback();
        }
    }
}
