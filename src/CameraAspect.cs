using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraAspect : MonoBehaviour
{
    public float targetAspectWidth = 16f;

    public float targetAspectHeight = 9f;

    public CameraAspect()
    {
    }

    public IEnumerator RefreshAspect()
    {
        float sw1;
        float sh1;
        float th1;
        float ptw1;
        float pth1;
        float tx1;
        float ty1;
        float half;
        while (true)
        {
            yield return new WaitForSeconds(0.01f);
            sw1 = (float)Screen.width;
            sh1 = (float)Screen.height;
            // Letterboxes or pillarboxes to the target ratio. At 1920×1200 and 16:9, th1 is 1080
            // and pth1 is 0.9, leaving 0.05 bars top and bottom.
            th1 = sw1 * (this.targetAspectHeight / this.targetAspectWidth);
            ptw1 = 1f;
            pth1 = 1f;
            tx1 = 0f;
            ty1 = 0f;
            half = 0f;
            pth1 = th1 / sh1;
            if (pth1 > 1f)
            {
                // On a wider screen such as 2560×1080, tw1 is 1920 and ptw1 is 0.75, so tx1 is
                // 0.125 per side.
                float tw1 = sh1 * (this.targetAspectWidth / this.targetAspectHeight);
                ptw1 = tw1 / sw1;
                pth1 = 1f;
                half = (1f - ptw1) / 2f;
                tx1 = half;
            }
            else
            {
                half = (1f - pth1) / 2f;
                ty1 = half;
            }

            camera.rect = new Rect(tx1, ty1, ptw1, pth1);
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
