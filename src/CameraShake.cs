using System.Collections;
using UnityEngine;

public static class CameraShake {
    /// <summary>
    /// For half a second of scaled time the camera moves around its place by up to intensity units,
    /// then it is put back.
    /// </summary>
    public static void Shake(this Camera camera, float intensity) {
        CameraShaker shaker = camera.GetComponent<CameraShaker>();
        if (shaker == null)
            shaker = camera.gameObject.AddComponent<CameraShaker>();
        shaker.shake(intensity);
    }
}

public class CameraShaker : MonoBehaviour {
    public float duration = 0.5f;
    private bool shaking;
    private Vector3 home;

    public void shake(float intensity) {
        // A shake during a shake keeps the place from before the first one.
        if (!shaking)
            home = transform.localPosition;
        StopAllCoroutines();
        StartCoroutine(move(intensity));
    }

    IEnumerator move(float intensity) {
        shaking = true;
        for (float t = 0; t < duration; t += Time.deltaTime) {
            transform.localPosition = home + new Vector3(Random.Range(-intensity, intensity), Random.Range(-intensity, intensity), 0);
            yield return null;
        }
        transform.localPosition = home;
        shaking = false;
    }
}
