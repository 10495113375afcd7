using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraAspect : MonoBehaviour
{
    public float targetAspectWidth = 16f;

    public float targetAspectHeight = 9f;

    public IEnumerator RefreshAspect()
    {
        float screenWidth;
        float screenHeight;
        float targetHeight;
        float viewportWidth;
        float viewportHeight;
        float viewportX;
        float viewportY;
        while (true)
        {
            yield return new WaitForSeconds(0.01f);
            screenWidth = Screen.width;
            screenHeight = Screen.height;
            // Letterboxes or pillarboxes to the target ratio. At 1920×1200 and 16:9, targetHeight
            // is 1080 and viewportHeight is 0.9, leaving 0.05 bars top and bottom.
            targetHeight = screenWidth * (this.targetAspectHeight / this.targetAspectWidth);
            viewportWidth = 1f;
            viewportX = 0f;
            viewportY = 0f;
            viewportHeight = targetHeight / screenHeight;
            if (viewportHeight > 1f)
            {
                // On a wider screen such as 2560×1080, targetWidth is 1920 and viewportWidth is
                // 0.75, so viewportX is 0.125 per side.
                float targetWidth = screenHeight * (this.targetAspectWidth / this.targetAspectHeight);
                viewportWidth = targetWidth / screenWidth;
                viewportHeight = 1f;
                viewportX = (1f - viewportWidth) / 2f;
            }
            else
            {
                viewportY = (1f - viewportHeight) / 2f;
            }

            camera.rect = new Rect(viewportX, viewportY, viewportWidth, viewportHeight);
            // This also ends this coroutine, so each call applies the rect once after the short
            // wait. It stops any other coroutine on this component too.
            base.StopAllCoroutines();
            yield return null;
        }
    }

    public void RefreshCameraAspect()
    {
        base.StartCoroutine(RefreshAspect());
    }
}
