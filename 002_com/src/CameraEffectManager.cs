/*
 * Shakes the main camera: after delay seconds it jitters the camera about where it stands, or
 * where its follower puts it each frame, for duration seconds, then leaves it there.
 */
using UnityEngine;

public class CameraEffectManager : MonoBehaviour
{
    private const float Strength = 0.15f;
    private float endTime;
    private Vector3 basePos;
    private Vector3 shakenPos;

    public static void TweenShakeCamera(float delay, float duration)
    {
        vp_Timer.In(delay, () =>
        {
            Camera camera = Camera.main;
            if (camera == null)
                return;
            CameraEffectManager shaker = camera.GetComponent<CameraEffectManager>() ?? camera.gameObject.AddComponent<CameraEffectManager>();
            shaker.basePos = shaker.shakenPos = camera.transform.position;
            shaker.endTime = Time.time + duration;
        });
    }

    private void LateUpdate()
    {
        if (transform.position != shakenPos)
            basePos = transform.position;
        if (Time.time >= endTime)
        {
            transform.position = basePos;
            Destroy(this);
            return;
        }
        shakenPos = basePos + new Vector3(Random.Range(-Strength, Strength), Random.Range(-Strength, Strength), 0f);
        transform.position = shakenPos;
    }
}
